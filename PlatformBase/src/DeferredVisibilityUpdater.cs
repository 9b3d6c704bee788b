/*
 * A visibility timer that does nothing until Started is set. It then waits a deferred delay, hides
 * for a break period, shows again and stops until it is restarted. Update returns false while idle
 * and on the frame that records the reference time.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Base;

namespace PlatformBase
{
    public class DeferredVisibilityUpdater : IVisibilityUpdater, IUpdatable
    {
        private double m_deferredTimeMs;
        private double m_breakTimeMs;
        private bool m_started;

        private double m_refTime;

        private bool m_visible = true;

        public DeferredVisibilityUpdater(double a_deferredTimeMs, double a_breakTimeMs)
        {
            m_deferredTimeMs = a_deferredTimeMs;
            m_breakTimeMs = a_breakTimeMs;
        }

        virtual public bool GetVisibility()
        {
            return Visible;
        }

        virtual public void SetVisibility(bool a_visible)
        { }

        virtual public bool Update(GameTime gameTime)
        {
            if (!Started)
            {
                return false;
            }
            // Zero marks an unset reference, so a reference taken at exactly 0 ms of game time
            // reads as unset and is taken again on the next frame.
            if (m_refTime == 0.0)
            {
                m_refTime = gameTime.TotalGameTime.TotalMilliseconds;
                return false;
            }
            double deltaT = gameTime.TotalGameTime.TotalMilliseconds - m_refTime;
            // For example, with deferred 1000 ms, break 500 ms and a reference at 2000 ms: visible
            // until 3000, hidden during (3000, 3500], then visible again and stopped with the
            // reference cleared.
            if (deltaT > m_deferredTimeMs)
            {
                if (deltaT > m_deferredTimeMs + m_breakTimeMs)
                {
                    Visible = true;
                    Started = false;
                    m_refTime = 0.0;
                }
                else
                {
                    Visible = false;
                }
            }

            return true;
        }

        public bool Visible
        {
            get
            {
                return m_visible;
            }
            set
            {
                m_visible = value;
            }
        }

        public bool Started
        {
            get
            {
                return m_started;
            }
            set
            {
                m_started = value;
            }
        }
    }
}
