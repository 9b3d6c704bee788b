/*
 * Delegate signature for handlers taking a sender object and HighscoreEventArgs data.
 */
namespace Highscores2
{
    public delegate void HighscoreEventHandler(object sender, HighscoreEventArgs e);
}
