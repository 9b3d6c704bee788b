/*
 * Turns gameplay parameters into a runnable step: Run loads a gameplay screen for the controlling
 * player through the loading screen.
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
    public class GameplayStep : IGameStep
    {
        BomberDataTypes.GameplayParams m_gameplayParams;

        public GameplayStep(BomberDataTypes.GameplayParams a_gameplayParams)
        {
            m_gameplayParams = a_gameplayParams;
        }

        virtual public void Run(ScreenManager a_screenManager, PlayerIndex a_controllingPlayer)
        {
            GameScreen[] loadingScreenList = { new GameplayScreen(a_controllingPlayer, m_gameplayParams) };
            // Unlike the other steps, this load passes true and shows a "Fueling bomber..."
            // message.
            LoadingScreen.Load(a_screenManager, true, a_controllingPlayer, "Fueling bomber...", "armyFONT", loadingScreenList);
        }
    }
}
