/*
 * Drives the game's run of steps. It loads an ordered list of step parameters from content, either
 * the trial list or the full game list, and builds one IGameStep per entry. The saved
 * progression's Level is the index into that array, so Start, Run, Success and ConfirmResumeGame
 * all pick their step from it. It also tracks trial versus full-game status and the end-of-mission
 * flag, and routes game over, endings and high score saving.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PlatformBase;
using BomberDataTypes;
using Base;
using Highscores2;

namespace Bomber
{
    public static class Sequencer
    {
        /// <summary>
        /// Set by Initialize, which must run before any other member.
        /// </summary>
        static ContentManager ms_content;
        static ESequenceStatus ms_sequenceStatus;
        /// <summary>
        /// Parallel arrays: step i is built from params i.
        /// </summary>
        static BomberDataTypes.IGameStepParams [] ms_gameStepParams;
        static IGameStep [] ms_gameSteps;
        /// <summary>
        /// Stored by Start and used later by the resume callbacks and SelectLevel.
        /// </summary>
        static ScreenManager ms_screenManager;
        static bool ms_isEndMissionScreen;

        static public void Initialize(ContentManager a_content)
        {
            ms_content = a_content;
            // Always starts on the trial sequence; HandleStatus switches to the game sequence once
            // the platform reports the full game.
            ms_sequenceStatus = ESequenceStatus.Trial;
            LoadStoreSequence();
            ms_isEndMissionScreen = false;
        }

        static public void LoadStoreSequence()
        {
            // Any status other than Game loads the trial sequence.
            if (ms_sequenceStatus == ESequenceStatus.Game)
                ms_gameStepParams = ms_content.Load<BomberDataTypes.IGameStepParams[]>("xml/gameSequence");
            else
                ms_gameStepParams = ms_content.Load<BomberDataTypes.IGameStepParams[]>("xml/trialSequence");

            ComputeGameStepsFromParams();
        }

        static public void ComputeGameStepsFromParams()
        {
            ms_gameSteps = new IGameStep[ms_gameStepParams.Length];
            
            int i = 0;
            foreach (BomberDataTypes.IGameStepParams gameStepParams in ms_gameStepParams)
            {
                // A params type matching none of the four checks leaves a null slot. The index
                // still advances, so step indices stay aligned with params indices.
                if (gameStepParams is TutorialParams)
                {
                    TutorialParams tutorialParams = gameStepParams as TutorialParams;
                    ms_gameSteps[i] = new TutorialStep(tutorialParams);
                }
                else if (gameStepParams is GameplayParams)
                {
                    GameplayParams gameplayParams = gameStepParams as GameplayParams;
                    ms_gameSteps[i] = new GameplayStep(gameplayParams);
                }
                else if (gameStepParams is VictoryParams)
                {
                    ms_gameSteps[i] = new VictoryStep();
                }
                else if (gameStepParams is TrialVictoryParams)
                {
                    ms_gameSteps[i] = new TrialVictoryStep();
                }
                ++i;
            }
        }

        static public void HandleStatus(ScreenManager a_screenManager)
        {
            bool isTrial = BomberGameStateManagementGame.IsTrialMode();

            //In case of an exit of the trial mode
            if (ms_sequenceStatus == ESequenceStatus.Trial && !isTrial)
            {
                ms_sequenceStatus = ESequenceStatus.Game;
                LoadStoreSequence();
                BomberGameStateManagementGame.OnExitingTrialMode(a_screenManager.Game);
            }

            //If it is the first launch or the market status changed, we reinitialize the progression
            if ((GamerProgression.ms_gamerProgression.MarketStatus != BaseDataTypes.EMarketStatus.FREE_RUN && !isTrial) ||
                (GamerProgression.ms_gamerProgression.MarketStatus != BaseDataTypes.EMarketStatus.TRIAL_MODE && isTrial))
            {
                GamerProgression.ResetGameParams();
                GamerProgression.ResetUnlockedRealLevel();
            }

            // The current mode is stored afterwards, so the reset happens once per change.
            if (isTrial == true)
                GamerProgression.ms_gamerProgression.MarketStatus = BaseDataTypes.EMarketStatus.TRIAL_MODE;
            else
                GamerProgression.ms_gamerProgression.MarketStatus = BaseDataTypes.EMarketStatus.FREE_RUN;
        }

        static public void Start(ScreenManager a_screenManager, PlayerIndex a_controllingPlayer)
        {
            ms_screenManager = a_screenManager;
            HandleStatus(a_screenManager);

            // Resume is offered only when all three hold: there is at least one star, and the
            // saved level is neither a victory step nor past the end. The third condition excludes
            // the untouched start state, level 0 with the starting star count.
            if (GamerProgression.ms_gamerProgression.NbStars >= 1 &&
                !IsVictoryScreen(GamerProgression.ms_gamerProgression.Level) &&
                    !(GamerProgression.ms_gamerProgression.Level == 0 && GamerProgression.ms_gamerProgression.NbStars == BomberDataTypes.BunkerBusterData.ms_startNbStars))
            {
                MessageBoxScreen confirmResumeGameMessageBox = new MessageBoxScreen("Continue with your saved game ?\n(cancel will start a new game)\n", "armyFONT", true);
                confirmResumeGameMessageBox.Accepted += new EventHandler<PlayerIndexEventArgs>(ConfirmResumeGame);
                confirmResumeGameMessageBox.Cancelled += new EventHandler<PlayerIndexEventArgs>(CancelResumeGame);
                a_screenManager.AddScreen(confirmResumeGameMessageBox, null);
            }
            else
                SelectLevel(a_controllingPlayer);
        }

        static private void SelectLevel(PlayerIndex a_controllingPlayer)
        {
            // Choosing a level always starts from reset game parameters.
            GamerProgression.ResetGameParams();
            IMenuEntriesLayouter levelSelectionLayouter = new GridMenuLayouter(8, 130, 125, BomberLayoutPosition.LevelSelectScreenPos);
            ms_screenManager.AddScreen(new LevelSelectionScreen(levelSelectionLayouter), a_controllingPlayer);
        }

        public static void ConfirmResumeGame(object sender, PlayerIndexEventArgs e)
        {
            // Relies on ms_screenManager stored by Start.
            ms_gameSteps[GamerProgression.ms_gamerProgression.Level].Run(ms_screenManager, e.PlayerIndex);
        }

        private static void CancelResumeGame(object sender, PlayerIndexEventArgs e)
        {
            SelectLevel(e.PlayerIndex);
        }

        static public void Success(ScreenManager a_screenManager, PlayerIndex a_controllingPlayer)
        {
            // Level is advanced before the lookup, so finishing level 3 runs step 4.
            ms_gameSteps[++GamerProgression.ms_gamerProgression.Level].Run(a_screenManager, a_controllingPlayer);
        }

        static public void Run(ScreenManager a_screenManager, PlayerIndex a_controllingPlayer)
        {
            // Runs the step at the current Level without changing it.
            ms_gameSteps[GamerProgression.ms_gamerProgression.Level].Run(a_screenManager, a_controllingPlayer);
        }

        static public void AddSaveHighscore(PlayerIndex a_controllingPlayer)
        {
            ENetworkStatus networkStatus = ENetworkStatus.LOCAL_ONLY;
            string name = "";

            Storage.GetGamerAndNetworkInfo(a_controllingPlayer, out name, out networkStatus);
           
            // The score is added before saving is started.
            AddHighscore(name, networkStatus);            
            Storage.Instance.StartSaving();
        }

        /// <summary>
        /// Maps a step index to its displayed level number; for non-negative input this is half,
        /// rounded up. For example, 4 gives 2, 5 gives (5-1)/2+1 = 3, and 0 gives 0.
        /// </summary>
        static public int ConvertLevelToLow(int a_level)
        {
            int res = a_level;
            if (res % 2 == 0)
            {
                res /= 2;
            }
            else
            {
                res -= res % 2;
                res = (res / 2) + 1;
            }
            return res;
        }

        static public int ConvertLevelToHigh(int a_level)
        {
            // Maps the other way: 2 gives 2*(2-1) = 2, and 1 gives 0. It is not an exact inverse,
            // since ConvertLevelToLow(4) is 2 and this returns 2 for that.
            return 2 * (a_level - 1);
        }

        static private void AddHighscore(string name, ENetworkStatus a_networkStatus)
        {
            BomberSingleton.RewardsManager.NewScoreToEnter();
            // The stored level is the displayed number, not the step index.
            int displayedLevel = ConvertLevelToLow(GamerProgression.ms_gamerProgression.Level);
            int score = GamerProgression.ms_gamerProgression.Score.CurrentScore;
            int nbStars = GamerProgression.ms_gamerProgression.NbStars;
            Highscore highscore=new Highscore(new DateTime(Timing.NowTicks), name, "", nbStars, score, displayedLevel, "");
            Storage.Instance.AddHighscore(highscore, a_networkStatus);
        }

        static public void End(ScreenManager a_screenManager, PlayerIndex a_controllingPlayer, EGameStatus a_gameStatus)
        {
            IMenuEntriesLayouter endingMenuLayouter = new GridMenuLayouter(2, 150, 150, BomberLayoutPosition.NextPos);

            // A demo ending shows only the demo ending screen; every other status shows the ending
            // screen followed by the Next menu.
            if (a_gameStatus != EGameStatus.DemoOver)
            {
                MenuScreen endingMenu = new EndingMenuScreen(endingMenuLayouter);
                EndingScreen endingScreen = new EndingScreen(a_gameStatus);
                GameScreen[] loadingScreenList = { endingScreen, endingMenu };
                LoadingScreen.Load(a_screenManager, false, a_controllingPlayer, "", "armyFONT", loadingScreenList);
            }
            else
            {
                EndingDemoScreen endingDemoScreen = new EndingDemoScreen();
                GameScreen[] loadingScreenList = { endingDemoScreen };
                LoadingScreen.Load(a_screenManager, false, a_controllingPlayer, "", "armyFONT", loadingScreenList);
            }
        }

        static public void EnterEndMissionScreen(Bomber a_bomber, ScreenManager a_screenManager, EMissionStatus a_MissionStatus, PlayerIndex a_controllingPlayer)
        {
            // The flag stays set until LeaveEndMissionScreen clears it, and IsEndMissionScreen
            // reports it.
            ms_isEndMissionScreen = true;
            // Only a success is reported to the rewards manager, with the current Level.
            if (a_MissionStatus == EMissionStatus.Success)
                BomberSingleton.RewardsManager.LevelSucceeded(GamerProgression.ms_gamerProgression.Level);
            IMenuEntriesLayouter endMissionMenuScreenLayouter = new GridMenuLayouter(2, 100, 100, BomberLayoutPosition.NextPos);
            a_screenManager.AddScreen(new EndMissionScreen(a_bomber, a_MissionStatus, endMissionMenuScreenLayouter), a_controllingPlayer);            
        }

        static public void LeaveEndMissionScreen(EMissionStatus a_MissionStatus, ScreenManager a_screenManager, PlayerIndex a_controllingPlayer)
        {
            ms_isEndMissionScreen = false;
            // Fail and Success both rerun the step at the current Level. Any status other than
            // these and GameOver only clears the flag.
            if (a_MissionStatus == EMissionStatus.Fail || a_MissionStatus == EMissionStatus.Success)
                Run(a_screenManager, a_controllingPlayer);
            else if (a_MissionStatus == EMissionStatus.GameOver)
            {
                // Progression is saved before the game-over report and before the screens change.
                GamerProgression.Save();
                BomberSingleton.FlopwardsManager.GameIsOver();
                if (BomberGameStateManagementGame.IsTrialMode())
                {
                    EndingDemoScreen endingDemoScreen = new EndingDemoScreen();
                    GameScreen[] loadingScreenList = { endingDemoScreen };
                    LoadingScreen.Load(a_screenManager, false, a_controllingPlayer, "", "armyFONT", loadingScreenList);
                }
                else
                {
                    IMenuEntriesLayouter mainMenuLayouter = new GridMenuLayouter(3, 170, 170, BomberLayoutPosition.MainMenuPos);
                    GameScreen[] loadingList = { new BomberBackgroundScreen(), new MainMenuScreen(mainMenuLayouter) };
                    LoadingScreen.Load(a_screenManager, false, null, "", "armyFONT", loadingList);
                }
            }
        }

        static public bool CheckTreatTrialModeExit(ScreenManager a_screenManager)
        {
            // Returns true only when it has acted, that is, when the sequence is still trial but
            // the platform no longer is. It then resets game parameters and sends the player to
            // the main menu. The sequence status itself switches later, in HandleStatus.
            if(SequenceStatus == ESequenceStatus.Trial && !BomberGameStateManagementGame.IsTrialMode())
            {
                GamerProgression.ResetGameParams();
                IMenuEntriesLayouter mainMenuLayouter = new GridMenuLayouter(3, 170, 170, BomberLayoutPosition.MainMenuPos);
                GameScreen[] loadingList = { new BomberBackgroundScreen(), new MainMenuScreen(mainMenuLayouter) };
                LoadingScreen.Load(a_screenManager, false, null, "", "armyFONT", loadingList);
                BomberGameStateManagementGame.OnExitingTrialMode(a_screenManager.Game);

                return true;
            }
            return false;
        }

        static public int LastLevelIndex()
        {
            // Excludes the final entry: with 10 steps, the last level index is 8.
            return ms_gameSteps.Length - 2;
        }

        static public bool IsVictoryScreen(int a_step)
        {
            // Indices past the end count as victory, so Start offers no resume for them.
            if (a_step >= ms_gameSteps.Length)
                return true;
            return (ms_gameSteps[a_step] as VictoryStep) != null;
        }

        static public bool IsGameplayScreen(int a_step)
        {
            // Indices past the end are not gameplay.
            if (a_step >= ms_gameSteps.Length)
                return false;
            return (ms_gameSteps[a_step] as GameplayStep) != null;
        }

        static public bool IsEndMissionScreen()
        {
            return ms_isEndMissionScreen;
        }

        static public ESequenceStatus SequenceStatus
        {
            get { return ms_sequenceStatus; }
        }
    }
}
