/*
 * Ending menu with a single Next icon. Choosing it or cancelling both reload the background and
 * the main menu through the loading screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Base;

namespace Bomber
{
    class EndingMenuScreen : MenuScreen
    {
        public EndingMenuScreen(IMenuEntriesLayouter a_layouter) : base(a_layouter)
        {
        }

        public override void LoadContent()
        {
            base.LoadContent();
            MenuEntryIcon nextMenuEntry;
            nextMenuEntry = new MenuEntryIcon(Content.Load<Texture2D>("textures/frontend/menuIcon_Next"), Content.Load<Texture2D>("textures/frontend/menuIconHalo"));

            // Selection and cancel build identical screen lists, so any change to the way back to
            // the main menu must be made in both.
            nextMenuEntry.Selected += MainMenuEntrySelected;
            MenuEntries.Add(nextMenuEntry);
        }

        private void MainMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            IMenuEntriesLayouter mainMenuLayouter = new GridMenuLayouter(3, 170, 170, BomberLayoutPosition.MainMenuPos);
            GameScreen[] loadingList = { new BomberBackgroundScreen(), new MainMenuScreen(mainMenuLayouter) };
            // Passes null as the controlling player for the reloaded main menu.
            LoadingScreen.Load(ScreenManager, false, null, "", "armyFONT", loadingList);            
        }

        protected override void OnCancel(PlayerIndex playerIndex)
        {
            
            IMenuEntriesLayouter mainMenuLayouter = new GridMenuLayouter(3, 170, 170, BomberLayoutPosition.MainMenuPos);
            GameScreen[] loadingList = { new BomberBackgroundScreen(), new MainMenuScreen(mainMenuLayouter) };
            LoadingScreen.Load(ScreenManager, false, null, "", "armyFONT", loadingList);
        }

        
        /// <summary>
        /// Draw adds nothing to the base menu drawing.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }
    }
}
