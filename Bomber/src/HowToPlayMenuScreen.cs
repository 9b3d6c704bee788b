/*
 * First how-to-play screen. It shows the controls text, revealed a little at a time by an
 * AppearingString, and shows the controls picture only once that text is fully out. One "next"
 * icon closes this screen and opens HowToPlay2MenuScreen with a new grid layouter. LoadContent
 * builds appText1 and the menu entry, so it must run before Update or Draw. Update advances the
 * reveal each frame. Draw fades everything with the screen's TransitionAlpha.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Base;
using BaseDataTypes;

namespace Bomber
{
    class HowToPlayMenuScreen : MenuScreen
    {
        Texture2D howToPlayBackground;

        Texture2D controlsTex;
        Vector2 controlsPosition;

        string text1;
        /// <summary>
        /// Top-left of the text block. Draw scales the text by 0.5, so it covers less screen than
        /// the font's native size.
        /// </summary>
        Vector2 textPosition = new Vector2(150, 100);
        SpriteFont tutoFont;
        
        AppearingString appText1;

        public HowToPlayMenuScreen(IMenuEntriesLayouter a_layouter)
            : base(a_layouter)
        {
        }

        public override void LoadContent()
        {
            base.LoadContent();

            howToPlayBackground = Content.Load<Texture2D>("textures/backgrounds/black90");
            controlsTex = Content.Load<Texture2D>("textures/frontend/controls_xbox");
            // The position is set here, not at the field, so it is only meaningful after
            // LoadContent.
            controlsPosition = new Vector2(350, 395);

            tutoFont = Content.Load<SpriteFont>("ledFONT");

            text1 = "CONTROLS\n--------\n";
            text1 += "LEFT TRIGGER makes the bomber GO UP,\n";
            text1 += "otherwise gravity pulls the bomber down.\n\n";
            text1 += "RIGHT TRIGGER drops BOMBS.\n\n";

            // The full text is passed, so it is revealed over time by update() rather than drawn
            // all at once.
            appText1 = new AppearingString(text1, 0.085f);

            // The icon's Selected event is the only way forward from this screen.
            MenuEntryIcon nextMenuEntry = new MenuEntryIcon(Content.Load<Texture2D>("textures/frontend/menuIcon_Next"),
                                                                        Content.Load<Texture2D>("textures/frontend/menuIconHalo"));
            nextMenuEntry.Selected += NextMenuEntrySelected;
            MenuEntries.Add(nextMenuEntry);

        }

        void NextMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // This screen is exited before the next one is added, so the two how-to-play pages are
            // not stacked.
            ExitScreen();
            IMenuEntriesLayouter    nextLayouter = new GridMenuLayouter(2, 100, 100, BomberLayoutPosition.NextPos);
            ScreenManager.AddScreen(new HowToPlay2MenuScreen(nextLayouter), e.PlayerIndex);
        }
        
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            // Without this call the string never reveals beyond its start, and the controls image
            // never appears because IsDone stays false.
            appText1.update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            SmartSpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport    viewPort = ScreenManager.GraphicsDevice.Viewport;
            Rectangle   viewRect = new Rectangle(0, 0, viewPort.Width, viewPort.Height);
            byte        fade = this.TransitionAlpha;
            // Each channel equals the transition alpha, so the background and controls image fade
            // in and out with the screen transition.
            Color   normalColor = new Color(fade, fade, fade, fade);
            // Keeps the theme yellow's RGB but takes its alpha from the transition, so the text
            // fades with the rest.
            Color   highlightColor = new Color(BomberDefaultColors.textYellow.R, BomberDefaultColors.textYellow.G, BomberDefaultColors.textYellow.B, fade);
  
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            spriteBatch.Draw(howToPlayBackground, viewRect, normalColor);
            spriteBatch.ScaledDrawString(tutoFont, appText1.ResultString, textPosition, highlightColor,
                    0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
            // The controls picture is held back until the last character of the text is shown.
            if(appText1.IsDone)
            {
                spriteBatch.ScaledDraw(controlsTex, controlsPosition,  null, normalColor,
                    0, Vector2.Zero, Vector2.One, SpriteEffects.None, 0);
            }
            spriteBatch.End();
            // Called after this batch ends, so whatever the base screen draws, such as the menu
            // entry, goes over the background and text.
            base.Draw(gameTime);
        }
    }
}
