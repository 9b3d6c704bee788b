/*
 * Runs one playable level: the constructor stores the level parameters, and LoadContent must run
 * before Update, HandleInput or Draw because it creates the bomber, the level textures, the Level
 * object and the display window those methods use. Loading builds the landscape from sprite parts,
 * derives a grey "rock" layer from it, paints cockpit and ground areas into both, and flattens
 * background, landscape and rock into one level texture. Each active frame Update advances the
 * level and the bomber, resolves collisions and hands off to the end-mission screen when the
 * bomber's status leaves Running. HandleInput turns pad and keyboard state into pause, zoom,
 * camera centering and level actions, and Draw renders the level, the bomber and the nearest layer
 * in one sprite batch.
 */
using Base;
using BomberDataTypes;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using BaseDataTypes;
using PlatformBase;
using PlatformBaseDataTypes;
using System;
using System.Collections.Generic;

namespace Bomber
{
    /// <summary>
    /// This screen implements the actual game logic.
    /// </summary>
    public class GameplayScreen : GameScreen
    {
        #region Fields
        /// <summary>
        /// Frames counted by ComputeStaticFps since StaticRefTime; static, so every GameplayScreen
        /// instance shares the count.
        /// </summary>
        private static int StaticCounter = 0;
        /// <summary>
        /// Frame count of the last window longer than one second, written by ComputeStaticFps.
        /// </summary>
        private static int StaticFps = 0;

        ContentManager Content;

        SpriteFont gameFont;

        /// <summary>
        /// The previous pad and keyboard states let HandleInput act on a press only in the frame a
        /// button goes from released to pressed; both are overwritten at the end of every
        /// HandleInput call.
        /// </summary>
        GamePadState previousGamePadState = new GamePadState();
        KeyboardState previousKeyboardState = new KeyboardState();

        Bomber m_bomber;
        Level m_level;
        /// <summary>
        /// Set in Update from the millisecond part of the elapsed frame time, in seconds: 16 ms
        /// gives 0.016.
        /// </summary>
        float gameTimeDelta;
        /// <summary>
        /// Maps the virtual-resolution scene onto the viewport and holds the zoom index and
        /// centering used by HandleInput and Draw.
        /// </summary>
        DisplayWindow gameScreenDisplay;

        static double StaticRefTime;
        RenderTarget2D m_renderTarget;

        /// <summary>
        /// Filled by the bomber's LoadContent, which receives it by ref.
        /// </summary>
        List<Object> m_contentList = new List<Object>();
        /// <summary>
        /// Textures created by this screen rather than loaded through the ContentManager;
        /// UnloadContent disposes exactly these, and content-loaded textures stay with the
        /// ContentManager.
        /// </summary>
        List<Texture2D> m_createdTextures = new List<Texture2D>();

        /// <summary>
        /// Becomes true the first time the trial-exit check returns true, after which Update stops
        /// calling that check.
        /// </summary>
        bool m_exitTrialAlreadyAsked = false;

        GameplayParams m_params;

        /// <summary>
        /// Controls picture and its centered position, handed to WrongButtonPressedScreen when a
        /// non-game button is pressed.
        /// </summary>
        Texture2D m_xBoxControlsTex;
        Vector2 m_xBoxControlsPos;

        /// <summary>
        /// Static, so each new GameplayScreen overwrites the player index seen by any other code
        /// that reads it.
        /// </summary>
        public static PlayerIndex ms_playerIndex = PlayerIndex.One;
        #endregion

        #region Initialization
        /// <summary>
        /// Constructor.
        /// </summary>
        public GameplayScreen(PlayerIndex a_playerIndex, GameplayParams a_params)
        {
            m_params = a_params;

            ms_playerIndex = a_playerIndex;
            // Durations that the base screen uses for its fade-in and fade-out.
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
            Time.Reset();
        }

        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            // Must be assigned before anything else here, because BuildBackgroundTex loads through
            // this field instead of its own content parameter.
            Content = ScreenManager.Content;
            gameFont = Content.Load<SpriteFont>( "ledFONT");

            // One-element array holding the scale from virtual height to viewport height; a
            // 1080-pixel-tall viewport over a 720-pixel virtual height gives 1.5.
            float[] ratio = { (float)ScreenManager.GraphicsDevice.Viewport.Height / Constants.ms_virtualResolutionHeight };

            gameScreenDisplay = new DisplayWindow(
                ScreenManager.GraphicsDevice.Viewport,
                //the ratio of the viewport height (by default it is 720 = game height) on the game height (720)
                ratio,
                0,
                new Point(ScreenManager.GraphicsDevice.Viewport.Width, ScreenManager.GraphicsDevice.Viewport.Height),
                new Point(0, 0),
                Constants.ms_virtualResolutionWidth,
                Constants.ms_virtualResolutionHeight,
                .85f, .95f);

            // The bomber is built first because the Level constructor takes it.
            BomberParams l_bomberParams = m_params.MyBomberParams;
            m_bomber = new Bomber(Content, l_bomberParams);
            m_bomber.LoadContent(Content, ref m_contentList);
            
            m_bomber.Offseted = false;

            IPositionUpdaterParams l_bomberPositionUpdaterParams = l_bomberParams.MyPositionUpdaterParams;
            // The updater is picked by the runtime type of the params; for a type not handled
            // there the bomber receives null.
            IPositionUpdater l_bomberPositionUpdater = ComputeBomberPositionUpdaterFromParams(
                l_bomberPositionUpdaterParams, 
                m_bomber);
            m_bomber.PositionUpdater = l_bomberPositionUpdater;
            ITextureUpdaterParams l_bomberTextureUpdaterParams = l_bomberParams.MyTextureUpdaterParams;
            ITextureUpdater l_bomberTextureUpdater = ComputeBomberTextureUpdaterFromParams(
                Content,
                m_bomber,
                l_bomberTextureUpdaterParams);
            m_bomber.TextureUpdater = l_bomberTextureUpdater;

            LandscapeParams l_landscapeParams = m_params.MyLandscapeParams;

            LevelParams l_levelParams = m_params.MyLevelParams;

            // Order matters: the rock layer is copied from the landscape before cockpit cleaning,
            // then both are cleaned, and only then is the composite drawn from them.
            RenderTarget2D l_landscapeTex = BuildLandscape(l_landscapeParams.PartParamsList, ScreenManager.GraphicsDevice, Content);
            Texture2D l_backgroundTex = BuildBackgroundTex(l_landscapeParams.Background.TexName, ScreenManager.GraphicsDevice, Content);
            Texture2D l_rockTex = CreateRockTex(ScreenManager.GraphicsDevice, Content, l_landscapeTex);
            // This copies the reference, not the pixels, so cleaning l_landscapeTexOnly rewrites
            // the same render target that is passed below as l_landscapeTex.
            Texture2D l_landscapeTexOnly = l_landscapeTex;
            TreatSubCockpitPixels(Content, ref l_landscapeTexOnly);
            TreatSubCockpitPixels(Content, ref l_rockTex);
            // The background texture is not cleaned; only the landscape and rock layers drawn over
            // it have their cockpit areas cleared.
            Texture2D l_cumulativeLevelTex = CreateLevelTex(ScreenManager.GraphicsDevice, Content, ScreenManager.SpriteBatch, 
                l_backgroundTex,
                l_landscapeTex,
                l_rockTex);

            m_level = new Level(
                ScreenManager.GraphicsDevice,
                Content,
                ScreenManager.SpriteBatch,
                l_cumulativeLevelTex, 
                l_backgroundTex, 
                l_landscapeTex, 
                l_rockTex, 
                m_bomber, 
                l_landscapeParams, 
                l_levelParams, 
                gameFont);

            // Attached after construction because the collision updater takes the finished Level.
            m_level.CollisionUpdater = new OutlineCollisionUpdater(m_level);

            m_xBoxControlsTex = Content.Load<Texture2D>("textures/frontend/controls_xbox");
            // Centers the controls picture on the virtual screen with integer division; a
            // 1280-wide screen and a 400-wide picture give X = 640 - 200 = 440.
            m_xBoxControlsPos = new Vector2(Constants.ms_virtualResolutionWidth / 2 - m_xBoxControlsTex.Width / 2, Constants.ms_virtualResolutionHeight / 2 - m_xBoxControlsTex.Height / 2);


            // once the load has finished, we use ResetElapsedTime to tell the game's
            // timing mechanism that we have just finished a very long frame, and that
            // it should not try to catch up.
            ScreenManager.Game.ResetElapsedTime();

            // PreserveContents keeps the target's pixels when another render target is set, so its
            // contents survive later target switches.
            m_renderTarget = new RenderTarget2D(ScreenManager.GraphicsDevice, Constants.ms_virtualResolutionWidth, Constants.ms_virtualResolutionHeight,
                false, SurfaceFormat.Color, DepthFormat.None, 0, RenderTargetUsage.PreserveContents);
            // Registers the textures this method created for disposal; the background came from
            // the ContentManager and is not listed.
            m_createdTextures.AddRange(new Texture2D[] { l_landscapeTex, l_rockTex, l_cumulativeLevelTex, m_renderTarget });
        }

        /// <summary>
        /// Reads the texture's pixels, paints the four cockpit rectangles transparent, paints the
        /// band below Level.ms_invisibleGroundHeight black, and writes the array back into the same
        /// texture object, so the caller sees the change even without the ref. The offsets trim
        /// each cockpit rectangle: the top one loses 17 pixels from its height, the right one
        /// starts 31 pixels in and is 31 narrower so its right edge stays put, the left one loses
        /// 31 pixels from its right side, and the bottom one is not trimmed. Because the black band
        /// is painted last, any overlap with a cockpit rectangle ends up black.
        /// </summary>
        public void TreatSubCockpitPixels(ContentManager a_content, ref Texture2D a_texToClean)
        {
            Texture2D l_texCockpitTop = a_content.Load<Texture2D>("textures/backgrounds/cockpit_top");
            Texture2D l_texCockpitRight = a_content.Load<Texture2D>("textures/backgrounds/cockpit_right");
            Texture2D l_texCockpitBottom = a_content.Load<Texture2D>("textures/backgrounds/cockpit_bottom");
            Texture2D l_texCockpitLeft = a_content.Load<Texture2D>("textures/backgrounds/cockpit_left");

            int l_cockpitTopYOffset = 17;
            int l_cockpitRightXOffset = 31;
            int l_cockpitBottomYOffset = 0;
            int l_cockpitLeftXOffset = 31;
            // GetData and SetData need an array of exactly Width * Height elements.
            Color[] l_texColorArray = new Color[a_texToClean.Width * a_texToClean.Height];
            a_texToClean.GetData(l_texColorArray);
            Rectangle l_cockpitTopRect = new Rectangle(
                (int)Level.ms_nearestBackgroundTopPosition.X,
                (int)Level.ms_nearestBackgroundTopPosition.Y,
                l_texCockpitTop.Width,
                l_texCockpitTop.Height - l_cockpitTopYOffset);
            Rectangle l_cockpitRightRect = new Rectangle(
                (int)Level.ms_nearestBackgroundRightPosition.X + l_cockpitRightXOffset,
                (int)Level.ms_nearestBackgroundRightPosition.Y,
                l_texCockpitRight.Width - l_cockpitRightXOffset,
                l_texCockpitRight.Height);
            Rectangle l_cockpitBottomRect = new Rectangle(
                (int)Level.ms_nearestBackgroundBottomPosition.X,
                (int)Level.ms_nearestBackgroundBottomPosition.Y + l_cockpitBottomYOffset,
                l_texCockpitBottom.Width,
                l_texCockpitBottom.Height - l_cockpitBottomYOffset);
            Rectangle l_cockpitLeftRect = new Rectangle(
                (int)Level.ms_nearestBackgroundLeftPosition.X,
                (int)Level.ms_nearestBackgroundLeftPosition.Y,
                l_texCockpitLeft.Width - l_cockpitLeftXOffset,
                l_texCockpitLeft.Height);
            Colorize(
                ref l_texColorArray,
                l_cockpitTopRect,
                a_texToClean.Width,
                Color.Transparent
                );
            Colorize(
                ref l_texColorArray,
                l_cockpitRightRect,
                a_texToClean.Width,
                Color.Transparent
                );
            Colorize(
                ref l_texColorArray,
                l_cockpitBottomRect,
                a_texToClean.Width,
                Color.Transparent
                );
            Colorize(
                ref l_texColorArray,
                l_cockpitLeftRect,
                a_texToClean.Width,
                Color.Transparent
                );
            // Everything from Level.ms_invisibleGroundHeight down to the bottom edge is painted
            // opaque black, not transparent, so that strip shows as black wherever this texture is
            // drawn.
            Rectangle l_invisibleGroundRect = new Rectangle
                (
                0,
                Level.ms_invisibleGroundHeight,
                a_texToClean.Width,
                a_texToClean.Height - Level.ms_invisibleGroundHeight
                );
            Colorize(
                ref l_texColorArray,
                l_invisibleGroundRect,
                a_texToClean.Width,
                Color.Black
                );
            a_texToClean.SetData(l_texColorArray);
        }

        /// <summary>
        /// Writes a_color into every pixel of a_rect in a row-major array, with index = y * a_width
        /// + x; for a width of 100, pixel (5, 2) is index 205. Only indices at or past the array
        /// end are skipped, so a rectangle reaching below the texture is cut at the last row. A
        /// rectangle with zero or negative width or height writes nothing.
        /// </summary>
        public void Colorize(ref Color[] a_texColorArray, Rectangle a_rect, int a_width, Color a_color)
        {
            int l_maxX = a_rect.X + a_rect.Width;
            int l_maxY = a_rect.Y + a_rect.Height;
            int l_arrayMax = a_texColorArray.Length;
            for (int i = a_rect.X; i < l_maxX; i++)
            {
                for (int j = a_rect.Y; j < l_maxY; j++)
                {
                    int l_index = j * a_width + i;
                    if (l_index < l_arrayMax)
                    {
                        a_texColorArray[l_index] = a_color;
                    }
                }
            }
        }

        /// <summary>
        /// The two parameters are not used; the texture comes from the screen's Content field, so
        /// it belongs to the ContentManager and is not disposed by UnloadContent.
        /// </summary>
        public Texture2D BuildBackgroundTex(string a_backgroundTexName, GraphicsDevice a_graphicsDevice, ContentManager a_content)
        {
            return Content.Load<Texture2D>(a_backgroundTexName);
        }

        /// <summary>
        /// Draws each part texture at its own position onto a virtual-resolution target cleared to
        /// transparent, so pixels no part covers stay transparent; an empty list yields a fully
        /// transparent texture. Drawing uses ScreenManager.SpriteBatch, and the render target is
        /// reset to the back buffer before returning.
        /// </summary>
        public RenderTarget2D BuildLandscape(MovableParams[] a_partParamsList, GraphicsDevice a_graphicsDevice, ContentManager a_content)
        {
            RenderTarget2D l_landscapeTex = new RenderTarget2D(
                a_graphicsDevice,
                Constants.ms_virtualResolutionWidth,
                Constants.ms_virtualResolutionHeight,
                false,
                SurfaceFormat.Color,
                DepthFormat.None,
                0,
                RenderTargetUsage.PreserveContents);
            a_graphicsDevice.SetRenderTarget(l_landscapeTex);
            a_graphicsDevice.Clear(ClearOptions.Target, Color.Transparent, 0, 0);
            ScreenManager.SpriteBatch.Begin();
            foreach (MovableParams l_params in a_partParamsList)
            {
                Texture2D l_landscapeTexFromFile = a_content.Load<Texture2D>(l_params.TexName);
                ScreenManager.SpriteBatch.Draw(l_landscapeTexFromFile, l_params.MyPosition, Color.White);
            }
            ScreenManager.SpriteBatch.End();
            a_graphicsDevice.SetRenderTarget(null);
            
            return l_landscapeTex;
        }

        /// <summary>
        /// Keeps only landscape pixels that are fully opaque and grey (equal R, G and B) and makes
        /// every other pixel transparent. For example (128,128,128,255) is kept, while
        /// (128,120,128,255) or (128,128,128,254) becomes transparent. The result has the
        /// landscape's size.
        /// </summary>
        private Texture2D CreateRockTex(GraphicsDevice a_graphicsDevice, ContentManager a_content, Texture2D a_landscapeTex)
        {
            int l_width = a_landscapeTex.Width;
            int l_height = a_landscapeTex.Height;
            int l_arrayLength = l_width * l_height;
            Texture2D l_rockTex = new Texture2D(a_graphicsDevice, l_width, l_height); 
            Color[] l_landscapeTexArray = new Color[l_arrayLength];
            a_landscapeTex.GetData(l_landscapeTexArray);
            Color[] l_whiteTransparentColorArray = new Color[l_arrayLength];
            for (int i = 0; i < l_arrayLength; i++)
            {
                Color l_color = l_landscapeTexArray[i];
                if (l_color.A == 0xff
                    && l_color.R == l_color.G && l_color.R == l_color.B)
                {
                    l_whiteTransparentColorArray[i] = l_color;
                }
                else 
                {
                    l_whiteTransparentColorArray[i] = Color.Transparent;
                }
            }
            l_rockTex.SetData(l_whiteTransparentColorArray);
            return l_rockTex;
        }

        

        /// <summary>
        /// Flattens the layers into one virtual-resolution texture cleared to black, drawing
        /// background, landscape and then rock at the origin, so later layers cover earlier ones
        /// wherever they are opaque.
        /// </summary>
        private Texture2D CreateLevelTex(GraphicsDevice a_graphicsDevice, ContentManager a_content, SpriteBatch a_spriteBatch, Texture2D backgroundTex, Texture2D landscapeTex, Texture2D rockTex)
        {
            RenderTarget2D l_levelTex = new RenderTarget2D(
                a_graphicsDevice,
                Constants.ms_virtualResolutionWidth,
                Constants.ms_virtualResolutionHeight,
                false,
                SurfaceFormat.Color,
                DepthFormat.None,
                0,
                RenderTargetUsage.PreserveContents);
            a_graphicsDevice.SetRenderTarget(l_levelTex);
            a_graphicsDevice.Clear(ClearOptions.Target, Color.Black, 0, 0);
            a_spriteBatch.Begin();
            a_spriteBatch.Draw(backgroundTex, new Vector2(0, 0), Color.White);
            a_spriteBatch.Draw(landscapeTex, new Vector2(0, 0), Color.White);
            a_spriteBatch.Draw(rockTex, new Vector2(0, 0), Color.White);
            a_spriteBatch.End();
            a_graphicsDevice.SetRenderTarget(null);

            return l_levelTex;
        }

        /// <summary>
        /// Loads twelve landscape textures, but only the seven gab textures and base_288 go into
        /// the list, in that order. The second argument to LandscapeGenerator is the current
        /// millisecond, 0 to 999, so it usually differs between calls.
        /// </summary>
        public LandscapeGenerator GenerateLandscapeFromParams(ContentManager content, LandscapeParams a_params)
        {
            Texture2D l_gab150x50 = Content.Load<Texture2D>("textures/sprites/landscape/gab_150x50");
            Texture2D l_gab200x50 = Content.Load<Texture2D>("textures/sprites/landscape/gab_200x50");
            Texture2D l_gab250x50 = Content.Load<Texture2D>("textures/sprites/landscape/gab_250x50");
            Texture2D l_gab300x50 = Content.Load<Texture2D>("textures/sprites/landscape/gab_300x50");
            Texture2D l_gab350x50 = Content.Load<Texture2D>("textures/sprites/landscape/gab_350x50");
            Texture2D l_gab400x50 = Content.Load<Texture2D>("textures/sprites/landscape/gab_400x50");
            Texture2D l_gab450x50 = Content.Load<Texture2D>("textures/sprites/landscape/gab_450x50");
            Texture2D l_mountain288 = Content.Load<Texture2D>("textures/sprites/landscape/base_288");
            Texture2D l_mountain288_02 = Content.Load<Texture2D>("textures/sprites/landscape/base_288_02");
            Texture2D l_mountain144 = Content.Load<Texture2D>("textures/sprites/landscape/mountain_144");
            Texture2D l_mountain288_01 = Content.Load<Texture2D>("textures/sprites/landscape/mountain_288");
            Texture2D l_mountain360 = Content.Load<Texture2D>("textures/sprites/landscape/mountain_360");
            List<Texture2D> l_texList = new List<Texture2D>();
            l_texList.Add(l_gab150x50);
            l_texList.Add(l_gab200x50);
            l_texList.Add(l_gab250x50);
            l_texList.Add(l_gab300x50);
            l_texList.Add(l_gab350x50);
            l_texList.Add(l_gab400x50);
            l_texList.Add(l_gab450x50);
            l_texList.Add(l_mountain288);

            int l_index = DateTime.Now.Millisecond;
            return new LandscapeGenerator(l_texList, l_index, ScreenManager.GraphicsDevice);
        }

        /// <summary>
        /// The type test also accepts subclasses of BomberTextureUpdaterParams; any other params
        /// object, or null, gives null.
        /// </summary>
        public ITextureUpdater ComputeBomberTextureUpdaterFromParams(ContentManager content, Bomber a_bomber, ITextureUpdaterParams a_params)
        {
            if (a_params is BomberTextureUpdaterParams)
            {
                BomberTextureUpdaterParams l_params = a_params as BomberTextureUpdaterParams;
                return new BomberTextureUpdater(content, a_bomber, l_params);
            }
            return null;
        }

        /// <summary>
        /// The types are tested in this order and the first match wins, so a params class derived
        /// from more than one of them gets the earliest branch. Null or any other type returns
        /// null.
        /// </summary>
        public IPositionUpdater ComputeBomberPositionUpdaterFromParams(IPositionUpdaterParams a_params, Bomber a_bomber)
        {
            if (a_params is LinearPositionUpdaterVPhysicsParams)
            {
                LinearPositionUpdaterVPhysicsParams l_params = a_params as LinearPositionUpdaterVPhysicsParams;
                return new LinearPositionUpdaterVPhysicsBomber(l_params, a_bomber);
            }
            else if (a_params is LinearPositionUpdaterDecreaseBomberParams)
            {
                LinearPositionUpdaterDecreaseBomberParams l_params = a_params as LinearPositionUpdaterDecreaseBomberParams;
                return new LinearPositionUpdaterDecreaseBomber(l_params, a_bomber);
            }
            else if (a_params is SinusoidalPositionUpdaterBomberParams)
            {
                SinusoidalPositionUpdaterBomberParams l_params = a_params as SinusoidalPositionUpdaterBomberParams;
                return new SinusoidalPositionUpdaterBomber(l_params, a_bomber);
            }
            return null;
        }

        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void UnloadContent()
        {
            // Disposes only the textures this screen created; ContentManager-loaded assets are not
            // disposed here.
            foreach (Texture2D l_texture in m_createdTextures)
                l_texture.Dispose();
        }


        #endregion

        #region Update and Draw
        /// <summary>
        /// Updates the state of the game
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // The base call advances the transition state that Draw's fade reads.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Runs each frame until it first returns true; the flag then skips it for the rest of
            // this screen's life.
            if (!m_exitTrialAlreadyAsked && Sequencer.CheckTreatTrialModeExit(ScreenManager))
            {
                m_exitTrialAlreadyAsked = true;
            }

            // The level and bomber advance only while this screen is active, so a pause menu on
            // top of it freezes play.
            if (IsActive)
            {
                // Uses only the Milliseconds component of the elapsed time, so a frame of 1.2
                // seconds gives 0.2.
                gameTimeDelta = gameTime.ElapsedGameTime.Milliseconds * .001f;
                m_level.Update(gameTime);
                // The flag is cleared each frame before the level, bomber and collision steps run,
                // in this order: level update, bomber update, collision handling.
                m_bomber.IsColliding = false;
                m_bomber.Update(gameTime);
                m_level.HandleCollision();

                // Any status other than Running or Over is treated as a successful mission.
                if (m_bomber.GameStatus != EGameStatus.Running)
                {
                    if (m_bomber.GameStatus == EGameStatus.Over)
                    {
                        EndLevel(EMissionStatus.Fail);
                    }
                    else
                    {
                        EndLevel(EMissionStatus.Success);
                    }
                }
            }
        }

        private void EndLevel(EMissionStatus a_missionStatus)
        {
            // ControllingPlayer.Value throws if the screen was added without a controlling player.
            Sequencer.EnterEndMissionScreen(m_bomber, ScreenManager, a_missionStatus, ControllingPlayer.Value);
        }

        /// <summary>
        /// Lets the game respond to player input. Unlike the Update method,
        /// this will only be called when the gameplay screen is active.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer.Value;

            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            // Counts as a disconnect only if a pad was connected before, so keyboard-only play
            // never pauses from this check.
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            // The game pauses either if the user presses the pause button, or if
            // they unplug the active gamepad. This requires us to keep track of
            // whether a gamepad was ever plugged in, because we don't want to pause
            // on PC if they are playing with a keyboard and have no gamepad at all!
            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
            {
                Base.BaseAudio.Instance.PlaySoundEffect(BaseAudio.eSoundID.SFX_SilderMenu);
                // The pause menu is a grid layout placed at the pause-menu position and added on
                // top, which makes this screen inactive.
                IMenuEntriesLayouter l_menuLayouter = new GridMenuLayouter(
                    1, 100, 100, 
                    BomberLayoutPosition.PauseMenuPos);
                ScreenManager.AddScreen(new PauseMenuScreen(l_menuLayouter), ControllingPlayer);
            }
            else if (WrongButtonIsPressed(gamePadState))
            {
                // Any button the game does not use opens a screen showing the controls picture;
                // this runs only when the pause check did not fire.
                ScreenManager.AddScreen(new WrongButtonPressedScreen(Content, m_xBoxControlsTex, m_xBoxControlsPos), ControllingPlayer);
            }
            else
            {
                // X or Z zooms in and Y or S zooms out, each only on the frame of the press; if
                // both are pressed, zoom in wins.
                if ((gamePadState.Buttons.X == ButtonState.Pressed && 
                    previousGamePadState.Buttons.X == ButtonState.Released)
                    || (keyboardState.IsKeyDown(Keys.Z) && previousKeyboardState.IsKeyUp(Keys.Z)))
                {
                    gameScreenDisplay.ZoomIn();
                }
                else if ((gamePadState.Buttons.Y == ButtonState.Pressed &&
                    previousGamePadState.Buttons.Y == ButtonState.Released)
                    || (keyboardState.IsKeyDown(Keys.S) && previousKeyboardState.IsKeyUp(Keys.S)))
                {
                    gameScreenDisplay.ZoomOut();
                }

                // Every frame, a zoom of 1 or more keeps the bomber in view, and a smaller zoom
                // centers the whole virtual screen.
                if (gameScreenDisplay.ZoomValues[gameScreenDisplay.ZoomIndex] >= 1)
                    gameScreenDisplay.AutoCenter(new Vector2(m_bomber.WorldPosition.X, m_bomber.WorldPosition.Y));
                else gameScreenDisplay.AutoCenter(new Vector2(Constants.ms_virtualResolutionWidth / 2, Constants.ms_virtualResolutionHeight / 2));

                // The neutralized state ends only when the left trigger is released; Space does
                // not end it. While it lasts, neither the trigger nor Space gives gas.
                if (m_bomber.GasButtonNeutralized && !gamePadState.IsButtonDown(Buttons.LeftTrigger))
                {
                    m_bomber.GasButtonNeutralized = false;
                }
                if (!m_bomber.GasButtonNeutralized)
                {
                    if (gamePadState.IsButtonDown(Buttons.LeftTrigger) || keyboardState.IsKeyDown(Keys.Space))
                    {
                        // Space gives magnitude 1 even if the trigger is half pressed; with the
                        // trigger alone at 0.4 the magnitude is 0.4.
                        CollisionStruct l_collisionStruct = new CollisionStruct();
                        // Space gives full gas; the trigger alone gives its own value.
                        float magnitude = 1;
                        if (!keyboardState.IsKeyDown(Keys.Space))
                            magnitude = gamePadState.Triggers.Left;
                        m_level.HandleAPressed(m_bomber, l_collisionStruct, magnitude);
                    }
                }
                
                // Unlike zoom, this fires on every frame the right trigger or Enter is held, not
                // only on the press.
                if (gamePadState.IsButtonDown(Buttons.RightTrigger) || keyboardState.IsKeyDown(Keys.Enter))
                {
                    CollisionStruct l_vibrationStruct = new CollisionStruct();
                    m_level.HandleBPressed(m_bomber, l_vibrationStruct);
                }
            }

            // Saved on every path, including pause and wrong-button frames, so the next call
            // detects presses against this frame.
            previousGamePadState = gamePadState;
            previousKeyboardState = keyboardState;

        }

        /// <summary>
        /// Returns true on the first match among A, B, the shoulders, either thumbstick away from
        /// exactly zero, or any D-pad direction; X, Y, the triggers, Start and Back are not
        /// checked.
        /// </summary>
        public static bool WrongButtonIsPressed(GamePadState a_gamePadState)
        {
            if (a_gamePadState.Buttons.A == ButtonState.Pressed) return true;
            if (a_gamePadState.Buttons.B == ButtonState.Pressed) return true;
            if (a_gamePadState.IsButtonDown(Buttons.LeftShoulder)) return true;
            if (a_gamePadState.IsButtonDown(Buttons.RightShoulder)) return true;
            if (a_gamePadState.ThumbSticks.Left != Vector2.Zero) return true;
            if (a_gamePadState.ThumbSticks.Right != Vector2.Zero) return true;
            if (a_gamePadState.DPad.Down == ButtonState.Pressed) return true;
            if (a_gamePadState.DPad.Left == ButtonState.Pressed) return true;
            if (a_gamePadState.DPad.Right == ButtonState.Pressed) return true;
            if (a_gamePadState.DPad.Up == ButtonState.Pressed) return true;

            return false;
        }

        /// <summary>
        /// Counts calls in windows longer than one second. The first call records the reference
        /// time and counts 1; once more than 1000 ms have passed, the count goes to StaticFps and
        /// the counter returns to 0, so the next call starts a new window. Sixty calls, 17 ms
        /// apart, after the first give 61 at about 1020 ms.
        /// </summary>
        private void ComputeStaticFps(GameTime gameTime)
        {
            double l_elapsedMs;
            if (StaticCounter == 0)
            {
                StaticRefTime = gameTime.TotalGameTime.TotalMilliseconds;
                StaticCounter++;
            }
            else
            {
                StaticCounter++;
                l_elapsedMs = gameTime.TotalGameTime.TotalMilliseconds - StaticRefTime;
                if (l_elapsedMs > 1000)
                {
                    StaticFps = StaticCounter;
                    StaticCounter = 0;
                }
            }
        }

        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            
            // The back buffer is cleared to black first, so areas the level does not cover show
            // black.
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Black, 0, 0);

            SmartSpriteBatch l_smartSpriteBatch = ScreenManager.SpriteBatch;
            // Deferred mode draws in call order, so the layering below follows the order of the
            // calls.
            l_smartSpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);

            m_level.Draw(l_smartSpriteBatch, gameScreenDisplay);

            // The bomber is drawn over the level, and the nearest layer is drawn over the bomber.
            m_bomber.Draw(l_smartSpriteBatch, gameScreenDisplay);
            m_level.DrawNearest(l_smartSpriteBatch, gameScreenDisplay);
            l_smartSpriteBatch.End();

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }
        #endregion
    }
}
