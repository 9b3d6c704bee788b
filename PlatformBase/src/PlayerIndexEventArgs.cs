using System;
using Microsoft.Xna.Framework;

namespace Base
{
    /// <summary>
    /// Event arguments naming the player who raised a menu or message box event.
    /// </summary>
    public class PlayerIndexEventArgs : EventArgs
    {
        PlayerIndex m_playerIndex;

        public PlayerIndexEventArgs(PlayerIndex a_playerIndex)
        {
            m_playerIndex = a_playerIndex;
        }

        public PlayerIndex PlayerIndex
        {
            get { return m_playerIndex; }
        }
    }
}
