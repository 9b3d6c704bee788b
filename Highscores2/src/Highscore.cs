using System;

namespace Highscores2
{
    /// <summary>
    /// One table entry. The game keeps the stars in Score, the points in Duration and the level in
    /// Completion.
    /// </summary>
    public class Highscore
    {
        public Highscore(DateTime a_date, string a_gamertag, string a_gametype, int a_score, int a_duration, int a_completion, string a_comment)
        {
            m_date = a_date;
            m_gamertag = a_gamertag;
            m_gametype = a_gametype;
            m_score = a_score;
            m_duration = a_duration;
            m_completion = a_completion;
            m_comment = a_comment;
        }

        /// <summary>
        /// A blank entry that a reading Marshal fills in.
        /// </summary>
        internal Highscore()
        {
        }

        public DateTime Date
        {
            get { return m_date; }
        }

        public string Gamertag
        {
            get { return m_gamertag; }
        }

        internal string Gametype
        {
            get { return m_gametype; }
        }

        public int Score
        {
            get { return m_score; }
        }

        public int Duration
        {
            get { return m_duration; }
        }

        public int Completion
        {
            get { return m_completion; }
        }

        /// <summary>
        /// Passes every field by name, so one call either writes or reads the entry.
        /// </summary>
        public void Marshal(Marshal a_marshal)
        {
            a_marshal.Marshal("Date", ref m_date);
            a_marshal.Marshal("Gamertag", ref m_gamertag);
            a_marshal.Marshal("Gametype", ref m_gametype);
            a_marshal.Marshal("Score", ref m_score);
            a_marshal.Marshal("Duration", ref m_duration);
            a_marshal.Marshal("Completion", ref m_completion);
            a_marshal.Marshal("Comment", ref m_comment);
        }

        private DateTime m_date;
        private string m_gamertag;
        private string m_gametype;
        private int m_score;
        private int m_duration;
        private int m_completion;
        private string m_comment;
    }
}
