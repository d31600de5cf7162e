/// <summary>
/// Game state changes: start, pause, resume, game over, player found.
/// </summary>
public enum GameStateEvent
{
    GameStarted,
    GamePaused,
    GameResumed,
    GameOver,
    PlayerFound
}
