/*
 * Menu with two icons for viewing high scores, local and online. Each selection adds a high score
 * screen in the matching mode for the player who chose it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Base;

namespace Bomber
{
    class ScoresMenuScreen : MenuScreen
    {
        public ScoresMenuScreen(IMenuEntriesLayouter a_layouter) : base(a_layouter)
        {
        }

        public override void LoadContent()
        {
            base.LoadContent();
            MenuEntryIcon localHighScoreMenuEntry;
            MenuEntryIcon onlineHighScoreMenuEntry;
            // Both icons share the same halo texture.
            localHighScoreMenuEntry = new MenuEntryIcon(Content.Load<Texture2D>("textures/frontend/menuIcon_Local"), Content.Load<Texture2D>("textures/frontend/menuIconHalo"));
            onlineHighScoreMenuEntry = new MenuEntryIcon(Content.Load<Texture2D>("textures/frontend/menuIcon_Online"), Content.Load<Texture2D>("textures/frontend/menuIconHalo"));

            localHighScoreMenuEntry.Selected += localHighScoreMenuEntrySelected;
            onlineHighScoreMenuEntry.Selected += onlineHighScoreMenuEntrySelected;
            MenuEntries.Add(localHighScoreMenuEntry);
            MenuEntries.Add(onlineHighScoreMenuEntry);
        }

        private void localHighScoreMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // The selecting player's index goes both to the new screen and as its controlling
            // player.
            ScreenManager.AddScreen(new HighScoreScreen(e.PlayerIndex, EScoreMode.LocalScores), e.PlayerIndex);
        }

        private void onlineHighScoreMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new HighScoreScreen(e.PlayerIndex, EScoreMode.OnlineScores), e.PlayerIndex);
        }
    }
}
