using System;
using Microsoft.Xna.Framework;

namespace Base
{
    /// <summary>
    /// Where a screen is in its life: coming on, shown, going off, or covered.
    /// </summary>
    public enum ScreenState
    {
        TransitionOn,
        Active,
        TransitionOff,
        Hidden,
    }

    /// <summary>
    /// One layer of the screen stack kept by the ScreenManager: a menu, the gameplay, a popup...
    /// Screens fade on when added and fade off before they are removed.
    /// </summary>
    public abstract class GameScreen
    {
        bool m_isPopup = false;
        TimeSpan m_transitionOnTime = TimeSpan.Zero;
        TimeSpan m_transitionOffTime = TimeSpan.Zero;
        float m_transitionPosition = 1;
        ScreenState m_screenState = ScreenState.TransitionOn;
        bool m_isExiting = false;
        bool m_otherScreenHasFocus;
        ScreenManager m_screenManager;
        PlayerIndex? m_controllingPlayer;

        /// <summary>
        /// A popup leaves the screens below it drawn (but they lose the input).
        /// </summary>
        public bool IsPopup
        {
            get { return m_isPopup; }
            protected set { m_isPopup = value; }
        }

        public TimeSpan TransitionOnTime
        {
            get { return m_transitionOnTime; }
            protected set { m_transitionOnTime = value; }
        }

        public TimeSpan TransitionOffTime
        {
            get { return m_transitionOffTime; }
            protected set { m_transitionOffTime = value; }
        }

        /// <summary>
        /// 0 when fully shown, 1 when fully off.
        /// </summary>
        public float TransitionPosition
        {
            get { return m_transitionPosition; }
            protected set { m_transitionPosition = value; }
        }

        /// <summary>
        /// 255 when fully shown, 0 when fully off.
        /// </summary>
        public byte TransitionAlpha
        {
            get { return (byte)(255 - m_transitionPosition * 255); }
        }

        public ScreenState ScreenState
        {
            get { return m_screenState; }
            protected set { m_screenState = value; }
        }

        /// <summary>
        /// True once ExitScreen was called: the screen goes off and is then removed.
        /// </summary>
        public bool IsExiting
        {
            get { return m_isExiting; }
            protected internal set { m_isExiting = value; }
        }

        /// <summary>
        /// True when the screen is on (or coming on) and no screen above it takes the input.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return !m_otherScreenHasFocus &&
                       (m_screenState == ScreenState.TransitionOn || m_screenState == ScreenState.Active);
            }
        }

        public ScreenManager ScreenManager
        {
            get { return m_screenManager; }
            internal set { m_screenManager = value; }
        }

        /// <summary>
        /// The player whose input this screen reads; null reads every player.
        /// </summary>
        public PlayerIndex? ControllingPlayer
        {
            get { return m_controllingPlayer; }
            internal set { m_controllingPlayer = value; }
        }

        public virtual void LoadContent() { }

        public virtual void UnloadContent() { }

        /// <summary>
        /// Runs every frame for every screen of the stack, covered or not, and moves the transition.
        /// </summary>
        public virtual void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            m_otherScreenHasFocus = otherScreenHasFocus;

            if (m_isExiting)
            {
                m_screenState = ScreenState.TransitionOff;
                if (!UpdateTransition(gameTime, m_transitionOffTime, 1))
                {
                    ScreenManager.RemoveScreen(this);
                }
            }
            else if (coveredByOtherScreen)
            {
                m_screenState = UpdateTransition(gameTime, m_transitionOffTime, 1) ? ScreenState.TransitionOff : ScreenState.Hidden;
            }
            else
            {
                m_screenState = UpdateTransition(gameTime, m_transitionOnTime, -1) ? ScreenState.TransitionOn : ScreenState.Active;
            }
        }

        /// <summary>
        /// Moves the transition position; false once it has reached its end.
        /// </summary>
        bool UpdateTransition(GameTime a_gameTime, TimeSpan a_time, int a_direction)
        {
            float delta = 1;
            if (a_time != TimeSpan.Zero)
            {
                delta = (float)(a_gameTime.ElapsedGameTime.TotalMilliseconds / a_time.TotalMilliseconds);
            }

            m_transitionPosition += delta * a_direction;

            if ((a_direction < 0 && m_transitionPosition <= 0) || (a_direction > 0 && m_transitionPosition >= 1))
            {
                m_transitionPosition = MathHelper.Clamp(m_transitionPosition, 0, 1);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Called only on the topmost active screen.
        /// </summary>
        public virtual void HandleInput(InputState input) { }

        public virtual void Draw(GameTime gameTime) { }

        /// <summary>
        /// Makes the screen go off, then leave the stack (at once when it has no off transition).
        /// </summary>
        public void ExitScreen()
        {
            if (m_transitionOffTime == TimeSpan.Zero)
            {
                ScreenManager.RemoveScreen(this);
            }
            else
            {
                m_isExiting = true;
            }
        }
    }
}
