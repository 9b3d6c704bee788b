using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Base;
using BaseDataTypes;
using BomberDataTypes;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using PlatformBase;
using Xunit;

namespace Bomber.Tests
{
    /// <summary>
    /// The game's jobs, played through the real game with its content and sequences. Each test starts
    /// a new hidden BomberGameStateManagementGame with its own data folder, on the graphics thread
    /// (MonoGame keeps GL work on one thread), and steps its screen manager at a fixed 1/30 s.
    /// Input goes to the screen that has the focus, as the screen manager gives it.
    /// In the Storage collection: the game's statics (progression, sequencer, storage, audio) and
    /// BOMBER_DATA_DIR are process-wide.
    /// </summary>
    [Collection("Storage")]
    public class GameFlowTests : IDisposable
    {
        static readonly GameTime ms_frame = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1.0 / 30));
        readonly string m_data = Path.Combine(Path.GetTempPath(), "bomber-flow-" + Guid.NewGuid());
        BomberGameStateManagementGame m_game;
        static int ms_frames;

        /// <summary>
        /// Every game made stays referenced: disposing or finalizing a game releases SDL and GL
        /// state the games share.
        /// </summary>
        static readonly List<BomberGameStateManagementGame> ms_games = new List<BomberGameStateManagementGame>();

        public GameFlowTests()
        {
            Directory.CreateDirectory(m_data);
            Environment.SetEnvironmentVariable("BOMBER_DATA_DIR", m_data);
        }

        public void Dispose()
        {
            Guide.SetFullGameForTest(false);
            Environment.SetEnvironmentVariable("BOMBER_DATA_DIR", null);
            Directory.Delete(m_data, true);
        }

        #region Driving the game

        static void On(Action a_action)
        {
            GraphicsFixture.Instance.Run(a_action);
        }

        void StartGame()
        {
            On(() =>
            {
                m_game = new BomberGameStateManagementGame();
                ms_games.Add(m_game);
                m_game.RunOneFrame();
            });
        }

        static GameScreen[] Screens
        {
            get { return GameStateManagementGame.screenManager.GetScreens(); }
        }

        /// <summary>
        /// The screen the screen manager gives the input to: the topmost one coming on or shown.
        /// </summary>
        static GameScreen Focused
        {
            get { return Screens.LastOrDefault(s => s.ScreenState == ScreenState.Active || s.ScreenState == ScreenState.TransitionOn); }
        }

        static InputState Held(params Keys[] a_keys)
        {
            InputState input = new InputState();
            for (int i = 0; i < InputState.MaxInputs; i++)
                input.CurrentKeyboardStates[i] = new KeyboardState(a_keys);
            return input;
        }

        /// <summary>
        /// Steps frames; a_input, when given, is read by the focused screen each frame. A level is
        /// drawn every 10th frame only (software GL is slow), as a game running late skips draws.
        /// </summary>
        static void Frames(int a_count, Func<InputState> a_input = null)
        {
            On(() =>
            {
                for (int i = 0; i < a_count; i++)
                {
                    ScreenManager manager = GameStateManagementGame.screenManager;
                    manager.Update(ms_frame);
                    if (a_input != null)
                        Focused.HandleInput(a_input());
                    if (!(Focused is GameplayScreen) || ++ms_frames % 10 == 0)
                        manager.Draw(ms_frame);
                    FrameworkDispatcher.Update();
                }
            });
        }

        static void Press(params Keys[] a_keys)
        {
            foreach (Keys key in a_keys)
            {
                On(() => Focused.HandleInput(Held(key)));
                Frames(1);
            }
        }

        /// <summary>
        /// Steps until the named screen has the focus, fully shown; a_input is played meanwhile.
        /// </summary>
        static GameScreen WaitFor(string a_screen, int a_maxFrames = 200, Func<InputState> a_input = null)
        {
            for (int i = 0; i < a_maxFrames; i++)
            {
                GameScreen focused = Focused;
                if (focused != null && focused.GetType().Name == a_screen && focused.ScreenState == ScreenState.Active)
                    return focused;
                Frames(1, a_input);
            }
            throw new Xunit.Sdk.XunitException("No " + a_screen + "; screens: " + string.Join(", ", Screens.Select(s => s.GetType().Name + ":" + s.ScreenState)));
        }

        static T Field<T>(object a_object, string a_name)
        {
            for (Type type = a_object.GetType(); ; type = type.BaseType)
            {
                FieldInfo field = type.GetField(a_name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (field != null)
                    return (T)field.GetValue(a_object);
            }
        }

        static BunkerBusterData Progress
        {
            get { return GamerProgression.ms_gamerProgression; }
        }

        /// <summary>
        /// A game saved before the start, written as the game writes it.
        /// </summary>
        static void SaveBeforeStart(int a_level, int a_stars, EMarketStatus a_market)
        {
            BunkerBusterData data = new BunkerBusterData { Level = a_level, NbStars = a_stars, MarketStatus = a_market, UnlockedRealLevel = 32 };
            data.Options.Volume = VolumeStates.ON;
            new Serializer().Serialize(data, GamerProgression.mc_dataFolder, GamerProgression.mc_dataFile);
        }

        static BunkerBusterData Saved()
        {
            return (BunkerBusterData)new Serializer().Deserialize(typeof(BunkerBusterData), GamerProgression.mc_dataFolder, GamerProgression.mc_dataFile);
        }

        /// <summary>
        /// From the main menu of a fresh trial game to the level of mission 1.
        /// </summary>
        void StartMission1()
        {
            StartGame();
            WaitFor("MainMenuScreen");
            Press(Keys.Enter);
            WaitFor("LevelSelectionScreen");
            Press(Keys.Enter);
            WaitFor("TutorialMenuScreen");
            Press(Keys.Enter);
            WaitFor("GameplayScreen");
        }

        /// <summary>
        /// A pilot for the level on screen: keeps a physics bomber near its start height with gas,
        /// and drops a bomb when it would fall on something a_aim picks (targets still standing,
        /// or hostages).
        /// </summary>
        static Func<InputState> Pilot(Func<Level, OutlineCollisionActor[]> a_aim)
        {
            return () =>
            {
                GameplayScreen screen = Focused as GameplayScreen;
                if (screen == null)
                    return new InputState();
                Bomber bomber = Field<Bomber>(screen, "m_bomber");
                Level level = Field<Level>(screen, "m_level");
                LinearPositionUpdater path = (LinearPositionUpdater)bomber.PositionUpdater;
                bool gas = path is LinearPositionUpdaterVPhysicsBomber && bomber.WorldPosition.Y > 150;

                // The bomb starts under the bomber's middle with half its speed, is pushed down at
                // 127.5 px/s and falls at 300 px/s² (BombManager, the levels' BombParams).
                float bombX = bomber.WorldPosition.X + bomber.PictureTex.Width / 2;
                float bombBottom = bomber.WorldPosition.Y + bomber.PictureTex.Height / 2 + 16;
                bool drop = a_aim(level).Any(item =>
                {
                    float fall = Math.Max(0, item.LocalPosition.Y - bombBottom);
                    double t = (-127.5 + Math.Sqrt(127.5 * 127.5 + 600 * fall)) / 300;
                    double x = bombX + 0.5 * path.Speed * path.Dir.X * t;
                    return x > item.LocalPosition.X + 6 && x < item.LocalPosition.X + item.PictureTex.Width - 6;
                });
                return Held((gas ? new[] { Keys.Space } : new Keys[0]).Concat(drop ? new[] { Keys.Enter } : new Keys[0]).ToArray());
            };
        }

        static OutlineCollisionActor[] StandingTargets(Level a_level)
        {
            return a_level.NearDynamicObjects.OfType<Target>().Where(t => t.Visible).ToArray();
        }

        #endregion

        [Fact]
        public void TheGameStartsOnTheMainMenuWhoseEntriesOpenTheirScreens()
        {
            StartGame();
            Frames(30);
            Assert.Equal(new[] { "BomberBackgroundScreen", "MainMenuScreen" }, Screens.Select(s => s.GetType().Name));
            Assert.Equal(ScreenState.Active, Focused.ScreenState);
            Assert.True(BaseAudio.MediaPlayerIsPlaying(BaseMusics.Theme1));
            Assert.Equal(ESequenceStatus.Trial, Sequencer.SequenceStatus);

            // Each entry after Play opens its screen, which Escape leaves.
            foreach (string screen in new[] { "ScoresMenuScreen", "AwardsMenuScreen", "HowToPlayMenuScreen", "OptionsMenuScreen", "EldanexMenuScreen" })
            {
                Press(Keys.Right, Keys.Enter);
                WaitFor(screen);
                Press(Keys.Escape);
                WaitFor("MainMenuScreen");
            }
            // The last one opens the store, which answers unpaid.
            Press(Keys.Right, Keys.Enter);
            Assert.Equal("MainMenuScreen", WaitFor("MainMenuScreen").GetType().Name);
            Assert.True(GameStateManagementGame.IsTrialMode());

            // Escape asks before retiring.
            Press(Keys.Escape);
            Assert.IsType<MessageBoxScreen>(Focused);
        }

        [Fact]
        public void TheTrialOpensOnlyMission1AndALockedEntryPlaysTheLockSound()
        {
            StartGame();
            WaitFor("MainMenuScreen");
            Press(Keys.Enter);
            GameScreen select = WaitFor("LevelSelectionScreen");
            Assert.Equal("Select start mission (unlock feature disabled in demo):", Field<string>(select, "m_titleText"));
            Assert.Equal(new[] { "MenuEntryIconWithText" }.Concat(Enumerable.Repeat("MenuEntryIconLevelLocked", 31)),
                Field<List<MenuEntry>>(select, "m_menuEntries").Select(e => e.GetType().Name));

            // The lock sound is the last of the game's 26 sounds: a sound list without it makes
            // playing it throw, and only playing it.
            AudioInst audio = BomberAudio.Instance;
            BomberAudio.Instance = new AudioInst();
            On(() => BomberAudio.Instance.Initialize(m_game.Content, null, Enumerable.Repeat("audio/waves/sounds/cutGas", (int)ESoundEffect.menuLockedLevelSelect).ToArray()));
            Press(Keys.Right);
            Assert.Throws<IndexOutOfRangeException>(() => On(() => Focused.HandleInput(Held(Keys.Enter))));
            BomberAudio.Instance = audio;

            Press(Keys.Enter);
            Frames(30);
            Assert.Same(select, Focused);
            Assert.Equal(0, Progress.Level);
        }

        [Fact]
        public void Mission1IsABriefingThenItsLevel()
        {
            StartGame();
            WaitFor("MainMenuScreen");
            Press(Keys.Enter);
            WaitFor("LevelSelectionScreen");
            Press(Keys.Enter);
            GameScreen briefing = WaitFor("TutorialMenuScreen");
            Assert.Equal("MISSION 1", Field<TutorialParams>(briefing, "m_params").Title);
            Assert.Equal(0, Progress.Level);

            Press(Keys.Enter);
            GameScreen level = WaitFor("GameplayScreen");
            Assert.Equal(new[] { "GameplayScreen" }, Screens.Select(s => s.GetType().Name));
            Assert.Equal(1, Progress.Level);
            Assert.Equal(new Vector2(176, 140), Field<GameplayParams>(level, "m_params").MyBomberParams.MyPosition);

            // X and Y on the gamepad zoom; another button shows the controls.
            foreach (Buttons button in new[] { Buttons.X, Buttons.Y, Buttons.A })
            {
                Assert.Same(level, Focused);
                InputState pad = new InputState();
                pad.CurrentGamePadStates[0] = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, button);
                On(() => Focused.HandleInput(pad));
                Frames(1);
            }
            Assert.Equal("WrongButtonPressedScreen", Focused.GetType().Name);
        }

        [Fact]
        public void BombsOverTheTargetsDestroyThemAndTheLastOneWinsTheMissionWithItsBonuses()
        {
            StartMission1();
            GameplayScreen screen = (GameplayScreen)Focused;
            Bomber bomber = Field<Bomber>(screen, "m_bomber");
            Target[] targets = Field<Level>(screen, "m_level").NearDynamicObjects.OfType<Target>().ToArray();
            Assert.Equal(2, targets.Length);

            for (int i = 0; i < 1500 && targets.All(t => t.Visible); i++)
                Frames(1, Pilot(StandingTargets));
            Assert.Single(targets, t => t.Visible);
            Assert.Equal(EGameStatus.Running, bomber.GameStatus);

            GameScreen end = WaitFor("EndMissionScreen", 1500, Pilot(StandingTargets));
            Assert.Equal(EGameStatus.Success, bomber.GameStatus);
            Assert.Equal(EMissionStatus.Success, Field<EMissionStatus>(end, "m_missionStatus"));
            Assert.Equal((2, 5), (Progress.Level, Progress.NbStars));
            int bombsUsed = 12 - bomber.NbBombs, fuelUsed = 1500 - (int)bomber.Fuel;
            Assert.True(bombsUsed >= 2 && fuelUsed > 0);
            Assert.Equal(Progress.Score.computeBombBonus(4, bombsUsed) + Progress.Score.computeFuelBonus(300, fuelUsed), Progress.Score.CurrentScore);
            Assert.Equal(bombsUsed, Progress.NbBombs);

            // Next goes on to the briefing of mission 2.
            Press(Keys.Enter);
            Assert.Equal("MISSION 2", Field<TutorialParams>(WaitFor("TutorialMenuScreen"), "m_params").Title);
        }

        [Fact]
        public void ACrashFailsTheMissionCostsAStarAndReplaysIt()
        {
            StartMission1();
            Bomber bomber = Field<Bomber>(Focused, "m_bomber");

            // No gas: the bomber glides down into the ground.
            GameScreen end = WaitFor("EndMissionScreen", 1200);
            Assert.False(bomber.Visible);
            Assert.Equal(EMissionStatus.Fail, Field<EMissionStatus>(end, "m_missionStatus"));
            Assert.Equal((1, 3), (Progress.Level, Progress.NbStars));

            Press(Keys.Enter);
            WaitFor("GameplayScreen");
            Assert.NotSame(bomber, Field<Bomber>(Focused, "m_bomber"));
        }

        [Fact]
        public void ABombedHostageFailsTheMission()
        {
            StartMission1();
            Hostage hostage = Field<Level>(Focused, "m_level").NearDynamicObjects.OfType<Hostage>().Single();

            GameScreen end = WaitFor("EndMissionScreen", 1200, Pilot(level => new[] { hostage }));
            Assert.Equal(Color.DarkRed, hostage.TintColor);
            Assert.Equal(EMissionStatus.Fail, Field<EMissionStatus>(end, "m_missionStatus"));
            Assert.Equal(3, Progress.NbStars);
        }

        [Fact]
        public void GameOverAtZeroStarsSavesTheHighscoreAndEndsTheTrialOnTheDemoEnding()
        {
            SaveBeforeStart(1, 1, EMarketStatus.TRIAL_MODE);
            StartGame();
            WaitFor("MainMenuScreen");
            Press(Keys.Enter);
            WaitFor("MessageBoxScreen");
            Press(Keys.Enter);
            WaitFor("GameplayScreen");

            GameScreen end = WaitFor("EndMissionScreen", 1200);
            Assert.Equal(EMissionStatus.GameOver, Field<EMissionStatus>(end, "m_missionStatus"));
            Assert.Equal(0, Progress.NbStars);
            Assert.Contains("Player", File.ReadAllText(Path.Combine(m_data, "highscores.xml")));
            Assert.Contains(Highscores2.Storage.Instance.QueryLocalHighscores(null, null, null, null, null, 10), h => h.Gamertag == "Player");

            Press(Keys.Enter);
            WaitFor("EndingDemoMenuScreen", 300);
            Assert.Contains(Screens, s => s is EndingDemoScreen && s.ScreenState != ScreenState.Hidden);
        }

        [Fact]
        public void ThePauseMenuResumesOrSavesAndQuits()
        {
            StartMission1();
            GameScreen level = Focused;
            Press(Keys.Escape);
            WaitFor("PauseMenuScreen");
            Assert.True(Time.IsPaused);

            Press(Keys.Enter);
            Assert.Same(level, WaitFor("GameplayScreen"));
            Assert.False(Time.IsPaused);

            // Resume, Buy the game (in the trial), Music, Save and Quit. The marketplace stand-in
            // stays unpaid, so buying leaves the game in the trial and the pause menu open.
            Press(Keys.Escape);
            GameScreen pause = WaitFor("PauseMenuScreen");
            Assert.Equal("Buy the game", ((MenuEntryText)Field<List<MenuEntry>>(pause, "m_menuEntries")[1]).Text);
            Press(Keys.Down, Keys.Enter);
            Frames(5);
            Assert.Same(pause, WaitFor("PauseMenuScreen"));
            Assert.True(GameStateManagementGame.IsTrialMode());

            // Quitting in a level costs its star.
            Press(Keys.Down, Keys.Down, Keys.Enter);
            WaitFor("MessageBoxScreen");
            Press(Keys.Enter);
            WaitFor("MainMenuScreen");
            Assert.Equal((0, 3), (Saved().Level, Saved().NbStars));
        }

        [Fact]
        public void TheMusicOptionSurvivesARestart()
        {
            StartGame();
            WaitFor("MainMenuScreen");
            Press(Keys.Down, Keys.Right, Keys.Enter);
            WaitFor("OptionsMenuScreen");
            Press(Keys.Enter);
            Assert.Equal(0f, MediaPlayer.Volume);

            // A new process starts with the music on; the saved option turns it off.
            MediaPlayer.Volume = 1f;
            StartGame();
            Assert.Equal(VolumeStates.OFF, MusicMenuEntry.CurrentVolume);
        }

        [Fact]
        public void SavedProgressIsOfferedForResume()
        {
            SaveBeforeStart(2, 5, EMarketStatus.TRIAL_MODE);
            StartGame();
            WaitFor("MainMenuScreen");
            Press(Keys.Enter);
            WaitFor("MessageBoxScreen");
            Press(Keys.Enter);
            Assert.Equal("MISSION 2", Field<TutorialParams>(WaitFor("TutorialMenuScreen"), "m_params").Title);
            Assert.Equal(5, Progress.NbStars);
        }

        [Fact]
        public void TheFullGameEndsInVictoryWithItsRewardsOnlyOnceBought()
        {
            // In the trial, a full game's progress is dropped and mission 1 is the only way in.
            SaveBeforeStart(62, 6, EMarketStatus.FREE_RUN);
            StartGame();
            WaitFor("MainMenuScreen");
            Press(Keys.Enter);
            WaitFor("LevelSelectionScreen");
            Assert.Equal((ESequenceStatus.Trial, 0, 4), (Sequencer.SequenceStatus, Progress.Level, Progress.NbStars));

            Guide.SetFullGameForTest(true);
            SaveBeforeStart(62, 6, EMarketStatus.FREE_RUN);
            StartGame();
            WaitFor("MainMenuScreen");
            Press(Keys.Enter);
            Assert.Equal(ESequenceStatus.Game, Sequencer.SequenceStatus);
            WaitFor("MessageBoxScreen");
            Press(Keys.Enter);
            Assert.Equal("MISSION 32", Field<TutorialParams>(WaitFor("TutorialMenuScreen"), "m_params").Title);
            Press(Keys.Enter);
            WaitFor("GameplayScreen");

            WaitFor("EndMissionScreen", 3000, Pilot(StandingTargets));
            Assert.True(Progress.Rewards.MustacheTrimer.MyBool);
            Assert.True(Progress.Rewards.WarHero.MyBool);
            Press(Keys.Enter);
            WaitFor("EndingMenuScreen", 300);
            Assert.Contains(Screens, s => s.GetType() == typeof(EndingScreen) && s.ScreenState != ScreenState.Hidden);
        }
    }
}
