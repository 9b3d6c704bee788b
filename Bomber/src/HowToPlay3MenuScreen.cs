/*
 * Third how-to-play page. On a dimmed full-screen background it types out two blocks of rank rules
 * one after the other. Once the first block finishes, it shows a demo rank display whose star
 * count climbs over time. A single back icon closes the screen.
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
    class HowToPlay3MenuScreen : MenuScreen
    {
        Texture2D howToPlayBackground;
        string text1;
        string text2;
        SpriteFont tutoFont;

        /// <summary>
        /// Reveal the two text blocks progressively; ResultString returns the part revealed so far,
        /// and IsDone reports when the reveal has finished.
        /// </summary>
        AppearingString appText1;
        AppearingString appText2;

        /// <summary>
        /// Created with 0 stars in LoadContent, then given a new star count by Update every frame.
        /// </summary>
        RankDisplay m_demoRank;

        Vector2 text1Position = new Vector2(170,100);
        Vector2 text2Position = new Vector2(170, 400);

        //-------------------------------------------
        public HowToPlay3MenuScreen(IMenuEntriesLayouter a_layouter) : 
            base(a_layouter)
        {
        }

        public override void LoadContent()
        {
            base.LoadContent();

            howToPlayBackground = Content.Load<Texture2D>("textures/backgrounds/black90");
            tutoFont = Content.Load<SpriteFont>("ledFONT");

            text1 = "RANKS\n----------\n";
            text1 += "Complete a mission: You gain a STAR\n";
            text1 += "\n";
            text2 = "Fail a mission: You lose a STAR\n\n";
            text2 += "Go below the Rookie rank: GAME OVER.\n\n";
            text2 += "You start the game as a -4 star Rookie-. (4 lives) \nGood luck!";

            appText1 = new AppearingString(text1, 0.085f);
            appText2 = new AppearingString(text2, 0.1f);

            m_demoRank = new RankDisplay(Content, 0);

            //prev button
            MenuEntryIcon backMenuEntry = new MenuEntryIcon(Content.Load<Texture2D>("textures/frontend/menuIcon_Back"), Content.Load<Texture2D>("textures/frontend/menuIconHalo"));
            backMenuEntry.Selected += new EventHandler<PlayerIndexEventArgs>(BackMenuEntrySelected);
            MenuEntries.Add(backMenuEntry);
        }

        void BackMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ExitScreen();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            
            appText1.update(gameTime);
            if (appText1.IsDone)
            {
                // The second block starts advancing only once the first reports IsDone, so the two
                // texts appear in sequence rather than together.
                appText2.update(gameTime);
            }

            // TotalGameTime.Seconds is the 0–59 seconds part, not total seconds. The count is
            // therefore 7 plus half of it rounded down: 7 at 0 s, 12 at 10 s, 36 at 59 s. It
            // returns to 7 every minute, before the clamp below.
            m_demoRank.NbStars = (int)(gameTime.TotalGameTime.Seconds * 0.5f) + 7;
            if (m_demoRank.NbStars > RankDisplay.ms_maxNbStars)
            {
                m_demoRank.NbStars = RankDisplay.ms_maxNbStars;
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SmartSpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);

            byte fade = TransitionAlpha;
            // Fade goes into all four channels because the batch below uses non-premultiplied
            // blending, where the alpha channel drives transparency.
            Color colorWhite = new Color(fade, fade, fade, fade);
            // Keeps the theme yellow's RGB values and takes only the fade as alpha.
            Color colorYellow = new Color(BomberDefaultColors.textYellow.R, BomberDefaultColors.textYellow.G, BomberDefaultColors.textYellow.B, fade);

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            spriteBatch.Draw(howToPlayBackground, fullscreen, colorWhite);

            spriteBatch.ScaledDrawString(tutoFont, appText1.ResultString, text1Position, colorYellow, 0.0f, Vector2.Zero, 0.5f);
            spriteBatch.ScaledDrawString(tutoFont, appText2.ResultString, text2Position, colorYellow, 0.0f, Vector2.Zero, 0.5f);

            // The demo rank is held back until the first text block has finished typing.
            if (appText1.IsDone)
            {
                //pos for 2 lines text
                m_demoRank.Draw(spriteBatch, new Vector2(370, 250), 1.0f, colorWhite);
            }

            spriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
