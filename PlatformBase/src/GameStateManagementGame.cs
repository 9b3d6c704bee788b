using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace Base
{
    /// <summary>
    /// The game class of the screen-stack games: a 1280x720 window, content from "Content", the
    /// screen manager, and the trial (marketplace) state.
    /// </summary>
    public class GameStateManagementGame : Game
    {
        /// <summary>
        /// The game's screen manager, set when the game initializes.
        /// </summary>
        public static ScreenManager screenManager;

        /// <summary>
        /// Saves the game's options; the game class fills it. SaveAllparam calls it.
        /// </summary>
        public static Action SaveAllparamHandler;

        static bool ms_realMarketPlace = false;

        protected GraphicsDeviceManager graphics;

        public GameStateManagementGame()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = Constants.ms_virtualResolutionWidth;
            graphics.PreferredBackBufferHeight = Constants.ms_virtualResolutionHeight;
            Content.RootDirectory = "Content";
        }

        /// <summary>
        /// true: IsTrialMode asks the marketplace; false (the default): the game is never a trial.
        /// </summary>
        public static void SetRealMarketPlace(bool a_realMarketPlace)
        {
            ms_realMarketPlace = a_realMarketPlace;
        }

        public static bool IsTrialMode()
        {
            return ms_realMarketPlace && Guide.IsTrialMode;
        }

        /// <summary>
        /// Called when the game becomes the full game: saves the score tables, so the full game
        /// keeps the trial's scores.
        /// </summary>
        public static void OnExitingTrialMode(Game a_game)
        {
            Highscores2.Storage.Instance.StartSaving();
        }

        /// <summary>
        /// Saves the game's options through SaveAllparamHandler.
        /// </summary>
        public static void SaveAllparam()
        {
            if (SaveAllparamHandler != null)
                SaveAllparamHandler();
        }
    }
}
