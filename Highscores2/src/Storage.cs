using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;

namespace Highscores2
{
    /// <summary>
    /// Keeps the local and the online score tables, best first by Duration (the points), and saves
    /// them as XML in the data folder. One instance, made by AttachInternal.
    /// </summary>
    public class Storage : GameComponent
    {
        public const int MaxHighscoresPerGametypeLocal = 20;
        public const int MaxHighscoresPerGametypeOnline = 50;

        private const string mc_fileName = "highscores.xml";

        private static Storage ms_instance;

        protected List<Highscore> onlineHighscores = new List<Highscore>();
        private List<Highscore> m_localHighscores = new List<Highscore>();
        private bool m_autosave;
        private bool m_sessionSearched;
        private string m_networkStatusText = "Highscores sharing off";

        /// <summary>
        /// Raised after a score went into the online table.
        /// </summary>
        public event HighscoreEventHandler NewOnlineHighscoreFound;

        /// <summary>
        /// The component is added to the game by AttachInternal; it needs no game of its own.
        /// </summary>
        public Storage() : base(null)
        {
        }

        public static Storage Instance
        {
            get { return ms_instance; }
        }

        /// <summary>
        /// BOMBER_DATA_DIR if set, else $XDG_DATA_HOME/Bomber, else ~/.local/share/Bomber; read each time.
        /// </summary>
        public static string DataFolder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("BOMBER_DATA_DIR");
                if (!string.IsNullOrEmpty(folder))
                {
                    return folder;
                }
                string dataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
                if (string.IsNullOrEmpty(dataHome))
                {
                    dataHome = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share");
                }
                return Path.Combine(dataHome, "Bomber");
            }
        }

        /// <summary>
        /// Set by the game: whether sharing scores with other consoles may look for a session now.
        /// </summary>
        public Func<bool> SessionCreationAllowed { get; set; }

        public string NetworkStatusText
        {
            get { return m_networkStatusText; }
        }

        /// <summary>
        /// Makes the instance with the factory, loads the saved tables and adds it to the game's
        /// components (tests attach without a game).
        /// </summary>
        public static Storage AttachInternal(Game game, bool autosave, Func<Storage> factory)
        {
            ms_instance = factory();
            ms_instance.m_autosave = autosave;
            ms_instance.Load();
            if (game != null)
            {
                game.Components.Add(ms_instance);
            }
            return ms_instance;
        }

        /// <summary>
        /// Seeds the online table when none was saved; this base has no default scores.
        /// </summary>
        protected virtual void LoadDefaultOnlineScores()
        {
        }

        /// <summary>
        /// The gamertag of the profile signed in on that player index, and whether it may play online.
        /// </summary>
        public static void GetGamerAndNetworkInfo(PlayerIndex a_playerIndex, out string a_name, out ENetworkStatus a_networkStatus)
        {
            a_name = "";
            a_networkStatus = ENetworkStatus.LOCAL_ONLY;
            foreach (SignedInGamer gamer in Gamer.SignedInGamers)
            {
                if (gamer.PlayerIndex == a_playerIndex)
                {
                    a_name = gamer.Gamertag;
                    if (gamer.Privileges.AllowOnlineSessions)
                    {
                        a_networkStatus = ENetworkStatus.ONLINE;
                    }
                }
            }
        }

        public void AddHighscore(Highscore a_highscore, ENetworkStatus a_networkStatus)
        {
            Insert(m_localHighscores, a_highscore, MaxHighscoresPerGametypeLocal);
            if (a_networkStatus == ENetworkStatus.ONLINE)
            {
                Insert(onlineHighscores, a_highscore, MaxHighscoresPerGametypeOnline);
                if (NewOnlineHighscoreFound != null)
                {
                    NewOnlineHighscoreFound(this, new HighscoreEventArgs(a_highscore));
                }
            }
            if (m_autosave)
            {
                StartSaving();
            }
        }

        /// <summary>
        /// The local table best first, at most a_max entries; a null filter matches all.
        /// </summary>
        public Highscore[] QueryLocalHighscores(string a_gamertag, string a_gametype, DateTime? a_since, int? a_score, int? a_completion, int a_max)
        {
            return Query(m_localHighscores, a_gamertag, a_gametype, a_since, a_score, a_completion, a_max);
        }

        public Highscore[] QueryOnlineHighscores(string a_gamertag, string a_gametype, DateTime? a_since, int? a_score, int? a_completion, int a_max)
        {
            return Query(onlineHighscores, a_gamertag, a_gametype, a_since, a_score, a_completion, a_max);
        }

        /// <summary>
        /// Writes both tables at once.
        /// </summary>
        public void StartSaving()
        {
            XElement root = new XElement("Highscores", WriteTable("Local", m_localHighscores), WriteTable("Online", onlineHighscores));
            Directory.CreateDirectory(DataFolder);
            root.Save(Path.Combine(DataFolder, mc_fileName));
        }

        /// <summary>
        /// While the game allows it, looks once for a session to share scores with; the status text
        /// tells the outcome.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (SessionCreationAllowed != null && SessionCreationAllowed())
            {
                if (!m_sessionSearched)
                {
                    NetworkSessionProperties properties = new NetworkSessionProperties();
                    properties[0] = (int)SessionType.HighscoresOnly;
                    AvailableNetworkSessionCollection sessions = NetworkSession.Find(NetworkSessionType.PlayerMatch, 1, properties);
                    m_networkStatusText = "Highscores sessions found: " + sessions.Count;
                    m_sessionSearched = true;
                }
            }
            else
            {
                m_networkStatusText = "Highscores sharing off";
                m_sessionSearched = false;
            }
            base.Update(gameTime);
        }

        private void Load()
        {
            string path = Path.Combine(DataFolder, mc_fileName);
            if (File.Exists(path))
            {
                XElement root = XElement.Load(path);
                ReadTable(root.Element("Local"), m_localHighscores, MaxHighscoresPerGametypeLocal);
                ReadTable(root.Element("Online"), onlineHighscores, MaxHighscoresPerGametypeOnline);
            }
            else
            {
                LoadDefaultOnlineScores();
                List<Highscore> seeded = new List<Highscore>(onlineHighscores);
                onlineHighscores.Clear();
                foreach (Highscore highscore in seeded)
                {
                    Insert(onlineHighscores, highscore, MaxHighscoresPerGametypeOnline);
                }
            }
        }

        private static void ReadTable(XElement a_table, List<Highscore> a_highscores, int a_max)
        {
            foreach (XElement element in a_table.Elements("Highscore"))
            {
                Highscore highscore = new Highscore();
                highscore.Marshal(new XmlReadMarshal(element));
                Insert(a_highscores, highscore, a_max);
            }
        }

        private static XElement WriteTable(string a_name, List<Highscore> a_highscores)
        {
            XElement table = new XElement(a_name);
            lock (a_highscores)
            {
                foreach (Highscore highscore in a_highscores)
                {
                    XElement element = new XElement("Highscore");
                    highscore.Marshal(new XmlWriteMarshal(element));
                    table.Add(element);
                }
            }
            return table;
        }

        /// <summary>
        /// Puts the score after those with as many points or more, then drops the scores of its game
        /// type beyond a_max.
        /// </summary>
        private static void Insert(List<Highscore> a_highscores, Highscore a_highscore, int a_max)
        {
            lock (a_highscores)
            {
                int index = a_highscores.FindIndex(h => h.Duration < a_highscore.Duration);
                a_highscores.Insert(index < 0 ? a_highscores.Count : index, a_highscore);
                List<Highscore> sameType = a_highscores.FindAll(h => h.Gametype == a_highscore.Gametype);
                for (int i = a_max; i < sameType.Count; i++)
                {
                    a_highscores.Remove(sameType[i]);
                }
            }
        }

        private static Highscore[] Query(List<Highscore> a_highscores, string a_gamertag, string a_gametype, DateTime? a_since, int? a_score, int? a_completion, int a_max)
        {
            lock (a_highscores)
            {
                List<Highscore> found = a_highscores.FindAll(h =>
                    (a_gamertag == null || h.Gamertag == a_gamertag) &&
                    (a_gametype == null || h.Gametype == a_gametype) &&
                    (a_since == null || h.Date >= a_since.Value) &&
                    (a_score == null || h.Score == a_score.Value) &&
                    (a_completion == null || h.Completion == a_completion.Value));
                if (found.Count > a_max)
                {
                    found.RemoveRange(a_max, found.Count - a_max);
                }
                return found.ToArray();
            }
        }
    }
}
