using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    /// <summary>
    /// Keeps the stack of screens: updates them all, gives the input to the topmost active one,
    /// and draws every screen that is not hidden, bottom first.
    /// </summary>
    public class ScreenManager : DrawableGameComponent
    {
        /// <summary>
        /// When on, the score storage's network status is drawn over the screens.
        /// </summary>
        public static bool ms_drawNetworkDebugInfos = false;

        protected List<GameScreen> screens = new List<GameScreen>();
        protected ContentManager content;

        List<GameScreen> m_screensToUpdate = new List<GameScreen>();
        InputState m_input = new InputState();
        SmartSpriteBatch m_spriteBatch;
        SpriteFont m_font;
        Texture2D m_blankTexture;
        bool m_isInitialized;

        public ScreenManager(Game game)
            : base(game)
        {
        }

        public SmartSpriteBatch SpriteBatch
        {
            get { return m_spriteBatch; }
        }

        /// <summary>
        /// The font "menufont", shared by the screens.
        /// </summary>
        public SpriteFont Font
        {
            get { return m_font; }
        }

        /// <summary>
        /// The game's content manager.
        /// </summary>
        public ContentManager Content
        {
            get { return content; }
        }

        /// <summary>
        /// A white 1x1 texture for plain rectangles.
        /// </summary>
        internal Texture2D BlankTexture
        {
            get { return m_blankTexture; }
        }

        public override void Initialize()
        {
            base.Initialize();
            m_isInitialized = true;
        }

        protected override void LoadContent()
        {
            content = Game.Content;
            m_spriteBatch = new SmartSpriteBatch(GraphicsDevice);
            m_font = content.Load<SpriteFont>("menufont");
            m_blankTexture = new Texture2D(GraphicsDevice, 1, 1);
            m_blankTexture.SetData(new Color[] { Color.White });

            SplashScreenSleep();
            ForceResourcesToLoad();

            foreach (GameScreen screen in screens)
            {
                screen.LoadContent();
            }
        }

        protected override void UnloadContent()
        {
            foreach (GameScreen screen in screens)
            {
                screen.UnloadContent();
            }
        }

        /// <summary>
        /// Hook for a game that shows a splash screen while it loads.
        /// </summary>
        public virtual void SplashScreenSleep()
        {
        }

        /// <summary>
        /// Hook for a game that loads its assets up front.
        /// </summary>
        public virtual void ForceResourcesToLoad()
        {
        }

        /// <summary>
        /// Whether the score storage may open a network session now.
        /// </summary>
        public virtual bool NetworkSessionCreationIsAllowed()
        {
            return true;
        }

        public override void Update(GameTime gameTime)
        {
            m_input.Update();

            // A copy, because screens add and remove screens while they update.
            m_screensToUpdate.Clear();
            m_screensToUpdate.AddRange(screens);

            bool otherScreenHasFocus = false;
            bool coveredByOtherScreen = false;

            while (m_screensToUpdate.Count > 0)
            {
                GameScreen screen = m_screensToUpdate[m_screensToUpdate.Count - 1];
                m_screensToUpdate.RemoveAt(m_screensToUpdate.Count - 1);

                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

                if (screen.ScreenState == ScreenState.TransitionOn || screen.ScreenState == ScreenState.Active)
                {
                    // The first screen coming on or shown takes the input.
                    if (!otherScreenHasFocus)
                    {
                        screen.HandleInput(m_input);
                        otherScreenHasFocus = true;
                    }

                    // Only a screen that is not a popup covers the ones below.
                    if (!screen.IsPopup)
                    {
                        coveredByOtherScreen = true;
                    }
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            foreach (GameScreen screen in screens)
            {
                if (screen.ScreenState == ScreenState.Hidden)
                    continue;

                screen.Draw(gameTime);
            }

            if (ms_drawNetworkDebugInfos)
            {
                m_spriteBatch.Begin();
                m_spriteBatch.ScaledDrawString(m_font, Highscores2.Storage.Instance.NetworkStatusText, new Vector2(64, 32), Color.Yellow);
                m_spriteBatch.End();
            }
        }

        /// <summary>
        /// Puts a screen on top of the stack, read by the given player (null: any player).
        /// </summary>
        public void AddScreen(GameScreen screen, PlayerIndex? controllingPlayer)
        {
            screen.ControllingPlayer = controllingPlayer;
            screen.ScreenManager = this;
            screen.IsExiting = false;

            if (m_isInitialized)
            {
                screen.LoadContent();
            }

            screens.Add(screen);
        }

        /// <summary>
        /// Takes a screen off the stack at once; ExitScreen is the way to let it go off first.
        /// </summary>
        public void RemoveScreen(GameScreen screen)
        {
            if (m_isInitialized)
            {
                screen.UnloadContent();
            }

            screens.Remove(screen);
            m_screensToUpdate.Remove(screen);
        }

        /// <summary>
        /// A copy of the stack, bottom first.
        /// </summary>
        public GameScreen[] GetScreens()
        {
            return screens.ToArray();
        }

        /// <summary>
        /// Darkens everything drawn so far; 255 is fully black.
        /// </summary>
        public void FadeBackBufferToBlack(int alpha)
        {
            Viewport viewport = GraphicsDevice.Viewport;

            m_spriteBatch.Begin();
            m_spriteBatch.Draw(m_blankTexture, new Rectangle(0, 0, viewport.Width, viewport.Height), new Color(0, 0, 0, alpha));
            m_spriteBatch.End();
        }
    }
}
