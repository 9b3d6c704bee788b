/*
 * Draws a menu screen with a background image and two sprites that slide in from the left. It
 * offers a Back entry and, when exception info storage is on, an entry that opens the exception
 * infos screen. Each frame, Update advances both slide animations, and HandleInput watches the
 * controlling player's pad for an eleven-step button combo. Completing the combo toggles the
 * network debug overlay and, the first time, turns on exception info storage and adds the extra
 * entry. LoadContent has to run before Update or Draw, since the animations and textures are
 * created there.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;
using Base;
using BaseDataTypes;

namespace Bomber
{
    class EldanexMenuScreen : MenuScreen
    {
        Texture2D eldanexBackground;
        Texture2D platBGTex;
        Texture2D heroTex;
        AnimationFloat platBGAnim;
        AnimationFloat heroPositionAnim;

        InputCombo m_inputCombo;


        public EldanexMenuScreen(IMenuEntriesLayouter a_layouter) : base(a_layouter)
        {
            // The combo reads up, left, down, right, X, Y, X, then the first four directions in
            // reverse, with one pad state per step.
            GamePadState[] l_listStateCode = new GamePadState[11];
            l_listStateCode[0] = new GamePadState((Vector2.Zero), (Vector2.Zero), 0, 0, Buttons.DPadUp);
            l_listStateCode[1] = new GamePadState((Vector2.Zero), (Vector2.Zero), 0, 0, Buttons.DPadLeft);
            l_listStateCode[2] = new GamePadState((Vector2.Zero), (Vector2.Zero), 0, 0, Buttons.DPadDown);
            l_listStateCode[3] = new GamePadState((Vector2.Zero), (Vector2.Zero), 0, 0, Buttons.DPadRight);
            l_listStateCode[4] = new GamePadState((Vector2.Zero), (Vector2.Zero), 0, 0, Buttons.X);
            l_listStateCode[5] = new GamePadState((Vector2.Zero), (Vector2.Zero), 0, 0, Buttons.Y);
            l_listStateCode[6] = new GamePadState((Vector2.Zero), (Vector2.Zero), 0, 0, Buttons.X);
            l_listStateCode[7] = new GamePadState((Vector2.Zero), (Vector2.Zero), 0, 0, Buttons.DPadRight);
            l_listStateCode[8] = new GamePadState((Vector2.Zero), (Vector2.Zero), 0, 0, Buttons.DPadDown);
            l_listStateCode[9] = new GamePadState((Vector2.Zero), (Vector2.Zero), 0, 0, Buttons.DPadLeft);
            l_listStateCode[10] = new GamePadState((Vector2.Zero), (Vector2.Zero), 0, 0, Buttons.DPadUp);
            m_inputCombo = new InputCombo(l_listStateCode);
        }


        public override void LoadContent()
        {
            base.LoadContent();
            eldanexBackground = Content.Load<Texture2D>("textures/backgrounds/eldanexScreen");
            heroTex = Content.Load<Texture2D>("textures/frontend/platformanceHero");
            platBGTex = Content.Load<Texture2D>("textures/frontend/platformanceBG");
            // The hero slides from x = -600 to x = 32 over 1500 ms of the elapsed time fed in
            // Update, easing out and stopping at the end; the platform background below does the
            // same, reaching x = 0 in 1000 ms.
            heroPositionAnim = new AnimationFloat(-600, 32.0f, 1500);
            heroPositionAnim.PlayingMode = Animation.PlayMode.PlayOnce;
            heroPositionAnim.InterpolationType = Animation.Interpolation.EaseOut;
            heroPositionAnim.Play();
            platBGAnim = new AnimationFloat(-600, 0, 1000);
            platBGAnim.PlayingMode = Animation.PlayMode.PlayOnce;
            platBGAnim.InterpolationType = Animation.Interpolation.EaseOut;
            platBGAnim.Play();
            // Create our menu entries.
            MenuEntryIcon backMenuEntry = new MenuEntryIcon(Content.Load<Texture2D>("textures/frontend/menuIcon_Back"),
                                                            Content.Load<Texture2D>("textures/frontend/menuIconHalo"));
            backMenuEntry.Selected += BackMenuEntrySelected;
            MenuEntries.Add(backMenuEntry);
            // The exception entry is added here only if storage was already on when the screen
            // loaded; otherwise the combo in HandleInput adds it later.
            DisplayExceptionInfosScreenMenuEntry();
        }
        void DisplayExceptionInfosScreenMenuEntry()
        {
            if (ExceptionHandler.StoreExceptionInfos)
            {
                MenuEntryIcon exceptionInfosScreenMenuEntry = new MenuEntryIcon(
                    Content.Load<Texture2D>("textures/frontend/menuIconExceptionScreen"),
                    Content.Load<Texture2D>("textures/frontend/menuIconHalo"));
                exceptionInfosScreenMenuEntry.Selected += ExceptionInfosScreenMenuEntrySelected;
                MenuEntries.Add(exceptionInfosScreenMenuEntry);
            }
        }

        void BackMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ExitScreen();

        }

        void ExceptionInfosScreenMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new ExceptionInfosScreen(0.5f), e.PlayerIndex);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            // Both animations advance by this frame's elapsed milliseconds, so the slide-in runs
            // in game time.
            platBGAnim.update(gameTime.ElapsedGameTime.Milliseconds);
            heroPositionAnim.update(gameTime.ElapsedGameTime.Milliseconds);
        }

        public override void HandleInput(InputState input)
        {
            base.HandleInput(input);
            // A completed combo flips the debug overlay every time, but the storage check below
            // only adds the exception entry when storage was off, so repeating the combo does not
            // add it again.
            if (m_inputCombo.HandleInput(input,(int)ControllingPlayer))
            {
                ScreenManager.ms_drawNetworkDebugInfos = !ScreenManager.ms_drawNetworkDebugInfos;
                if (!ExceptionHandler.StoreExceptionInfos)
                {
                    ExceptionHandler.StoreExceptionInfos = true;
                    DisplayExceptionInfosScreenMenuEntry();
                }
            }
        }
        public override void Draw(GameTime gameTime)
        {
            SmartSpriteBatch l_spriteBatch = ScreenManager.SpriteBatch;
            // TransitionAlpha tints every sprite from gray to white, so the whole screen fades in
            // and out with the screen transition.
            byte c = TransitionAlpha;
            Color tintColor = new Color(c, c, c);
            l_spriteBatch.Begin();
            l_spriteBatch.Draw(eldanexBackground, new Rectangle(0, 0, eldanexBackground.Width, eldanexBackground.Height), tintColor);
            // Only x is animated; the platform background sits at y = 505 and the hero at y = 305,
            // both at scale 1.
            l_spriteBatch.ScaledDraw(platBGTex, new Vector2(platBGAnim.GetCurrentValue(), 505), null, tintColor, 0.0f, new Vector2(0, 0), new Vector2(1, 1), SpriteEffects.None, 0.0f);
            l_spriteBatch.ScaledDraw(heroTex, new Vector2(heroPositionAnim.GetCurrentValue(), 305), null, tintColor, 0.0f, new Vector2(0, 0), new Vector2(1, 1), SpriteEffects.None, 0.0f);
            l_spriteBatch.End();
            // base.Draw runs after the batch ends, so the menu entries are drawn over the
            // background and the sprites.
            base.Draw(gameTime);
        }
    }
}
