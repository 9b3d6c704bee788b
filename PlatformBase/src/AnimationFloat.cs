namespace Base
{
    /// <summary>
    /// A float animated from one value to another over a duration in milliseconds.
    /// </summary>
    public class AnimationFloat : Animation
    {
        private float m_from;
        private float m_to;

        public AnimationFloat(float a_from, float a_to, int a_durationMs)
            : base(a_durationMs)
        {
            m_from = a_from;
            m_to = a_to;
        }

        public float GetCurrentValue()
        {
            return m_from + (m_to - m_from) * Progress;
        }
    }
}
