/*
 * Makes visibility blink. The first Update records a reference time. After that, visibility holds
 * its current state for the visible or invisible period, then flips and restarts the timer from
 * that frame. Update returns false only on the frame that records the reference.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Base;

namespace PlatformBase
{
    public class LinearVisibilityUpdater : IVisibilityUpdater, IUpdatable
    {
        private bool m_visible;
        private double m_visiblePeriodMs;
        private double m_invisiblePeriodMs;

        private double m_refTime;

        public LinearVisibilityUpdater(bool a_initialVisibility, double a_visiblePeriodMs, double a_invisiblePeriodMs)
        {
            m_visible = a_initialVisibility;
            m_visiblePeriodMs = a_visiblePeriodMs;
            m_invisiblePeriodMs = a_invisiblePeriodMs;
        }

        virtual public bool GetVisibility()
        {
            return Visible;
        }

        /// <summary>
        /// Does nothing; visibility changes only through Update or the Visible setter.
        /// </summary>
        virtual public void SetVisibility(bool a_visible)
        { }

        virtual public bool Update(GameTime gameTime)
        {
            if (m_refTime == 0.0)
            {
                m_refTime = gameTime.TotalGameTime.TotalMilliseconds;
                return false;
            }
            double deltaT = gameTime.TotalGameTime.TotalMilliseconds - m_refTime;

            if (Visible)
            {
                if (deltaT > m_visiblePeriodMs)
                {
                    // The timer restarts at the frame that switches, so any overshoot is not
                    // carried over. With 300 ms visible and a reference at 1000 ms, a frame at
                    // 1310 hides the item, and the next switch waits for more than the invisible
                    // period after 1310.
                    m_refTime = gameTime.TotalGameTime.TotalMilliseconds;
                    Visible = false;
                }
            }
            else
            {
                if (deltaT > m_invisiblePeriodMs)
                {
                    m_refTime = gameTime.TotalGameTime.TotalMilliseconds;
                    Visible = true;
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
    }
}
