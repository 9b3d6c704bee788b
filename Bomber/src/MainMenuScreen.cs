using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Base;

namespace Bomber
{
    /// <summary>
    /// The main menu screen is the first thing displayed when the game starts up.
    /// </summary>
    class MainMenuScreen : BuyGameMenuScreen
    {
        private MenuEntryIcon buyGameEntry;

        #region Constructor/Dispose

        /// <summary>
        /// Constructor.
        /// </summary>
        public MainMenuScreen(IMenuEntriesLayouter a_layouter)
            : base(a_layouter)
        {
            // The check stops the theme from restarting when this screen is built again while the
            // theme is already playing.
            if( !BaseAudio.MediaPlayerIsPlaying(BaseMusics.Theme1) )
                BaseAudio.Instance.PlayMusic( (int)BaseMusics.Theme1 );
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Load graphics content for the screen.
        /// </summary>
        public override void LoadContent()
        {
            // base.LoadContent runs before any entries are added, so the base class has its
            // content ready first.
            base.LoadContent();

            // Create our menu entries.
            MenuEntryIcon playGameMenuEntry = new MenuEntryIcon(
                Content.Load<Texture2D>("textures/frontend/menuIcon_Play"),
                Content.Load<Texture2D>("textures/frontend/menuIconHalo"));
            MenuEntryIcon optionsMenuEntry = new MenuEntryIcon(
                Content.Load<Texture2D>("textures/frontend/menuIcon_Options"),
                Content.Load<Texture2D>("textures/frontend/menuIconHalo"));
            MenuEntryIcon eldanexMenuEntry = new MenuEntryIcon(
                Content.Load<Texture2D>("textures/frontend/menuIcon_Eldanex"),
                Content.Load<Texture2D>("textures/frontend/menuIconHalo"));
            MenuEntryIcon howToPlayMenuEntry = new MenuEntryIcon(
                Content.Load<Texture2D>("textures/frontend/menuIcon_HowToPlay"),
                Content.Load<Texture2D>("textures/frontend/menuIconHalo"));
            MenuEntryIcon awardsMenuEntry = new MenuEntryIcon(
                Content.Load<Texture2D>("textures/frontend/menuIcon_Awards"),
                Content.Load<Texture2D>("textures/frontend/menuIconHalo"));
            MenuEntryIcon highScoreMenuEntry = new MenuEntryIcon(
                Content.Load<Texture2D>("textures/frontend/menuIcon_ScoreBoards"),
                Content.Load<Texture2D>("textures/frontend/menuIconHalo"));


            // Hook up menu event handlers.
            playGameMenuEntry.Selected += PlayGameMenuEntrySelected;
            optionsMenuEntry.Selected += OptionsMenuEntrySelected;
            eldanexMenuEntry.Selected += EldanexMenuEntrySelected;
            howToPlayMenuEntry.Selected += HowToPlayMenuEntrySelected;
            awardsMenuEntry.Selected += AwardsMenuEntrySelected;
            highScoreMenuEntry.Selected += HighScoreMenuEntrySelected;

            // Add entries to the menu.
            MenuEntries.Add(playGameMenuEntry);
            MenuEntries.Add(highScoreMenuEntry);
            MenuEntries.Add(awardsMenuEntry);
            MenuEntries.Add(howToPlayMenuEntry);
            MenuEntries.Add(optionsMenuEntry);
            MenuEntries.Add(eldanexMenuEntry);

            // add buy the game icon
            if (GameStateManagementGame.IsTrialMode())
            {
                buyGameEntry = new MenuEntryIcon(
                    Content.Load<Texture2D>("textures/frontend/menuIcon_Buy"),
                    Content.Load<Texture2D>("textures/frontend/menuIconHalo"));

                buyGameEntry.Selected += OnBuyGame;
                MenuEntries.Add(buyGameEntry);
            }
        }


        #endregion

        #region Handle Input

        /// <summary>
        /// Event handler for when the Play Game menu entry is selected.
        /// </summary>
        void PlayGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            Sequencer.Start(ScreenManager, e.PlayerIndex);     
        }

        /// <summary>
        /// Event handler for when the Options menu entry is selected.
        /// </summary>
        void OptionsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // The options screen uses a one-column grid. The other sub-screens use two columns,
            // and the scores screen uses larger 170 cells at the main-menu position.
            IMenuEntriesLayouter menuEntriesLayouter = new GridMenuLayouter(1, 100, 100, BomberLayoutPosition.OptionMenuPos);
            ScreenManager.AddScreen(new OptionsMenuScreen(menuEntriesLayouter), e.PlayerIndex);
        }
        /// <summary>
        /// Event handler for when the Eldanex menu entry is selected.
        /// </summary>
        void EldanexMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            IMenuEntriesLayouter menuEntriesLayouter = new GridMenuLayouter(2, 100, 100, BomberLayoutPosition.NextPos);
            ScreenManager.AddScreen(new EldanexMenuScreen(menuEntriesLayouter), e.PlayerIndex);
        }

        /// <summary>
        /// Event handler for when the How To Play menu entry is selected.
        /// </summary>
        void HowToPlayMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            IMenuEntriesLayouter menuEntriesLayouter = new GridMenuLayouter(2, 100, 100, BomberLayoutPosition.NextPos);
            ScreenManager.AddScreen(new HowToPlayMenuScreen(menuEntriesLayouter), e.PlayerIndex);
        }
        /// <summary>
        /// Event handler for when the Awards menu entry is selected.
        /// </summary>
        void AwardsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            IMenuEntriesLayouter menuEntriesLayouter = new GridMenuLayouter(2, 100, 100, BomberLayoutPosition.NextPos);
            ScreenManager.AddScreen(new AwardsMenuScreen(menuEntriesLayouter), e.PlayerIndex);
        }

        /// <summary>
        /// Event handler for when the High Score menu entry is selected.
        /// </summary>
        void HighScoreMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            IMenuEntriesLayouter menuEntriesLayouter = new GridMenuLayouter(2, 170, 170, BomberLayoutPosition.MainMenuPos);
            ScreenManager.AddScreen(new ScoresMenuScreen(menuEntriesLayouter), e.PlayerIndex);
        }


        /// <summary>
        /// When the user cancels the main menu, ask if they want to exit the game.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            BaseAudio.Instance.PlaySoundEffect(BaseAudio.eSoundID.SFX_MenuCancel);
            // Escape or back does not quit directly. The game exits only when this box is
            // accepted.
            const string message = "Retire now ?!!";

            MessageBoxScreen confirmExitMessageBox = new MessageBoxScreen(message, "armyFONT");
            confirmExitMessageBox.Accepted += ConfirmExitMessageBoxAccepted;
            ScreenManager.AddScreen(confirmExitMessageBox, playerIndex);
        }

        protected void OnBuyGame(object sender, PlayerIndexEventArgs e)
        {
            BuyGame(e.PlayerIndex);
        }

        /// <summary>
        /// Event handler for when the user selects ok on the "are you sure
        /// you want to exit" message box.
        /// </summary>
        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.Game.Exit();
        }
        #endregion
        #region The Update Method

        /// <summary>
        /// Updates the menu.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            // Clearing buyGameEntry to null makes this block run only once after a purchase.
            if (buyGameEntry != null && !GameStateManagementGame.IsTrialMode())
            {
                MenuEntries.Remove(buyGameEntry);
                buyGameEntry = null;
                // The buy entry is the last entry, so stepping the selection back one keeps it on
                // a valid entry. It is clamped to 0 if the list becomes empty.
                --m_selectedEntry;
                if (m_selectedEntry < 0)
                {
                    m_selectedEntry = 0;
                }

                GameStateManagementGame.OnExitingTrialMode(ScreenManager.Game);
            }
        }
        #endregion
    }
}
