/*
 * A final trial step that ends the game with the demo-over status, which shows only the demo
 * ending screen.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Base;
using BomberDataTypes;

namespace Bomber
{
    public class TrialVictoryStep : IGameStep
    {
        public TrialVictoryStep()
        {
        }

        virtual public void Run(ScreenManager a_screenManager, PlayerIndex a_controllingPlayer)
        {
            Sequencer.End(a_screenManager, a_controllingPlayer, EGameStatus.DemoOver);
        }
    }
}
