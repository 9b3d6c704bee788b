/*
 * Tutorial page that types out two headings and then shows the sprites they describe. LoadContent
 * loads the background, three target sprites with their marker textures, two hostage sprites with
 * their own markers, two looping scale animations and two AppearingStrings, and adds a single Next
 * entry. Update advances the second string only after the first has finished, and Draw shows the
 * target group once the first string is done and the hostage group once the second is. Selecting
 * Next closes this screen and opens HowToPlay3MenuScreen.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Base;

namespace Bomber
{
    /// <summary>
    /// Tutorial page showing the targets to bomb and those to avoid.
    /// </summary>
    class HowToPlay2MenuScreen : MenuScreen
    {
        private Texture2D howToPlayBackground;

        // targets
        private Texture2D target01Tex;
        private Texture2D target02Tex;
        private Texture2D truck2Tex;
        private Texture2D tankTex;
        private Texture2D terroTex;
        /// <summary>
        /// Top-left screen positions of the target sprites; Draw centers each marker by adding half
        /// the texture size to these.
        /// </summary>
        Vector2 truck2position = new Vector2(300, 250);
        Vector2 tankposition = new Vector2(600, 250);
        Vector2 terroposition = new Vector2(900, 220);

        /// <summary>
        /// One animation shared by all three target markers, so they pulse in step.
        /// </summary>
        private AnimationFloat targetScaleAnim;

        // hostage
        Texture2D hostage01Tex;
        Texture2D hostage02Tex;
        Texture2D spyTex;
        Texture2D toxicTex;
        /// <summary>
        /// One animation shared by both hostage markers, so they pulse in step.
        /// </summary>
        private AnimationFloat hostageScaleAnim;

        /// <summary>
        /// Top-left positions of the hostage sprites, used the same way as the target positions.
        /// </summary>
        Vector2 spyposition = new Vector2(500, 500);
        Vector2 toxicposition = new Vector2(700, 520);

        // text
        String text1;
        String text2;
        /// <summary>
        /// text2Position lies between the target row (y 220 to 250) and the hostage row (y 500 to
        /// 520).
        /// </summary>
        Vector2 text1Position = new Vector2(170, 100);
        Vector2 text2Position = new Vector2(170, 420);


        SpriteFont tutoFont;
        AppearingString appText1;
        AppearingString appText2;

        /// <summary>
        /// Constructor.
        /// </summary>
        public HowToPlay2MenuScreen(IMenuEntriesLayouter a_layouter)
            : base(a_layouter)
        {;}

        /// <summary>
        /// Load graphics content for the screen.
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();

            howToPlayBackground = Content.Load<Texture2D>("textures/backgrounds/black90");

            tankTex = Content.Load<Texture2D>("textures/sprites/target/targetTank");
            truck2Tex = Content.Load<Texture2D>("textures/sprites/target/targetTruck2");
            terroTex = Content.Load<Texture2D>("textures/sprites/target/targetTerro2");

            target01Tex = Content.Load<Texture2D>("textures/sprites/target/target01");
            target02Tex = Content.Load<Texture2D>("textures/sprites/target/target02");

            // It loops over 1000 ms. Draw applies it only to the target02 overlay, while target01
            // stays at full size.
            targetScaleAnim = new AnimationFloat(1.0f, 0.2f, 1000); // new animation - scaling from 100% to 20%
                targetScaleAnim.InterpolationType = Animation.Interpolation.Ping;
                targetScaleAnim.PlayingMode = Animation.PlayMode.Loop;
                targetScaleAnim.Play();

            spyTex = Content.Load<Texture2D>("textures/sprites/hostage/hostage_spy");
            toxicTex = Content.Load<Texture2D>("textures/sprites/hostage/hostage_toxic");
                
            // Load
            hostage01Tex = Content.Load<Texture2D>("textures/sprites/hostage/avoid01");
            hostage02Tex = Content.Load<Texture2D>("textures/sprites/hostage/avoid02");

            // Same values as the in-game Hostage actor, so the tutorial marker pulses like the
            // real one.
            hostageScaleAnim = new AnimationFloat(0.5f, 1f, 350);
                hostageScaleAnim.InterpolationType = Animation.Interpolation.Ping;
                hostageScaleAnim.PlayingMode = Animation.PlayMode.Loop;
                hostageScaleAnim.Play();

            // Load tuto text
            tutoFont = Content.Load<SpriteFont>("ledFONT");

            // The \n sequences split text1 into the title, its underline and the prompt for the
            // targets.
            text1 = "OBJECTIVES\n----------\n";
            text1 += "BOMB THESE (green targets):";
            text2 = "DON'T BOMB THOSE (red targets):\n";

            // Both strings use the same 0.085 rate. Draw shows ResultString on every frame, and
            // IsDone decides when each sprite group appears.
            appText1 = new AppearingString(text1, 0.085f);
            appText2 = new AppearingString(text2, 0.085f);

            // The only entry on this page; its handler moves on to the next tutorial screen.
            MenuEntryIcon nextMenuEntry = new MenuEntryIcon(
                Content.Load<Texture2D>("textures/frontend/menuIcon_Next"),
                Content.Load<Texture2D>("textures/frontend/menuIconHalo"));
            nextMenuEntry.Selected += NextMenuEntrySelected;
            MenuEntries.Add(nextMenuEntry);
        }

        /// <summary>
        /// Event handler for when the Next menu entry is selected.
        /// </summary>
        void NextMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // ExitScreen runs before the next page is added, so this page is closed rather than
            // left beneath it.
            ExitScreen();
            IMenuEntriesLayouter menuEntriesLayouter = new GridMenuLayouter(2, 100, 100, BomberLayoutPosition.NextPos);
            // e.PlayerIndex is passed on so the next page answers the same controller.
            ScreenManager.AddScreen(new HowToPlay3MenuScreen(menuEntriesLayouter), e.PlayerIndex);
        }
        /// <summary>
        /// Updates the menu.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Both animations advance by the whole-millisecond part of the elapsed time.
            targetScaleAnim.update(gameTime.ElapsedGameTime.Milliseconds); 
            hostageScaleAnim.update(gameTime.ElapsedGameTime.Milliseconds);

            appText1.update(gameTime);
            // appText2 waits until appText1 finishes, so the second heading starts only after the
            // first is complete.
            if (appText1.IsDone)
            {
                appText2.update(gameTime);
            }
        }

        public override void Draw(GameTime gameTime)
        {
            var spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            // Full-viewport rectangle that the background is stretched over.
            Rectangle rcScreen = new Rectangle(0, 0, viewport.Width, viewport.Height);

            // target scale
            Vector2 target0Origin = new Vector2(
                target01Tex.Width * 0.5f,
                target01Tex.Height * 0.5f);
            Vector2 target0Scale = new Vector2(
                targetScaleAnim.GetCurrentValue(),
                targetScaleAnim.GetCurrentValue()
                );   

            // hostage scale
            Vector2 hostage0Origin = new Vector2(
                hostage01Tex.Width * 0.5f,
                hostage01Tex.Height * 0.5f);
            Vector2 hostage0Scale = new Vector2(
                hostageScaleAnim.GetCurrentValue(),
                hostageScaleAnim.GetCurrentValue()
                );

            // fade component
            byte fadeValue = TransitionAlpha;
            // TransitionAlpha goes into all four channels. With NonPremultiplied blending, a value
            // of 128 both darkens to mid grey and halves opacity, so the page fades with the
            // screen transition.
            Color fadeColor = new Color(fadeValue, fadeValue, fadeValue, fadeValue);
            // Keeps the yellow text color and fades only its alpha.
            Color fontFadeColor = new Color(
                (int)BomberDefaultColors.textYellow.R,
                (int)BomberDefaultColors.textYellow.G,
                (int)BomberDefaultColors.textYellow.B,
            fadeValue);

            // render
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            // draw black background with alpha blending
            spriteBatch.Draw(howToPlayBackground, rcScreen, fadeColor);

            // Targets are drawn only after the first heading is fully shown.
            if (appText1.IsDone)
            {
                // Draw targets
                spriteBatch.ScaledDraw(truck2Tex, truck2position, null, fadeColor, 0,
                    Vector2.Zero, new Vector2(1, 1), SpriteEffects.None, 0);
                // Centers the target01 marker on the truck: a 200 by 100 texture at (300, 250) has
                // its center at (400, 300), and target0Origin places the marker's own center
                // there.
                spriteBatch.ScaledDraw(target01Tex,
                    new Vector2(truck2position.X + truck2Tex.Width * 0.5f, truck2position.Y + truck2Tex.Height * 0.5f),
                    null, fadeColor, 0, target0Origin, new Vector2(1, 1), SpriteEffects.None, 0);
                // The pulsing overlay uses the same center and origin and is scaled by
                // targetScaleAnim between 1.0 and 0.2.
                spriteBatch.ScaledDraw(target02Tex,
                    new Vector2(truck2position.X + truck2Tex.Width * 0.5f, truck2position.Y + truck2Tex.Height * 0.5f),
                    null, fadeColor, 0, target0Origin, target0Scale, SpriteEffects.None, 0);

                // The tank and terro targets repeat the truck's three draws at their own
                // positions.
                spriteBatch.ScaledDraw(tankTex, tankposition, null, fadeColor, 0,
                    Vector2.Zero, new Vector2(1, 1), SpriteEffects.None, 0);
                spriteBatch.ScaledDraw(target01Tex,
                    new Vector2(tankposition.X + tankTex.Width * 0.5f, tankposition.Y + tankTex.Height * 0.5f),
                    null, fadeColor, 0, target0Origin, new Vector2(1, 1), SpriteEffects.None, 0);
                spriteBatch.ScaledDraw(target02Tex,
                    new Vector2(tankposition.X + tankTex.Width * 0.5f, tankposition.Y + tankTex.Height * 0.5f),
                    null, fadeColor, 0, target0Origin, target0Scale, SpriteEffects.None, 0);

                spriteBatch.ScaledDraw(terroTex, terroposition, null, fadeColor, 0,
                    Vector2.Zero, new Vector2(1, 1), SpriteEffects.None, 0);
                spriteBatch.ScaledDraw(target01Tex,
                    new Vector2(terroposition.X + terroTex.Width * 0.5f, terroposition.Y + terroTex.Height * 0.5f),
                    null, fadeColor, 0, target0Origin, new Vector2(1, 1), SpriteEffects.None, 0);
                spriteBatch.ScaledDraw(target02Tex,
                    new Vector2(terroposition.X + terroTex.Width * 0.5f, terroposition.Y + terroTex.Height * 0.5f),
                    null, fadeColor, 0, target0Origin, target0Scale, SpriteEffects.None, 0);
            }
            // Hostage sprites are drawn only after the second heading is fully shown.
            if (appText2.IsDone)
            {
                // spy
                spriteBatch.ScaledDraw(spyTex, spyposition, null, fadeColor, 0,
                    Vector2.Zero, new Vector2(1, 1), SpriteEffects.None, 0);
                // Hostage markers use Color.White instead of fadeColor, so they stay fully opaque
                // during a transition while the sprite beneath them fades.
                spriteBatch.ScaledDraw(hostage01Tex,
                    new Vector2(spyposition.X + spyTex.Width * 0.5f, spyposition.Y + spyTex.Height * 0.5f),
                    null, Color.White, 0, hostage0Origin, new Vector2(1, 1), SpriteEffects.None, 0);
                spriteBatch.ScaledDraw(hostage02Tex,
                    new Vector2(spyposition.X + spyTex.Width * 0.5f, spyposition.Y + spyTex.Height * 0.5f),
                    null, Color.White, 0, hostage0Origin, hostage0Scale, SpriteEffects.None, 0);

                // toxic
                spriteBatch.ScaledDraw(toxicTex, toxicposition, null, fadeColor, 0,
                    Vector2.Zero, new Vector2(1, 1), SpriteEffects.None, 0);
                // Same marker pair as the spy, centered on the toxic sprite.
                spriteBatch.ScaledDraw(hostage01Tex,
                    new Vector2(toxicposition.X + toxicTex.Width * 0.5f, toxicposition.Y + toxicTex.Height * 0.5f),
                    null, Color.White, 0, hostage0Origin, new Vector2(1, 1), SpriteEffects.None, 0);
                spriteBatch.ScaledDraw(hostage02Tex,
                    new Vector2(toxicposition.X + toxicTex.Width * 0.5f, toxicposition.Y + toxicTex.Height * 0.5f),
                    null, Color.White, 0, hostage0Origin, hostage0Scale, SpriteEffects.None, 0);
            }
            // Draw tuto text + menu item
            spriteBatch.ScaledDrawString(tutoFont, appText1.ResultString,
                text1Position, fontFadeColor, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0.0f);
            // Both headings are drawn at half scale after the sprites, so the text lies over them.
            spriteBatch.ScaledDrawString(tutoFont, appText2.ResultString,
                text2Position, fontFadeColor, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0.0f);

            spriteBatch.End();

            // This runs after End, so this batch is closed before the base screen draws.
            base.Draw(gameTime);
        }
    }
}
