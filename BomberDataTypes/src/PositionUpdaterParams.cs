/*
 * Position-updater params for the bomber and its bombs. They extend the linear and sinusoidal
 * updater params from PlatformBaseDataTypes. Both bomber variants add NbDecreasingPixels and pass
 * every other argument straight to the base constructor. The bomb variant adds no field.
 */
using Microsoft.Xna.Framework;
using PlatformBaseDataTypes;

namespace BomberDataTypes
{
    public class LinearPositionUpdaterDecreaseBomberParams : LinearPositionUpdaterParams
    {
        /// <summary>
        /// Set only by the full constructor. The parameterless constructor leaves it at 0.
        /// </summary>
        public int NbDecreasingPixels;

        public LinearPositionUpdaterDecreaseBomberParams()
        {
        }
        public LinearPositionUpdaterDecreaseBomberParams(Vector2 a_initialPosition, float a_speed, Vector2 a_limit1, Vector2 a_limit2, bool a_biDir, int a_nbDecreasingPixels)
            : base(a_initialPosition, a_speed, a_limit1, a_limit2, a_biDir)
        {

            this.NbDecreasingPixels = a_nbDecreasingPixels;
        }
    }

    public class SinusoidalPositionUpdaterBomberParams : SinusoidalPositionUpdaterParams
    {
        public int NbDecreasingPixels;

        public SinusoidalPositionUpdaterBomberParams()
        {
        }
        /// <summary>
        /// The range and sinSpeed arguments go to the sinusoidal base, in the same order as the
        /// base parameters.
        /// </summary>
        public SinusoidalPositionUpdaterBomberParams(Vector2 a_initialPosition, float a_speed, Vector2 a_limit1, Vector2 a_limit2, bool a_biDir, float a_range, float a_sinSpeed, int a_nbDecreasingPixels)
            : base(a_initialPosition, a_speed, a_limit1, a_limit2, a_biDir,a_range,a_sinSpeed)
        {

            this.NbDecreasingPixels = a_nbDecreasingPixels;
        }
    }


    public class LinearPositionUpdaterBombParams : LinearPositionUpdaterParams
    {
        public LinearPositionUpdaterBombParams()
        {
        }
        /// <summary>
        /// This constructor always passes false for the base's bidirectional flag, so callers
        /// cannot enable it. Only the parameterless constructor leaves the flag at the base's
        /// default.
        /// </summary>
        public LinearPositionUpdaterBombParams(Vector2 a_initialPosition, float a_speed, Vector2 a_limit1, Vector2 a_limit2) :
            base(a_initialPosition, a_speed, a_limit1, a_limit2, false)
        {
        }
    }
}
