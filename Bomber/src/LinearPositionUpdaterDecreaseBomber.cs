/*
 * Linear bomber movement. Each time the path end is reached, it moves both targets and both limits
 * by NbDecreasingPixels along +Y and flips the bomber's texture direction, so each pass runs
 * further along Y than the one before.
 */
using Microsoft.Xna.Framework;
using PlatformBase;
using BomberDataTypes;

namespace Bomber
{
    public class LinearPositionUpdaterDecreaseBomber : LinearPositionUpdater
    {
        Bomber m_bomber;
        private int m_nbDecreasingPixels;

        //---------------------------------------
        public LinearPositionUpdaterDecreaseBomber(LinearPositionUpdaterDecreaseBomberParams a_params, Bomber a_bomber) : 
            base(a_params, true)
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

            // Example: with NbDecreasingPixels 10 and limits at Y 100 and 300, after one end they
            // sit at 110 and 310, the targets move by the same 10, and X is untouched.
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
