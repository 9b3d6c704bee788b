/*
 * Four session kinds: none, highscores only, game only, or highscores and game together.
 */
namespace Highscores2
{
    public enum SessionType
    {
        None,
        HighscoresOnly,
        GameOnly,
        HighscoresAndGame
    }
}
