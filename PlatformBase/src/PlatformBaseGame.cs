using System;
using Microsoft.Xna.Framework;
using Base;

namespace PlatformBase
{
    /// <summary>
    /// The platform's game class: a fixed frame rate, and on Initialize the screen manager, the
    /// score storage and the engine's audio.
    /// </summary>
    public class PlatformBaseGame : GameStateManagementGame
    {
        public PlatformBaseGame(EFps a_fps)
        {
            IsFixedTimeStep = true;
            if (a_fps == EFps.FPS30)
                TargetElapsedTime = TimeSpan.FromSeconds(1.0 / 30);
        }

        protected override void Initialize()
        {
            screenManager = CreateScreenManager(this);
            Components.Add(screenManager);

            Highscores2.Storage storage = AttachStorage(this, true);
            storage.SessionCreationAllowed = screenManager.NetworkSessionCreationIsAllowed;

            BaseAudio.Initialize(Content);
            PlatformBaseAudio.Initialize(Content);

            base.Initialize();
        }

        protected virtual ScreenManager CreateScreenManager(Game a_game)
        {
            return new ScreenManager(a_game);
        }

        /// <summary>
        /// Attaches the score storage to the game and returns it.
        /// </summary>
        protected virtual Highscores2.Storage AttachStorage(Game a_game, bool a_autosave)
        {
            return Highscores2.Storage.AttachInternal(a_game, a_autosave, () => new Highscores2.Storage());
        }
    }
}
