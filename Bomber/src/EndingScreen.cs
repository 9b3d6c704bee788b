/*
 * Shows the end of a run: either the success summary with rank, statistics and final score, or the
 * demo-over background, depending on the status given to the constructor. Score, bomb and fuel
 * figures are copied from the shared GamerProgression when the screen is constructed; the star
 * count is the exception, since Draw reads it live. For a success, LoadContent saves the highscore
 * and the progression and changes the music. Draw then renders the chosen layout each frame, faded
 * by the transition alpha. EndingDemoScreen builds on this class with the DemoOver status.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Base;

   

namespace Bomber
{
    /// <summary>
    /// This screen will be displayed at the end of the game or the demo
    /// </summary>
    public class EndingScreen : BaseBackgroundScreen
    {
        #region Fields



        /// <summary>
        /// Chooses the layout; any status other than Success or DemoOver loads only the font and
        /// draws nothing.
        /// </summary>
        private EGameStatus m_gameStatus;
        private SpriteFont m_font;
        private string m_title;
        private RankDisplay m_rankDisplay;
        private int m_currentScore;
        /// <summary>
        /// Score after the rank multiplier, computed once from the star count in the constructor.
        /// </summary>
        private int m_finalScore;
        private int m_finalNbBombs;
        private float m_finalNbFuel;
        private Texture2D m_girlTex;

        private Texture2D m_demoBG;

        /// <summary>
        /// Current red, green and blue values of the pulsing text colour, changed by their
        /// increments once per Draw call.
        /// </summary>
        private int colorRed = 100;
        private int colorGreen = 100;
        private int colorBlue = 100;

        /// <summary>
        /// Per-frame steps; each sign flips when its channel leaves its range (red 100 to 255,
        /// green 50 to 255, blue 0 to 255).
        /// </summary>
        private int colorRedIncr = 7;
        private int colorGreenIncr = 5;
        private int colorBlueIncr = 3;

        #endregion // Fields


        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public EndingScreen(EGameStatus a_gameStatus)
        {
            m_gameStatus = a_gameStatus;
            m_currentScore = GamerProgression.ms_gamerProgression.Score.CurrentScore;
            m_finalScore = GamerProgression.ms_gamerProgression.Score.computeScoreFromMultiplier(GamerProgression.ms_gamerProgression.NbStars);
            m_finalNbBombs = GamerProgression.ms_gamerProgression.NbBombs;
            m_finalNbFuel = GamerProgression.ms_gamerProgression.NbFuel;
        }


        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            // The content manager is created only if none exists yet, so a derived screen loading
            // after this call uses the same one.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            m_font = content.Load<SpriteFont>("ledFONT");

            if (m_gameStatus == EGameStatus.Success)
            {
                backgroundTexture = content.Load<Texture2D>("textures/backgrounds/tutorialScreen");
                m_rankDisplay = new RankDisplay(content,GamerProgression.ms_gamerProgression.NbStars);

                // Adds the highscore for the controlling player, which must be set because Value
                // is read directly, then saves the progression.
                Sequencer.AddSaveHighscore(ControllingPlayer.Value);
                GamerProgression.Save();

                m_title = "CONGRATULATIONS!";

                // The current music is stopped before track 0 starts.
                BaseAudio.Instance.StopMusic();
                PlatformBase.PlatformBaseAudio.Instance.PlayMusic(0);
                m_girlTex = content.Load<Texture2D>("textures/backgrounds/girl");

            }
            else if (m_gameStatus == EGameStatus.DemoOver)
            {
                PlatformBase.PlatformBaseAudio.Instance.StopMusic();
                m_demoBG = content.Load<Texture2D>("textures/backgrounds/demoOverBG");

            }

        }


        public override void UnloadContent()
        {
 	        base.UnloadContent();
            // Unloads everything loaded through this screen's content manager, including assets
            // added by derived screens.
            content.Unload();
        }

        #endregion // Initialization


        #region Draw

        /// <summary>
        /// Renders the game.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Get various graphics objects we'll be using.
            SmartSpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // Fade the text alpha during transitions.
            byte fade = TransitionAlpha;

            // Grey with alpha equal to the transition alpha; the non-premultiplied blend below
            // uses that alpha as opacity.
            Color textColor = new Color(fade, fade, fade, fade);

            Color textColorYellow = new Color(BomberDefaultColors.textYellow.R, BomberDefaultColors.textYellow.G, BomberDefaultColors.textYellow.B, fade);
            
            Color textColorGreen = new Color(BomberDefaultColors.textGreen.R, BomberDefaultColors.textGreen.G, BomberDefaultColors.textGreen.B, fade);

            if (m_gameStatus == EGameStatus.Success)
            {
                // On success, the yellow text colour is replaced by the pulsing colour, which is
                // taken before this frame's step is applied.
                textColorYellow = new Color(colorRed, colorGreen, colorBlue, fade);

                colorRed += colorRedIncr;
                colorBlue += colorBlueIncr;
                colorGreen += colorGreenIncr;

                // Red example: starting at 100, red grows by 7 each frame. After 254 it becomes
                // 261, which flips the step to -7, and it then falls until it drops below 100 and
                // turns back.
                if ((colorRed > 255) || (colorRed < 100))
                    colorRedIncr = -colorRedIncr;

                if ((colorBlue > 255) || (colorBlue < 0))
                    colorBlueIncr = -colorBlueIncr;

                if ((colorGreen > 255) || (colorGreen < 50))
                    colorGreenIncr = -colorGreenIncr;
            }
            

            float scl = .75f;

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            
            if (m_gameStatus == EGameStatus.Success)
            {
                spriteBatch.Draw(backgroundTexture, Vector2.Zero, null, textColor, 0.0f, Vector2.Zero, Vector2.One, SpriteEffects.None, 0.0f);
                // The girl texture is drawn mirrored from x = 750 and tinted with the pulsing
                // colour.
                spriteBatch.Draw(m_girlTex, new Vector2(750f, 0f), null, textColorYellow, 0.0f, Vector2.Zero, Vector2.One, SpriteEffects.FlipHorizontally, 0.0f);

                spriteBatch.ScaledDrawString(m_font, m_title, new Vector2(180f, 110f), textColorYellow);
                spriteBatch.ScaledDrawString(m_font, "You beat Bunker Buster!\nYour final rank is:", new Vector2(180f, 180f), textColorYellow,0f, Vector2.Zero, scl*0.6f, SpriteEffects.None, 0.0f);
                m_rankDisplay.Draw(spriteBatch, new Vector2(180f,250f),1f,textColor);

                spriteBatch.ScaledDrawString(m_font, "You dropped " + m_finalNbBombs + " bombs \nand used " + m_finalNbFuel + " gallons of fuel.", new Vector2(180f, 380f), textColorYellow, 0f, Vector2.Zero, scl * 0.6f, SpriteEffects.None, 0.0f);

                spriteBatch.ScaledDrawString(m_font, "Your score:", new Vector2(180f, 465f), textColorYellow,0f, Vector2.Zero, scl * 0.75f, SpriteEffects.None, 0.0f);
                // The format groups thousands and keeps at least one digit; for example, 1234567
                // shows as 1,234,567 and 0 shows as 0.
                spriteBatch.ScaledDrawString(m_font, m_currentScore.ToString("###,###,##0"), new Vector2(525f, 465f), textColorYellow, 0f, Vector2.Zero, scl * 0.75f, SpriteEffects.None, 0.0f);
                spriteBatch.ScaledDrawString(m_font, "Rank multiplier:", new Vector2(180f, 500f), textColorYellow, 0f, Vector2.Zero, scl * 0.75f, SpriteEffects.None, 0.0f);
                // The multiplier is the live star count padded to two digits; for example, 7 shows
                // as x 07.
                spriteBatch.ScaledDrawString(m_font, "x " + GamerProgression.ms_gamerProgression.NbStars.ToString("00"), new Vector2(525f, 500f), textColorYellow, 0f, Vector2.Zero, scl * 0.75f, SpriteEffects.None, 0.0f);
                spriteBatch.ScaledDrawString(m_font, "-----", new Vector2(525f, 523f), textColorYellow, 0f, Vector2.Zero, scl * 0.75f, SpriteEffects.None, 0.0f);
                spriteBatch.ScaledDrawString(m_font, "Final score:", new Vector2(180f, 560f), textColorYellow, 0f, Vector2.Zero, scl * 1.2f, SpriteEffects.None, 0.0f);
                spriteBatch.ScaledDrawString(m_font, m_finalScore.ToString("###,###,##0"), new Vector2(525f, 560f), textColorYellow, 0f, Vector2.Zero, scl * 1.2f, SpriteEffects.None, 0.0f);
            }
            if (m_gameStatus == EGameStatus.DemoOver)
            {
                spriteBatch.Draw(m_demoBG, new Vector2(0f, 0f), null, textColor, 0.0f, Vector2.Zero, Vector2.One, SpriteEffects.None, 0.0f);
            }
            
            spriteBatch.End();
        }


        #endregion // Draw
    }
}
