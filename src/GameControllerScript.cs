using UnityEngine;

/// <summary>
/// The game's flow: a touch starts the first stage, baskets score, a stage that meets its target
/// when its time is over is cleared, and one that doesn't ends the game. The score board reads the
/// GameBean, and reports the time over and the player's choices here.
/// </summary>
public class GameControllerScript : MonoBehaviour
{
    // The scene's score board.
    public PlayerOperation_ScoreManagerScript scoreManager;

    private SQLITECLASS sqlite;
    private GameBean gameBeanObj;
    private int oldBestScore;
    private bool newRecordAchieved;

    void Start()
    {
        sqlite = new SQLITECLASS();
        startNewGame();
    }

    void Update()
    {
        if (gameBeanObj.currentGameState == GameState.PRE_GAME_START && Input.GetMouseButtonDown(0))
        {
            startNextStage();
        }
    }

    private void startNewGame()
    {
        oldBestScore = sqlite.getBestScore();
        newRecordAchieved = false;
        gameBeanObj = new GameBean();
        scoreManager.setGameBean(gameBeanObj);
        scoreManager.SetGameController(this);
    }

    private void startNextStage()
    {
        gameBeanObj.currentStage = gameBeanObj.currentStage + 1;
        gameBeanObj.earlierStagesPoints = gameBeanObj.getTotalAggregatedScore();
        gameBeanObj.currentStagePoints = 0;
        gameBeanObj.countCleanShotCurrentStage = 0;
        gameBeanObj.stageStartTimeFlag = Mathf.CeilToInt(Time.time);
        gameBeanObj.currentGameState = GameState.STAGE_RUNNING;
    }

    /// <summary>
    /// What the ball and hoop report for a basket. Counts only while a stage runs.
    /// </summary>
    public void basketScored(bool cleanShot)
    {
        if (gameBeanObj.currentGameState == GameState.STAGE_RUNNING)
        {
            gameBeanObj.currentStagePoints = gameBeanObj.currentStagePoints + Constants.POINTS_PER_BASKET;
            if (cleanShot)
            {
                gameBeanObj.countCleanShot = gameBeanObj.countCleanShot + 1;
                gameBeanObj.countCleanShotCurrentStage = gameBeanObj.countCleanShotCurrentStage + 1;
            }
        }
    }

    public void stageTimeOver()
    {
        if (gameBeanObj.currentStagePoints >= getTargetPoint(gameBeanObj.currentStage))
        {
            gameBeanObj.currentGameState = GameState.STAGE_OVER;
        }
        else
        {
            endGame();
        }
    }

    private void endGame()
    {
        int total = gameBeanObj.getTotalAggregatedScore();
        if (total > oldBestScore)
        {
            newRecordAchieved = true;
            sqlite.updateBestScore(total);
        }
        sqlite.insertScoreToDB(sqlite.getPlayerName(), total, gameBeanObj.currentStage, gameBeanObj.countCleanShot);
        gameBeanObj.currentGameState = GameState.GAME_OVER;
    }

    public void reactToUserMenuChoice(UserChoice choice)
    {
        if (choice == UserChoice.PLAY_NEXT_STAGE)
        {
            startNextStage();
        }
        else if (choice == UserChoice.FINISH)
        {
            endGame();
        }
        else if (choice == UserChoice.REPLAY)
        {
            startNewGame();
        }
        else if (choice == UserChoice.MENU)
        {
            Application.LoadLevel("MenuScene");
        }
    }

    public int getTargetPoint(int stageNo)
    {
        return stageNo * Constants.TARGET_POINTS_PER_STAGE;
    }

    public int getOldBestScore()
    {
        return oldBestScore;
    }

    public bool getNewRecordAchieved()
    {
        return newRecordAchieved;
    }
}
