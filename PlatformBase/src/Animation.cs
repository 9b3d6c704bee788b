using System;

namespace Base
{
    /// <summary>
    /// Time line of an animation: Play starts it, update advances it, and Progress gives the
    /// interpolated position between start (0) and end (1).
    /// </summary>
    public abstract class Animation
    {
        public enum PlayMode
        {
            /// <summary>Plays once, then Status is End.</summary>
            PlayOnce,
            /// <summary>Restarts from the beginning at each end.</summary>
            Loop,
            /// <summary>Plays forward, then backward, and so on.</summary>
            PingPong
        }

        public enum Interpolation
        {
            Linear,
            /// <summary>From start to end and back within one duration.</summary>
            Ping,
            /// <summary>Slow at both ends.</summary>
            Sinus,
            /// <summary>Fast at the start, slow at the end.</summary>
            EaseOut
        }

        public enum State
        {
            Stopped,
            Playing,
            End
        }

        private int m_durationMs;
        private int m_timeMs;
        private PlayMode m_playingMode = PlayMode.PlayOnce;
        private Interpolation m_interpolationType = Interpolation.Linear;
        private State m_status = State.Stopped;

        protected Animation(int a_durationMs)
        {
            m_durationMs = a_durationMs;
        }

        public PlayMode PlayingMode
        {
            set { m_playingMode = value; }
        }

        public Interpolation InterpolationType
        {
            set { m_interpolationType = value; }
        }

        public State Status
        {
            get { return m_status; }
        }

        /// <summary>
        /// Starts (or restarts) from the beginning.
        /// </summary>
        public void Play()
        {
            m_timeMs = 0;
            m_status = State.Playing;
        }

        public void update(int a_elapsedMs)
        {
            if (m_status != State.Playing)
            {
                return;
            }
            m_timeMs += a_elapsedMs;
            switch (m_playingMode)
            {
                case PlayMode.PlayOnce:
                    if (m_timeMs >= m_durationMs)
                    {
                        m_timeMs = m_durationMs;
                        m_status = State.End;
                    }
                    break;
                case PlayMode.Loop:
                    m_timeMs %= m_durationMs;
                    break;
                case PlayMode.PingPong:
                    // The second duration of each cycle is played backward.
                    m_timeMs %= 2 * m_durationMs;
                    break;
            }
        }

        /// <summary>
        /// Interpolated position, 0 at the start value and 1 at the end value.
        /// </summary>
        protected float Progress
        {
            get
            {
                float t = (float)m_timeMs / m_durationMs;
                if (t > 1)
                {
                    t = 2 - t;
                }
                switch (m_interpolationType)
                {
                    case Interpolation.Ping:
                        return t < 0.5f ? 2 * t : 2 - 2 * t;
                    case Interpolation.Sinus:
                        return (1 - (float)Math.Cos(t * Math.PI)) / 2;
                    case Interpolation.EaseOut:
                        return (float)Math.Sin(t * Math.PI / 2);
                    default:
                        return t;
                }
            }
        }
    }
}
