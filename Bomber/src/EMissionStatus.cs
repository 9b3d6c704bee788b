/// <summary>
/// Three outcomes a mission can end with: Fail, Success or GameOver.
/// </summary>
public enum EMissionStatus
{
    Fail,
    Success,
    GameOver
}
