// Stand-in for Microsoft.Xna.Framework.Net (Xbox Live network sessions), which MonoGame lacks. There is
// no Live service here: the gamer and packet types only name PacketFunc's parameters, and a session
// search finds no session.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Xna.Framework.Net
{
    public class NetworkGamer
    {
    }

    public class LocalNetworkGamer : NetworkGamer
    {
    }

    public class PacketReader
    {
    }

    public enum NetworkSessionType
    {
        PlayerMatch
    }

    /// <summary>
    /// Custom search values, e.g. the kind of session wanted.
    /// </summary>
    public class NetworkSessionProperties
    {
        private int?[] m_values = new int?[8];

        public int? this[int a_index]
        {
            get { return m_values[a_index]; }
            set { m_values[a_index] = value; }
        }
    }

    public class AvailableNetworkSession
    {
    }

    public class AvailableNetworkSessionCollection : ReadOnlyCollection<AvailableNetworkSession>
    {
        public AvailableNetworkSessionCollection(IList<AvailableNetworkSession> a_sessions) : base(a_sessions)
        {
        }
    }

    public static class NetworkSession
    {
        /// <summary>
        /// Without a Live service no session is ever found.
        /// </summary>
        public static AvailableNetworkSessionCollection Find(NetworkSessionType a_sessionType, int a_maxLocalGamers, NetworkSessionProperties a_searchProperties)
        {
            return new AvailableNetworkSessionCollection(new List<AvailableNetworkSession>());
        }
    }
}
