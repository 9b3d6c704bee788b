namespace Base
{
    /// <summary>
    /// Counts the milliseconds it is given until a duration has passed.
    /// </summary>
    public class TimerClock
    {
        private int m_durationMs;
        private int m_elapsedMs;

        public TimerClock(int a_durationMs)
        {
            m_durationMs = a_durationMs;
        }

        public void UpdateClock(int a_elapsedMs)
        {
            m_elapsedMs += a_elapsedMs;
        }

        public bool CheckEnded()
        {
            return m_elapsedMs >= m_durationMs;
        }
    }
}
