/*
 * Shows the result screen after a mission and hands control back to the sequencer. The constructor
 * runs GamerProgression.update on the incoming status and keeps the status it returns. That
 * returned status then drives the title, whether LoadContent asks for a high score save, what Draw
 * shows, and what Sequencer.LeaveEndMissionScreen receives when the single Next entry is chosen.
 * Update asks the sequencer once about leaving trial mode and, after a game over, advances the
 * taunt text drawn beside the game-over picture. Cancelling opens a pause menu on top instead of
 * leaving.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;
using BomberDataTypes;
using Base;

namespace Bomber
{
    public class EndMissionScreen : Base.MenuScreen
    {
        // Status of the mission
        private EMissionStatus m_missionStatus;
        // Bomber
        private Bomber m_bomber;

        // Font used
        private SpriteFont m_font;

        // Title displayed at the top of the screen
        private string m_title;

        /// <summary>
        /// Built only for a game over, as is m_AppGameOver from it; in every other status both stay
        /// null, and Update and Draw touch m_AppGameOver only under the same GameOver check.
        /// </summary>
        private string m_gameOverText;
        private AppearingString m_AppGameOver;

        // Stars to display the promotion and the progression
        private RankDisplay m_rankDisplay;

        // PointsScore object to keep the value of the points
        private BomberDataTypes.PointsScore m_score;

        /// <summary>
        /// Drawn for every status; m_gameOver is drawn only for a game over, though LoadContent
        /// loads both.
        /// </summary>
        private Texture2D m_missionBG;
        private Texture2D m_gameOver;

        /// <summary>
        /// True once the trial-mode exit check in Update has reported true.
        /// </summary>
        private bool m_exitTrialAlreadyAsked;

        public EndMissionScreen(Bomber a_bomber, EMissionStatus a_missionStatus, Base.IMenuEntriesLayouter a_layouter)
            : base(a_layouter)
        {
            m_missionStatus = a_missionStatus;
            // Taken from the shared progression; Draw reads CurrentScore and the bonus
            // calculations from it each frame.
            m_score = GamerProgression.ms_gamerProgression.Score;
            m_bomber = a_bomber;

            // Progression call
            m_missionStatus = GamerProgression.update(a_missionStatus, a_bomber);

            // These checks see the status returned by GamerProgression.update rather than
            // a_missionStatus; that returned value is also what LoadContent, Draw and the Next
            // entry use.
            if (m_missionStatus == EMissionStatus.Fail)
            {
                m_title = "Mission failed";
            }

            if (m_missionStatus == EMissionStatus.Success)
            {
                m_title = "Mission Success";
            }

            if (m_missionStatus == EMissionStatus.GameOver)
            {
                m_title = "GAME OVER";
                // The line breaks are written into the text because Draw writes it as one string
                // at a fixed position; its wrapping comes only from these breaks.
                m_gameOverText = "Incoming transmission:\n\n";
                m_gameOverText += "MWAHAHAHA ! You gonna have\n";
                m_gameOverText += "to do better if you want to\n";
                m_gameOverText += "reach my SUPER BOMB PROOF\n";
                m_gameOverText += "MOUTAIN DEEP HEAVILY GUARDED\n";
                m_gameOverText += "INDESTRUCTIBLE BUNKER of DOOM !!";
                // Only its ResultString is drawn; Update advances it each frame through
                // update(gameTime).
                m_AppGameOver = new AppearingString(m_gameOverText, 0.05f);
            }
        }

        public override void LoadContent()
        {
            base.LoadContent();

            // A high score save is requested only after a game over, once per LoadContent call,
            // for the controlling player.
            if (m_missionStatus == EMissionStatus.GameOver)
            {
                Sequencer.AddSaveHighscore(ControllingPlayer.Value);
            }

            m_font = Content.Load<SpriteFont>("ledFONT");

            m_missionBG = Content.Load<Texture2D>("textures/backgrounds/tutorialScreen");
            m_gameOver = Content.Load<Texture2D>("textures/backgrounds/gameOver");

            // Show rank

            m_rankDisplay = new RankDisplay(Content, GamerProgression.ms_gamerProgression.NbStars);


            Base.MenuEntryIcon entry = new Base.MenuEntryIcon(
                Content.Load<Texture2D>("textures/frontend/menuIcon_Next"),
                Content.Load<Texture2D>("textures/frontend/menuIconHalo"));
            entry.Selected += NextMenuEntrySelected;
            MenuEntries.Add(entry);
        }

        private void NextMenuEntrySelected(object sender, Base.PlayerIndexEventArgs e)
        {
            // Passes the post-update status and the player who made the choice; the sequencer
            // decides what comes next.
            Sequencer.LeaveEndMissionScreen(m_missionStatus, ScreenManager, e.PlayerIndex);
        }

        /// <summary>
        /// Cancel does not leave the screen: it pushes a PauseMenuScreen, placed at
        /// BomberLayoutPosition.PauseMenuPos, above this one for the controlling player.
        /// </summary>
        protected override void OnCancel(Microsoft.Xna.Framework.PlayerIndex playerIndex)
        {
            Base.IMenuEntriesLayouter layouter = new Base.GridMenuLayouter(1, 100, 100, BomberLayoutPosition.PauseMenuPos);
            ScreenManager.AddScreen(new PauseMenuScreen(layouter), ControllingPlayer);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Short-circuit order matters: once the flag is set, CheckTreatTrialModeExit is not
            // called again for this screen.
            if (!m_exitTrialAlreadyAsked && Sequencer.CheckTreatTrialModeExit(ScreenManager))
            {
                m_exitTrialAlreadyAsked = true;
            }

            if (m_missionStatus == EMissionStatus.GameOver)
            {
                m_AppGameOver.update(gameTime);
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SmartSpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // TransitionAlpha fades the whole screen: color uses it for all four channels, so 255
            // draws textures unchanged and 128 gives (128,128,128,128), half as bright and half
            // transparent; color1 and color2 keep the yellow and green RGB and take only the
            // alpha.
            byte fade = TransitionAlpha;
            Color color = new Color(fade, fade, fade, fade);
            Color color1 = new Color(BomberDefaultColors.textYellow.R,
                                        BomberDefaultColors.textYellow.G,
                                        BomberDefaultColors.textYellow.B, fade);
            Color color2 = new Color(BomberDefaultColors.textGreen.R,
                                        BomberDefaultColors.textGreen.G,
                                        BomberDefaultColors.textGreen.B, fade);

            // Base text scale: most lines use 0.75 × 0.75 = 0.5625, the taunt 0.75 × 0.6 = 0.45
            // and the score row 0.75 × 1.2 = 0.9.
            float scoreFactor = 0.75f;

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            spriteBatch.Draw(m_missionBG, Vector2.Zero, null, color, 0, Vector2.Zero, Vector2.One, SpriteEffects.None, 0);

            spriteBatch.ScaledDrawString(m_font, m_title, new Vector2(405, 110), color1);

            if (m_missionStatus == EMissionStatus.GameOver)
            {
                spriteBatch.ScaledDraw(m_gameOver, new Vector2(130, 140), null, color, 0, Vector2.Zero, Vector2.One, SpriteEffects.None, 0); 
                spriteBatch.ScaledDrawString(m_font, m_AppGameOver.ResultString, new Vector2(600, 210), color2, 0, Vector2.Zero, scoreFactor * 0.6f);
            }


            if (m_missionStatus == EMissionStatus.Fail)
            {
                // The rank change is read from the star texture index: after a fail, index 4 shows
                // the demotion message and any other index the lost-star message.
                if (m_rankDisplay.getStarTextureIndex() == 4)
                {
                    spriteBatch.ScaledDrawString(m_font, "You are demoted !",
                                            new Vector2(475, 180), color1, 0, Vector2.Zero, scoreFactor * 0.75f);
                }
                else
                {
                    spriteBatch.ScaledDrawString(m_font, "You lose a star...",
                                            new Vector2(470, 180), color1, 0, Vector2.Zero, scoreFactor * 0.75f);
                }
            }

            if (m_missionStatus == EMissionStatus.Success)
            {
                // After a success, index 0 is shown as a promotion and any other index as a gained
                // star.
                if (m_rankDisplay.getStarTextureIndex() == 0)
                {
                    spriteBatch.ScaledDrawString(m_font, "You are promoted to a new rank !",
                                            new Vector2(355, 180), color1, 0, Vector2.Zero, scoreFactor * 0.75f);
                }
                else
                {
                    spriteBatch.ScaledDrawString(m_font, "You gain a star.",
                                            new Vector2(475, 180), color1, 0, Vector2.Zero, scoreFactor * 0.75f);
                }

                // Bonuses are recomputed every frame from what was spent: bombs used = starting
                // NbBombs − remaining, e.g. 10 − 4 = 6; fuel is truncated to int on both sides
                // before subtracting, so 100.7 and 40.2 give 100 − 40 = 60.
                int bombBonus = m_score.computeBombBonus(m_bomber.BombPar, m_bomber.BomberParameters.NbBombs - m_bomber.NbBombs);
                int fuelBonus = m_score.computeFuelBonus((int)m_bomber.FuelPar, (int)m_bomber.BomberParameters.Fuel - (int)m_bomber.Fuel);
                spriteBatch.ScaledDrawString(m_font, "Bomb bonus:",
                                          new Vector2(405, 385), color1, 0, Vector2.Zero, scoreFactor * 0.75f);
                // The "###,###,##0" format groups thousands and always shows at least one digit:
                // 1234567 prints as 1,234,567 and 0 as 0.
                spriteBatch.ScaledDrawString(m_font, bombBonus.ToString("###,###,##0"),
                                          new Vector2(750, 385), color1, 0, Vector2.Zero, scoreFactor * 0.75f);

                spriteBatch.ScaledDrawString(m_font, "Fuel bonus:",
                                        new Vector2(405, 430), color1, 0, Vector2.Zero, scoreFactor * 0.75f);
                spriteBatch.ScaledDrawString(m_font, fuelBonus.ToString("###,###,##0"),
                                        new Vector2(750, 430), color1, 0, Vector2.Zero, scoreFactor * 0.75f);
                spriteBatch.ScaledDrawString(m_font, "-----",
                                        new Vector2(750, 458), color1, 0, Vector2.Zero, scoreFactor * 0.75f);
                spriteBatch.ScaledDrawString(m_font, "Total:",
                                        new Vector2(405, 485), color1, 0, Vector2.Zero, scoreFactor * 0.75f);
                spriteBatch.ScaledDrawString(m_font, (bombBonus + fuelBonus).ToString("###,###,##0"),
                                        new Vector2(750, 485), color1, 0, Vector2.Zero, 0.75f);
            }

            // The star display is drawn for every status except GameOver.
            if (m_missionStatus != EMissionStatus.GameOver)
            {
                m_rankDisplay.Draw(spriteBatch, new Vector2(400, 235), 1.0f, color);
            }

            // The score label and value are drawn for every status, from m_score.CurrentScore.
            spriteBatch.ScaledDrawString(m_font, "Score:",
                                      new Vector2(405, 560), color1, 0, Vector2.Zero, scoreFactor * 1.2f);
            spriteBatch.ScaledDrawString(m_font, m_score.CurrentScore.ToString("###,###,##0"),
                                        new Vector2(750, 560), color1, 0, Vector2.Zero, scoreFactor * 1.2f);

            spriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
