/*
 * Sets up the game at 30 frames per second. Its Initialize brings up audio, the level sequencer,
 * saved progression and the shared singleton, then settles trial status and shows the background
 * and main menu. Storage and the screen manager are supplied through overrides of the base game.
 */
#region Using Statements
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using BomberDataTypes;
using PlatformBase;

#endregion


namespace Bomber
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class BomberGameStateManagementGame : PlatformBaseGame
    {
        public BomberGameStateManagementGame() : base(EFps.FPS30)
        {
        }

        protected override ScreenManager CreateScreenManager(Game game)
        {
            return new ScreenManagerBomber(this);
        }
        
        protected override void Initialize()
        {
            // The base runs first; the steps after it use Content and
            // GameStateManagementGame.screenManager.
            base.Initialize();

            // Initialize the Audio Manager as a static class
            BomberAudio.Initialize(Content);

            // Initialize the Sequencer
            Sequencer.Initialize(Content);

            GamerProgression.OnEnteringGame();
            // The base game's save-all-parameters handler is pointed at the progression's options
            // handler.
            GameStateManagementGame.SaveAllparamHandler = GamerProgression.OnOptionsChanged;

            BomberSingleton.Initialize(GameStateManagementGame.screenManager, Content);
            
            SetRealMarketPlace(true);

            // Outside trial mode, the trial exit handling runs at once.
            if(!IsTrialMode())
                OnExitingTrialMode(this);

            // The background is added before the main menu screen.
            GameStateManagementGame.screenManager.AddScreen(new BomberBackgroundScreen(), null);

            // Activate the first screens
            AddMainMenuScreen();
        }

        protected override Highscores2.Storage AttachStorage(Game a_game, bool a_autosave)
        {
           return BomberStorage.Attach(this, false);
        }

        protected override void OnExiting(object sender, ExitingEventArgs args)
        {
            base.OnExiting(sender, args);
            GamerProgression.OnExitingGame();        
        }

        private void AddMainMenuScreen()
        {
            IMenuEntriesLayouter mainMenuLayouter = new GridMenuLayouter(3, 170, 170, BomberLayoutPosition.MainMenuPos);
            GameStateManagementGame.screenManager.AddScreen(new MainMenuScreen(mainMenuLayouter), null);
            GamerProgression.SetOptionsParams();
        }
    }
}
