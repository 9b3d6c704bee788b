/*
 * Shows the awards screen: a background texture, the rewards drawn by the shared rewards manager,
 * and a single icon entry that leads on to the Flopwards menu screen. LoadContent must run before
 * Draw, because Draw reads the background texture loaded there.
 */
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Bomber
{
    class AwardsMenuScreen : MenuScreen
    {
        Texture2D awardBackground;

        public AwardsMenuScreen(IMenuEntriesLayouter a_layouter)
             : base(a_layouter)
        {            
        }

        public override void LoadContent()
        {
            base.LoadContent();

            awardBackground = Content.Load<Texture2D>("textures/backgrounds/awardsBG");

            MenuEntryIcon entryFlopwards = new MenuEntryIcon(Content.Load<Texture2D>("textures/frontend/menuIcon_Flopwards"), Content.Load<Texture2D>("textures/frontend/menuIconHalo"));
            // Selecting the icon closes this screen and pushes its successor for the same player.
            entryFlopwards.Selected += NextMenuEntrySelected;
            MenuEntries.Add(entryFlopwards);
            
        }


        void NextMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ExitScreen();
            
            IMenuEntriesLayouter layouter = new GridMenuLayouter(2,100,100,BomberLayoutPosition.NextPos);

            ScreenManager.AddScreen(new FlopwardsMenuScreen(layouter), e.PlayerIndex);
        }

        public override void Draw(GameTime gameTime)
        {
            SmartSpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // Fade the popup alpha during transitions.
            byte fade = TransitionAlpha;
            Color fadedColor = new Color(fade, fade, fade);

            spriteBatch.Begin();

            // The background is drawn at its own pixel size from the top-left corner, tinted grey
            // by the transition alpha so it fades with the screen.
            spriteBatch.Draw(awardBackground, new Rectangle(0, 0, awardBackground.Width, awardBackground.Height), fadedColor);

            BomberSingleton.RewardsManager.DrawInRewardScreen();


            spriteBatch.End();

            // Base drawing runs after End, so the menu entries appear over the background and the
            // rewards.
            base.Draw(gameTime);
        }
    }


}
