using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Controls
{
    /// <summary>
    /// A line of text in a font, colour and scale.
    /// </summary>
    public class TextControl : Control
    {
        string m_text = "";
        SpriteFont m_font;
        Color m_color = Color.White;
        float m_fontScale = 1.0f;

        public TextControl()
        {
        }

        /// <summary>
        /// Position is set last. With no parent yet, its invalidation only touches this control.
        /// </summary>
        public TextControl(string a_text, SpriteFont a_font, Color a_color, Vector2 a_position, float a_fontScale)
        {
            m_text = a_text;
            m_font = a_font;
            m_color = a_color;
            m_fontScale = a_fontScale;
            Position = a_position;
        }

        public string Text
        {
            get { return m_text; }
            set { m_text = value; InvalidateAutoSize(); }
        }

        public SpriteFont Font
        {
            get { return m_font; }
            set { m_font = value; InvalidateAutoSize(); }
        }

        public Color Color
        {
            get { return m_color; }
            // Colour does not change the measured size, so nothing is invalidated.
            set { m_color = value; }
        }

        public float FontScale
        {
            get { return m_fontScale; }
            set { m_fontScale = value; InvalidateAutoSize(); }
        }

        public override Vector2 ComputeSize()
        {
            // Font must be set before Size is read. The parameterless constructor leaves it null.
            return m_font.MeasureString(m_text) * m_fontScale;
        }

        public override void Draw(DrawContext context)
        {
            context.SpriteBatch.ScaledDrawString(m_font, m_text, context.DrawOffset, m_color, 0, Vector2.Zero, m_fontScale);
            // Child controls are drawn after the text, on top of it.
            base.Draw(context);
        }
    }
}
