// Stand-in for Microsoft.Xna.Framework.GamerServices (Xbox profile sign-in and marketplace), which
// MonoGame lacks. One profile is signed in on PlayerIndex.One, named by env BOMBER_GAMERTAG (default
// "Player"), allowed online play and purchases. The marketplace answers unpaid: IsTrialMode stays true
// and ShowMarketplace changes nothing; only a test's own call may switch to the full game and back.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        private static bool ms_fullGameUnlocked = false;

        public static bool IsTrialMode
        {
            get { return !ms_fullGameUnlocked; }
        }

        /// <summary>
        /// There is no store here, so the purchase never happens.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex a_playerIndex)
        {
        }

        /// <summary>
        /// For tests only: true acts as if the game had been bought, false goes back to the trial.
        /// </summary>
        public static void SetFullGameForTest(bool a_full)
        {
            ms_fullGameUnlocked = a_full;
        }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent
        {
            get { return true; }
        }

        public bool AllowOnlineSessions
        {
            get { return true; }
        }
    }

    public abstract class Gamer
    {
        /// <summary>
        /// The gamertag setting is read each time, so a change of BOMBER_GAMERTAG shows at once.
        /// </summary>
        public static IList<SignedInGamer> SignedInGamers
        {
            get
            {
                string gamertag = Environment.GetEnvironmentVariable("BOMBER_GAMERTAG");
                if (string.IsNullOrEmpty(gamertag))
                {
                    gamertag = "Player";
                }
                return new List<SignedInGamer> { new SignedInGamer(PlayerIndex.One, gamertag) }.AsReadOnly();
            }
        }

        public string Gamertag
        {
            get { return m_gamertag; }
        }

        protected string m_gamertag;
    }

    public class SignedInGamer : Gamer
    {
        public SignedInGamer(PlayerIndex a_playerIndex, string a_gamertag)
        {
            m_playerIndex = a_playerIndex;
            m_gamertag = a_gamertag;
        }

        public PlayerIndex PlayerIndex
        {
            get { return m_playerIndex; }
        }

        public GamerPrivileges Privileges
        {
            get { return m_privileges; }
        }

        private PlayerIndex m_playerIndex;
        private GamerPrivileges m_privileges = new GamerPrivileges();
    }
}
