using System;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    /// <summary>
    /// A full-screen background with its own content manager, released when the screen leaves.
    /// Subclasses load and draw backgroundTexture.
    /// </summary>
    public class BaseBackgroundScreen : GameScreen
    {
        protected ContentManager content;
        protected Texture2D backgroundTexture;

        public BaseBackgroundScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
        }

        public override void UnloadContent()
        {
            content.Unload();
        }

        /// <summary>
        /// A backdrop is meant to be covered: it passes false for coveredByOtherScreen, so it stays
        /// drawn under the screens above it.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, false);
        }

        /// <summary>
        /// Draws the assembly's version with a shadow, into the open sprite batch.
        /// </summary>
        public void DrawVersionNumber(SmartSpriteBatch a_spriteBatch, Assembly a_assembly, Vector2 a_position,
            Color a_color, Color a_shadowColor, float a_scale)
        {
            string text = "v" + a_assembly.GetName().Version;
            float alpha = TransitionAlpha / 255f;
            a_spriteBatch.ScaledDrawString(ScreenManager.Font, text, a_position + new Vector2(2, 2), a_shadowColor * alpha, 0, Vector2.Zero, a_scale);
            a_spriteBatch.ScaledDrawString(ScreenManager.Font, text, a_position, a_color * alpha, 0, Vector2.Zero, a_scale);
        }
    }
}
