/// <summary>
/// One game's state, kept by GameControllerScript and read by the score board.
/// </summary>
public class GameBean
{
    public GameState currentGameState = GameState.PRE_GAME_START;
    // 0 before the first stage.
    public int currentStage;
    // Mathf.CeilToInt(Time.time) when the current stage started.
    public int stageStartTimeFlag;
    public int countCleanShot;
    public int countCleanShotCurrentStage;
    public int currentStagePoints;
    public int earlierStagesPoints;

    public int getTotalAggregatedScore()
    {
        return earlierStagesPoints + currentStagePoints;
    }
}
