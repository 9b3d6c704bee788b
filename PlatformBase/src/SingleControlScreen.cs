/*
 * Shows one control tree as a screen: the screen manager's input goes to RootControl together with
 * the screen's controlling player, and each draw wraps the tree's drawing in one Begin/End pair of
 * the manager's shared sprite batch.
 */
using Microsoft.Xna.Framework;
using Controls;

namespace Base
{
    /// <summary>
    /// A screen showing one control tree: input and drawing go to RootControl.
    /// </summary>
    public class SingleControlScreen : GameScreen
    {
        Control m_rootControl;

        public Control RootControl
        {
            get { return m_rootControl; }
            set { m_rootControl = value; }
        }

        /// <summary>
        /// RootControl has to be set before the manager first gives this screen input or draws it.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            m_rootControl.HandleInput(input, ControllingPlayer);
        }

        public override void Draw(GameTime gameTime)
        {
            SmartSpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            DrawContext context = new DrawContext(spriteBatch, m_rootControl.Position);

            spriteBatch.Begin();
            m_rootControl.Draw(context);
            spriteBatch.End();
        }
    }
}
