/*
 * The victory step reports the victory screen to the rewards manager, then ends the sequence with
 * success status. That shows the ending screen and its Next menu.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PlatformBase;
using Base;
using BomberDataTypes;

namespace Bomber
{
    public class VictoryStep : IGameStep
    {
        public VictoryStep()
        {
        }

        virtual public void Run(ScreenManager a_screenManager, PlayerIndex a_controllingPlayer)
        {
            BomberSingleton.RewardsManager.VictoryScreen();
            Sequencer.End(a_screenManager, a_controllingPlayer, EGameStatus.Success);
        }
    }
}
