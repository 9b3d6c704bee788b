/*
 * Sinusoidal bomber movement. Each time the path end is reached, it moves both targets and both
 * limits by NbDecreasingPixels along +Y and flips the bomber's texture direction, so successive
 * passes are offset further along Y.
 */
using Microsoft.Xna.Framework;

using PlatformBase;
using Base;
using PlatformBaseDataTypes;
using BomberDataTypes;

namespace Bomber
{
    public class SinusoidalPositionUpdaterBomber : SinusoidalPositionUpdater
    {
        Bomber m_bomber;
        int m_nbDecreasingPixels;

        //---------------------------------------
        public SinusoidalPositionUpdaterBomber(SinusoidalPositionUpdaterBomberParams a_params, Bomber a_bomber) : 
            base(a_params)
        {
            m_bomber = a_bomber;
            this.m_nbDecreasingPixels = a_params.NbDecreasingPixels;
        }

        //---------------------------------------
        public override void OnReachEnd()
        {
            //move the 2 targets
            Targets[0] += new Vector2(0, NbDecreasingPixels);
            Targets[1] += new Vector2(0, NbDecreasingPixels);

            //move the 2 limits
            MinLimit = new Vector2(MinLimit.X, MinLimit.Y + NbDecreasingPixels);
            MaxLimit = new Vector2(MaxLimit.X, MaxLimit.Y + NbDecreasingPixels);

            // Example: with NbDecreasingPixels 8, a MinLimit.Y of 40 becomes 48 after the first
            // end and 56 after the second, while the limits' X stays the same.
            m_bomber.SwitchTextureSense();
        }

        //---------------------------------------
        public int NbDecreasingPixels
        {
            get
            {
                return m_nbDecreasingPixels;
            }
            set
            {
                m_nbDecreasingPixels = value;
            }
        }

    }
}
