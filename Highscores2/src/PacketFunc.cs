/*
 * Callback signature taking a local gamer, a PacketReader, the sending gamer and a byte type.
 */
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework;

namespace Highscores2
{
    public delegate void PacketFunc(LocalNetworkGamer player, PacketReader reader, NetworkGamer sender, byte type);
}
