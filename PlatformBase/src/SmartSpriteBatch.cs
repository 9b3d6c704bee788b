using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    /// <summary>
    /// The game's virtual resolution: screens are laid out for it and scaled to the back buffer.
    /// </summary>
    public static class Constants
    {
        public static int ms_virtualResolutionWidth = 1280;
        public static int ms_virtualResolutionHeight = 720;
    }

    /// <summary>
    /// Frame rates the game can be fixed at.
    /// </summary>
    public enum EFps
    {
        FPS30
    }

    /// <summary>
    /// A sprite batch whose Scaled* calls take positions and sizes in the virtual resolution and
    /// scale them to the current viewport.
    /// </summary>
    public class SmartSpriteBatch : SpriteBatch
    {
        public SmartSpriteBatch(GraphicsDevice a_graphicsDevice)
            : base(a_graphicsDevice)
        {
        }

        /// <summary>
        /// Viewport size over the virtual resolution.
        /// </summary>
        public Vector2 Scale
        {
            get
            {
                Viewport viewport = GraphicsDevice.Viewport;
                return new Vector2((float)viewport.Width / Constants.ms_virtualResolutionWidth,
                                   (float)viewport.Height / Constants.ms_virtualResolutionHeight);
            }
        }

        public void ScaledDraw(Texture2D a_texture, Vector2 a_position, Rectangle? a_sourceRectangle, Color a_color,
            float a_rotation, Vector2 a_origin, Vector2 a_scale, SpriteEffects a_effects, float a_layerDepth)
        {
            Vector2 scale = Scale;
            Draw(a_texture, a_position * scale, a_sourceRectangle, a_color, a_rotation, a_origin, a_scale * scale, a_effects, a_layerDepth);
        }

        public void ScaledDrawString(SpriteFont a_font, string a_text, Vector2 a_position, Color a_color)
        {
            ScaledDrawString(a_font, a_text, a_position, a_color, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
        }

        public void ScaledDrawString(SpriteFont a_font, string a_text, Vector2 a_position, Color a_color,
            float a_rotation, Vector2 a_origin, float a_scale)
        {
            ScaledDrawString(a_font, a_text, a_position, a_color, a_rotation, a_origin, a_scale, SpriteEffects.None, 0);
        }

        public void ScaledDrawString(SpriteFont a_font, string a_text, Vector2 a_position, Color a_color,
            float a_rotation, Vector2 a_origin, float a_scale, SpriteEffects a_effects, float a_layerDepth)
        {
            Vector2 scale = Scale;
            DrawString(a_font, a_text, a_position * scale, a_color, a_rotation, a_origin, a_scale * scale, a_effects, a_layerDepth);
        }
    }
}
