/*
 * Wraps tutorial parameters as a step: Run loads a tutorial menu screen built from them, with a
 * grid layouter at the Next position.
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
    public class TutorialStep : IGameStep
    {
        BomberDataTypes.TutorialParams m_tutorialParams;

        public TutorialStep(BomberDataTypes.TutorialParams a_tutorialParams)
        {
            m_tutorialParams = a_tutorialParams;
        }

        virtual public void Run(ScreenManager a_screenManager, PlayerIndex a_controllingPlayer)
        {
            IMenuEntriesLayouter tutorialLayouter = new GridMenuLayouter(2, 100, 100, BomberLayoutPosition.NextPos);
            TutorialMenuScreen tutorialMenu = new TutorialMenuScreen(tutorialLayouter, m_tutorialParams);
            GameScreen[] loadingList = { tutorialMenu };
            // This load passes false and shows no message, unlike the gameplay step.
            LoadingScreen.Load(a_screenManager, false, a_controllingPlayer, "", "armyFONT", loadingList);
        }
    }
}
