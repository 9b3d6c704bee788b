/*
 * Shows the flopwards screen: a background image with the rewards drawn by the shared flopwards
 * manager, plus a Back entry that closes the screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Base;

namespace Bomber
{
    class FlopwardsMenuScreen : MenuScreen
    {
        Texture2D awardBackground;
        MenuEntryIcon backMenuEntry;

        public FlopwardsMenuScreen(IMenuEntriesLayouter a_layouter) : base(a_layouter)
        {

        }


        public override void LoadContent()
        {
            base.LoadContent();
            awardBackground = Content.Load<Texture2D>("textures/backgrounds/flopwardsBG");
            // Create our menu entries.
            backMenuEntry = new MenuEntryIcon(Content.Load<Texture2D>("textures/frontend/menuIcon_Back"), Content.Load<Texture2D>("textures/frontend/menuIconHalo"));
            backMenuEntry.Selected += BackMenuEntrySelected;
            MenuEntries.Add(backMenuEntry);
        }

        void BackMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ExitScreen();
        }

        public override void Draw(GameTime gameTime)
        {
            SmartSpriteBatch l_spriteBatch = ScreenManager.SpriteBatch;
            byte c = TransitionAlpha;
            // The gray tint from TransitionAlpha fades the background with the screen's
            // transition.
            Color tintColor = new Color(c, c, c);
            l_spriteBatch.Begin();
            l_spriteBatch.Draw(awardBackground, new Rectangle(0, 0, awardBackground.Width, awardBackground.Height), tintColor);
            // Called between Begin and End, so the manager's reward drawing happens while this
            // batch is open; base.Draw then adds the menu entries on top.
            BomberSingleton.FlopwardsManager.DrawInRewardScreen();
            l_spriteBatch.End();
            base.Draw(gameTime);
        }

    }
}
