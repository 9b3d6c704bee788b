using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    /// <summary>
    /// A menu entry shown as an icon, with a halo behind it while it is selected.
    /// </summary>
    public class MenuEntryIcon : MenuEntry
    {
        protected Texture2D m_icon;
        protected Texture2D m_halo;

        public MenuEntryIcon(Texture2D a_icon, Texture2D a_halo)
        {
            m_icon = a_icon;
            m_halo = a_halo;
        }

        public override void Draw(MenuScreen a_screen, Vector2 a_position, bool a_isSelected, GameTime a_gameTime)
        {
            SmartSpriteBatch spriteBatch = a_screen.ScreenManager.SpriteBatch;
            Color color = Fade(a_screen, Color.White);

            if (a_isSelected)
            {
                // The halo is centred on the icon.
                Vector2 haloPosition = a_position + new Vector2(m_icon.Width - m_halo.Width, m_icon.Height - m_halo.Height) / 2;
                spriteBatch.ScaledDraw(m_halo, haloPosition, null, color, 0, Vector2.Zero, Vector2.One, SpriteEffects.None, 0);
            }
            spriteBatch.ScaledDraw(m_icon, a_position, null, color, 0, Vector2.Zero, Vector2.One, SpriteEffects.None, 0);
        }
    }
}
