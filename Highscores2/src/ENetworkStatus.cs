namespace Highscores2
{
    public enum ENetworkStatus
    {
        /// <summary>
        /// The score goes to the local table only.
        /// </summary>
        LOCAL_ONLY,
        /// <summary>
        /// The gamer may play online, so the score also goes to the online table.
        /// </summary>
        ONLINE
    }
}
