using Microsoft.Xna.Framework;

namespace Base
{
    /// <summary>
    /// A text revealed one character at a time, a character every given number of seconds.
    /// </summary>
    public class AppearingString
    {
        private string m_text;
        private float m_secondsPerChar;
        private double m_elapsedSeconds;
        private int m_nbShownChars;

        public AppearingString(string a_text, float a_secondsPerChar)
        {
            m_text = a_text;
            m_secondsPerChar = a_secondsPerChar;
        }

        public void update(GameTime a_gameTime)
        {
            m_elapsedSeconds += a_gameTime.ElapsedGameTime.TotalSeconds;
            m_nbShownChars = (int)System.Math.Min(m_text.Length, m_elapsedSeconds / m_secondsPerChar);
        }

        /// <summary>
        /// The part of the text shown so far.
        /// </summary>
        public string ResultString
        {
            get { return m_text.Substring(0, m_nbShownChars); }
        }

        public bool IsDone
        {
            get { return m_nbShownChars == m_text.Length; }
        }
    }
}
