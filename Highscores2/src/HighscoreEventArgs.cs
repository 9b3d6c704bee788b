using System;

namespace Highscores2
{
    /// <summary>
    /// Carries the score that entered the online table.
    /// </summary>
    public class HighscoreEventArgs : EventArgs
    {
        public HighscoreEventArgs(Highscore a_highscore)
        {
            m_highscore = a_highscore;
        }

        public Highscore Highscore
        {
            get { return m_highscore; }
        }

        private Highscore m_highscore;
    }

    public class SessionEstablishedEventArgs : EventArgs
    {
    }
}
