/// <summary>
/// Phases of one game; Update starts a stage only from PRE_GAME_START.
/// </summary>
public enum GameState
{
    PRE_GAME_START,
    STAGE_RUNNING,
    STAGE_OVER,
    GAME_OVER
}
