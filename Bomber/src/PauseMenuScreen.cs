using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;
using Base;
using BaseDataTypes;
using Bomber;


namespace Bomber
{
    class PauseMenuScreen : BuyGameMenuScreen
    {
        MusicMenuEntry musicMenuEntry;
        MenuEntryText buyGameEntry;

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public PauseMenuScreen(IMenuEntriesLayouter a_layouter)
            : base(a_layouter)
        {
			//sound
			BomberAudio.Instance.PauseMusic();

            Time.Pause();

			this.IsPopup = true;
        }

        /// <summary>
        /// Load graphics content for the screen.
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();
            // Create our menu entries.
            SpriteFont currentFont = this.Content.Load<SpriteFont>("armyFONT");
            MenuEntryText resumeGameMenuEntry = new MenuEntryText("Resume Game", currentFont, 22);
            musicMenuEntry = new MusicMenuEntry(currentFont, 22);
            MenuEntryText quitGameMenuEntry = new MenuEntryText("Save and Quit", currentFont, 22);

            // Hook up menu event handlers.
            resumeGameMenuEntry.Selected += OnCancel;

            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;


            MenuEntries.Add(resumeGameMenuEntry);
#if WINDOWS
            if (GameStateManagementGame.IsTrialMode())
            {
                buyGameEntry = new MenuEntryText("Buy the game", currentFont, 22);
                buyGameEntry.Selected += OnBuyGame;
                MenuEntries.Add(buyGameEntry);
            }
#endif
            MenuEntries.Add(musicMenuEntry);
			MenuEntries.Add(quitGameMenuEntry);
        }



        #endregion

        # region menu entry callbacks

        /// <summary>
        /// Event handler for when the Quit Game menu entry is selected.
        /// </summary>
        void QuitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            const string message = "Abort the mission?\n(Your progress will be saved)\n";

            MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen(message, "armyFONT");

            confirmQuitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;

            ScreenManager.AddScreen(confirmQuitMessageBox, ControllingPlayer);
        }

        protected override void OnCancel(PlayerIndex playerIndex)
        {
            base.OnCancel(playerIndex);
            BomberAudio.Instance.ResumeMusic();
            Time.Resume();
        }

        protected void OnBuyGame(object sender, PlayerIndexEventArgs e)
        {
            BuyGame(e.PlayerIndex);
        }
        /// <summary>
        /// Event handler for when the user selects ok on the "are you sure
        /// you want to quit" message box. This uses the loading screen to
        /// transition from the game back to the main menu screen.
        /// </summary>
        void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
			BomberAudio.Instance.StopMusic();
            GamerProgression.OnExitingGameSequence();
			IMenuEntriesLayouter l_layouter = new GridMenuLayouter(3, 170, 170, BomberLayoutPosition.MainMenuPos);
			LoadingScreen.Load(ScreenManager, false, null, "", "armyFONT", new BomberBackgroundScreen(), new MainMenuScreen(l_layouter));
        }

        public override void Draw(GameTime gameTime)
        {
            // Make the menu slightly darker to make our pause menu stand out.
            ScreenManager.FadeBackBufferToBlack((TransitionAlpha * 2) / 3);

            // Draw the menu.
            base.Draw(gameTime);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            if (buyGameEntry != null)
            {
                if (!GameStateManagementGame.IsTrialMode())
                {
                    IMenuEntriesLayouter l_layouter = new GridMenuLayouter(3, 170, 170, BomberLayoutPosition.MainMenuPos);
                    LoadingScreen.Load(ScreenManager, false, null, "", "armyFONT", new BomberBackgroundScreen(), new MainMenuScreen(l_layouter));
                    BomberAudio.Instance.ResumeMusic();
                    GamerProgression.ResetGameParams();
                    GameStateManagementGame.OnExitingTrialMode(ScreenManager.Game);
                }
            }
        }
        #endregion
    }
}
