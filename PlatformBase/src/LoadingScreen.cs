using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    /// <summary>
    /// Goes between two sets of screens: every screen goes off, then the new ones are added.
    /// A slow load shows its message meanwhile, drawn once before the new screens load.
    /// </summary>
    public class LoadingScreen : GameScreen
    {
        bool m_loadingIsSlow;
        bool m_otherScreensAreGone;
        string m_message;
        string m_fontName;
        SpriteFont m_font;
        GameScreen[] m_screensToLoad;

        LoadingScreen(bool a_loadingIsSlow, string a_message, string a_fontName, GameScreen[] a_screensToLoad)
        {
            m_loadingIsSlow = a_loadingIsSlow;
            m_message = a_message;
            m_fontName = a_fontName;
            m_screensToLoad = a_screensToLoad;
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
        }

        /// <summary>
        /// Makes every screen go off, then adds a_screensToLoad for a_controllingPlayer.
        /// </summary>
        public static void Load(ScreenManager a_screenManager, bool a_loadingIsSlow, PlayerIndex? a_controllingPlayer,
            string a_message, string a_fontName, params GameScreen[] a_screensToLoad)
        {
            foreach (GameScreen screen in a_screenManager.GetScreens())
            {
                screen.ExitScreen();
            }

            a_screenManager.AddScreen(new LoadingScreen(a_loadingIsSlow, a_message, a_fontName, a_screensToLoad), a_controllingPlayer);
        }

        public override void LoadContent()
        {
            if (m_loadingIsSlow)
            {
                m_font = ScreenManager.Content.Load<SpriteFont>(m_fontName);
            }
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Set by Draw, so a slow load has shown its message before the new screens load.
            if (m_otherScreensAreGone)
            {
                ScreenManager.RemoveScreen(this);

                foreach (GameScreen screen in m_screensToLoad)
                {
                    ScreenManager.AddScreen(screen, ControllingPlayer);
                }

                // A long load must not count as elapsed game time.
                ScreenManager.Game.ResetElapsedTime();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            if (ScreenState == ScreenState.Active && ScreenManager.GetScreens().Length == 1)
            {
                m_otherScreensAreGone = true;
            }

            if (m_loadingIsSlow)
            {
                SmartSpriteBatch spriteBatch = ScreenManager.SpriteBatch;
                Vector2 viewportSize = new Vector2(Constants.ms_virtualResolutionWidth, Constants.ms_virtualResolutionHeight);
                Vector2 textPosition = (viewportSize - m_font.MeasureString(m_message)) / 2;
                Color color = Color.White * (TransitionAlpha / 255f);

                spriteBatch.Begin();
                spriteBatch.ScaledDrawString(m_font, m_message, textPosition, color);
                spriteBatch.End();
            }
        }
    }
}
