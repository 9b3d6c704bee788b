/*
 * Labels an icon entry with text: the base draws the halo and icon first, then the text goes on
 * top at the entry's position plus a fixed offset, faded with the screen's transition alpha.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    /// <summary>
    /// An icon entry with a text drawn over it at an offset, in SelectedColor or UnselectedColor.
    /// </summary>
    public class MenuEntryIconWithText : MenuEntryIcon
    {
        string m_text;
        SpriteFont m_font;
        Vector2 m_textOffset;

        public MenuEntryIconWithText(Texture2D a_icon, Texture2D a_halo, string a_text, SpriteFont a_font, Vector2 a_textOffset)
            : base(a_icon, a_halo)
        {
            m_text = a_text;
            m_font = a_font;
            m_textOffset = a_textOffset;
        }

        public string IconText
        {
            get { return m_text; }
        }

        public override void Draw(MenuScreen a_screen, Vector2 a_position, bool a_isSelected, GameTime a_gameTime)
        {
            // The icon is drawn first so that the text, drawn next in the same open sprite batch,
            // lies over it.
            base.Draw(a_screen, a_position, a_isSelected, a_gameTime);
            Color color = Fade(a_screen, a_isSelected ? SelectedColor : UnselectedColor);
            a_screen.ScreenManager.SpriteBatch.ScaledDrawString(m_font, m_text, a_position + m_textOffset, color);
        }
    }
}
