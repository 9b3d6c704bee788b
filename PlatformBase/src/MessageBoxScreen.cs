/*
 * Shows a popup message over the screens below it. The constructor builds the text, with the
 * button hints added if asked, and LoadContent loads the font by name. HandleInput raises one of
 * the two events and then exits the screen. Draw dims the background and centres the text in a
 * shaded box, measuring the text with the font, so LoadContent must have run first.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    /// <summary>
    /// A popup message: select raises Accepted, cancel raises Cancelled; either closes it.
    /// </summary>
    public class MessageBoxScreen : GameScreen
    {
        const string mc_usageText = "\nA button, Space, Enter = ok" +
                                    "\nB button, Esc = cancel";

        string m_message;
        string m_fontName;
        SpriteFont m_font;

        public event EventHandler<PlayerIndexEventArgs> Accepted;
        public event EventHandler<PlayerIndexEventArgs> Cancelled;

        public MessageBoxScreen(string a_message, string a_fontName)
            : this(a_message, a_fontName, true)
        {
        }

        /// <summary>
        /// a_includeUsageText adds the lines telling which buttons answer.
        /// </summary>
        public MessageBoxScreen(string a_message, string a_fontName, bool a_includeUsageText)
        {
            m_message = a_includeUsageText ? a_message + mc_usageText : a_message;
            m_fontName = a_fontName;
            IsPopup = true;
            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }

        public override void LoadContent()
        {
            m_font = ScreenManager.Content.Load<SpriteFont>(m_fontName);
        }

        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            // Select is tested first, so when select and cancel both come in the same frame only
            // Accepted is raised.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                if (Accepted != null)
                    Accepted(this, new PlayerIndexEventArgs(playerIndex));
                ExitScreen();
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                if (Cancelled != null)
                    Cancelled(this, new PlayerIndexEventArgs(playerIndex));
                ExitScreen();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SmartSpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // Darken the screens below.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            Vector2 viewportSize = new Vector2(Constants.ms_virtualResolutionWidth, Constants.ms_virtualResolutionHeight);
            Vector2 textSize = m_font.MeasureString(m_message);
            // Centres the text in virtual-resolution units; for example, a 400x100 text on a
            // 1280x720 virtual screen starts at (440, 310).
            Vector2 textPosition = (viewportSize - textSize) / 2;

            // A dark box a little larger than the text, in viewport pixels.
            const int hPad = 32;
            const int vPad = 16;
            Vector2 scale = spriteBatch.Scale;
            // The box goes through plain Draw rather than a scaled call, so its virtual
            // coordinates are multiplied by the batch scale here; the padding adds 32 virtual
            // pixels at the left and right and 16 at the top and bottom.
            Rectangle backgroundRectangle = new Rectangle((int)((textPosition.X - hPad) * scale.X), (int)((textPosition.Y - vPad) * scale.Y),
                                                          (int)((textSize.X + hPad * 2) * scale.X), (int)((textSize.Y + vPad * 2) * scale.Y));

            float alpha = TransitionAlpha / 255f;
            spriteBatch.Begin();
            // The box is dark blue at 80 percent of the transition alpha, so it fades in and out
            // with the text.
            spriteBatch.Draw(ScreenManager.BlankTexture, backgroundRectangle, new Color(0, 0, 32) * (0.8f * alpha));
            spriteBatch.ScaledDrawString(m_font, m_message, textPosition, Color.White * alpha);
            spriteBatch.End();
        }
    }
}
