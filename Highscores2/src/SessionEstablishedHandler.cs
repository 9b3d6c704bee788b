/*
 * Delegate signature for handlers taking a sender object and SessionEstablishedEventArgs.
 */
namespace Highscores2
{
    public delegate void SessionEstablishedHandler(object sender, SessionEstablishedEventArgs e);
}
