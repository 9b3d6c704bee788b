/*
 * Draws a menu entry as one line of text whose colour follows the selection and fades with the
 * screen's transition.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    /// <summary>
    /// A menu entry shown as a line of text, a_padding in from its cell's corner.
    /// </summary>
    public class MenuEntryText : MenuEntry
    {
        string m_text;
        SpriteFont m_font;
        int m_padding;

        public MenuEntryText(string a_text, SpriteFont a_font, int a_padding)
        {
            m_text = a_text;
            m_font = a_font;
            m_padding = a_padding;
        }

        public string Text
        {
            get { return m_text; }
            set { m_text = value; }
        }

        public override void Draw(MenuScreen a_screen, Vector2 a_position, bool a_isSelected, GameTime a_gameTime)
        {
            Color color = Fade(a_screen, a_isSelected ? SelectedColor : UnselectedColor);
            // The same padding applies on both axes; with a_padding 4 and a_position (100, 50) the
            // text starts at (104, 54).
            a_screen.ScreenManager.SpriteBatch.ScaledDrawString(m_font, m_text, a_position + new Vector2(m_padding, m_padding), color);
        }
    }
}
