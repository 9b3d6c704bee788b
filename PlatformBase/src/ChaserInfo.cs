namespace PlatformBase
{
    /// <summary>
    /// One item of a chaser: its time in the cycle, whether it shows, and its movable. A class, so
    /// changes made through a copied reference reach the chaser's array.
    /// </summary>
    public class ChaserInfo
    {
        private int m_timeMs;
        private bool m_visible;
        private Movable m_currentMovable;

        public ChaserInfo(int a_timeMs, bool a_visible, Movable a_movable)
        {
            m_timeMs = a_timeMs;
            m_visible = a_visible;
            m_currentMovable = a_movable;
        }

        public int TimeMs
        {
            get { return m_timeMs; }
            set { m_timeMs = value; }
        }

        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; }
        }

        public Movable CurrentMovable
        {
            get { return m_currentMovable; }
        }
    }
}
