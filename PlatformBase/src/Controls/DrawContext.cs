using Microsoft.Xna.Framework;
using Base;

namespace Controls
{
    /// <summary>
    /// What a control draws with: the open sprite batch and where the control sits on screen
    /// (virtual resolution).
    /// </summary>
    public class DrawContext
    {
        public DrawContext(SmartSpriteBatch a_spriteBatch, Vector2 a_drawOffset)
        {
            SpriteBatch = a_spriteBatch;
            DrawOffset = a_drawOffset;
        }

        public SmartSpriteBatch SpriteBatch { get; set; }

        public Vector2 DrawOffset { get; set; }
    }
}
