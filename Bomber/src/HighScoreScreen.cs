/*
 * Shows a high score panel over a full-screen background and closes on the cancel input. In online
 * mode the constructor subscribes to the storage's new-online-highscore event and UnloadContent
 * unsubscribes. Each event arms a 30-second countdown that Update runs down, and RefreshHighscores
 * rebuilds the panel when the countdown drops below zero.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Base;

namespace Bomber
{
    /// <summary>
    /// The highscore screen.
    /// </summary>
    public class HighScoreScreen : SingleControlScreen
    {
        /// <summary>
        /// Delay in milliseconds between a reported new online high score and the rebuild of the
        /// panel.
        /// </summary>
        const double mc_countdownTime = 30000;
        PlayerIndex m_playerIndex;
        EScoreMode m_scoreMode;
        Texture2D backgroundTexture;
        Texture2D frameTexture;

        /// <summary>
        /// Countdown in milliseconds. A negative value means idle, and a positive value means a
        /// rebuild is pending.
        /// </summary>
        double m_highscoresRefreshTimeMs;

        public HighScoreScreen(PlayerIndex a_playerIndex, EScoreMode a_scoreMode)
        {
            m_playerIndex = a_playerIndex;
            m_scoreMode = a_scoreMode;
            m_highscoresRefreshTimeMs = 0;
            if (m_scoreMode == EScoreMode.OnlineScores)
            {
                Highscores2.Storage.Instance.NewOnlineHighscoreFound += NewOnlineHighscoreFound;
            }
        }

        public void NewOnlineHighscoreFound(object sender, EventArgs e)
        {
            // The countdown is armed only when idle, so further events during the wait do not push
            // the rebuild back.
            if (m_highscoresRefreshTimeMs <= 0)
            {
                m_highscoresRefreshTimeMs = mc_countdownTime;
            }
        }

        public void RefreshHighscores()
        {
            float layoutScale = 1;
            // Replaces the whole root control with a new panel built for the stored player and
            // score mode.
            RootControl = new HighScorePanel(ScreenManager.GraphicsDevice, ScreenManager.Game.Content, ScreenManager.Font, m_playerIndex, m_scoreMode, layoutScale);
        }

        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            frameTexture = content.Load<Texture2D>("textures/backgrounds/tutorialScreen");
            backgroundTexture = content.Load<Texture2D>("textures/backgrounds/tutorialScreen");

            RefreshHighscores();
            base.LoadContent();
        }

        public override void UnloadContent()
        {
            if (m_scoreMode == EScoreMode.OnlineScores)
            {
                Highscores2.Storage.Instance.NewOnlineHighscoreFound -= NewOnlineHighscoreFound;
            }
        }

        public override void HandleInput(InputState input)
        {
            base.HandleInput(input);

            PlayerIndex playerIndex;

            // Otherwise someone pressed the back button...
            if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                BaseAudio.Instance.PlaySoundEffect(BaseAudio.eSoundID.SFX_MenuClick);
                ExitScreen();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SmartSpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);

            // TransitionAlpha goes into all three colour channels with alpha left at full, so the
            // background darkens toward black as the screen fades.
            byte fade = TransitionAlpha;
            Color colorWhite = new Color(fade, fade, fade);

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            spriteBatch.Draw(backgroundTexture, fullscreen, colorWhite);
            spriteBatch.End();

            base.Draw(gameTime);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Idle: skip the countdown. The field starts at 0, not below it, so the first Update
            // subtracts one frame's time (for example 0 - 16.7 = -16.7) and rebuilds the panel
            // once.
            if (m_highscoresRefreshTimeMs < 0)
            {
                return;
            }
            m_highscoresRefreshTimeMs -= gameTime.ElapsedGameTime.TotalMilliseconds;
            // Example: armed at 30000, the value passes below zero after about 30 s of frames. The
            // panel is rebuilt, and the counter stays negative until the next event.
            if (m_highscoresRefreshTimeMs < 0)
            {
                RefreshHighscores();
            }
        }
    }
}
