/*
 * Draws the in-game score board and the end-of-stage and end-of-game message boards with Unity's
 * immediate-mode GUI, laid out in a 480x800 reference space that is scaled to the screen. OnGUI
 * reads the current state, stage, score and clean-shot count from the GameBean given through
 * setGameBean. It asks the GameControllerScript given through SetGameController for the target,
 * old best score and record flag, and reports time-outs and button choices back to it. The
 * controller must be set whenever a bean is set, because it is used without a null check. The
 * countdown is recomputed every frame from Time.time rather than kept in a field.
 */
using UnityEngine;

public class PlayerOperation_ScoreManagerScript : MonoBehaviour
{
    /// <summary>
    /// Set only through SetGameController, and dereferenced in OnGUI as soon as gameBeanObj is
    /// non-null.
    /// </summary>
    private GameControllerScript gameControl;
    /// <summary>
    /// Null until setGameBean is called, and until then OnGUI draws only the bare board texture.
    /// </summary>
    private GameBean gameBeanObj;
    private GUISkin commonGuiSkin;
    private GUISkin scoreGuiSkin;
    private GUISkin timerGuiSkin;
    private GUISkin cleanShotGuiSkin;
    private Texture2D scoreBoard;
    private Texture2D stageFinishedTexture;
    private Texture2D nextStageBtnTexture;
    private Texture2D finishBtnTexture;
    private Texture2D gameFinishedTexture;
    private Texture2D replayBtnTexture;
    private Texture2D menuBtnTexture;

    public PlayerOperation_ScoreManagerScript()
    {
    }

    public void setGameBean(GameBean bean)
    {
        gameBeanObj = bean;
    }


    private void EnterTheMatrix()
    {
        // Maps the 480x800 design coordinates to the real screen; on a 960x1600 screen both
        // factors are 2, so Rect(5, 5, 477, 69) covers 10,10 to 964,148.
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / 480.0f, Screen.height / 800.0f, 1));
    }

    // Use this for initialization
    void Start()
    {
        // Resources.Load returns null when an asset is missing, and the label helpers below then
        // keep whatever skin was already active.
        commonGuiSkin = Resources.Load("COMMON_GUI_SKIN") as GUISkin;
        scoreGuiSkin = Resources.Load("SCORE_GUI_SKIN") as GUISkin;
        timerGuiSkin = Resources.Load("TIMER_GUI_SKIN") as GUISkin;
        cleanShotGuiSkin = Resources.Load("CleanShot_GUI_SKIN") as GUISkin;

        scoreBoard = Resources.Load("TEX_SCOREBOARD") as Texture2D;
        stageFinishedTexture = Resources.Load("TEX_STAGE_FINISHED") as Texture2D;
        gameFinishedTexture = Resources.Load("TEX_GAME_FINISHED") as Texture2D;
        nextStageBtnTexture = Resources.Load("TEX_NEXTSTAGE_BTN") as Texture2D;
        finishBtnTexture = Resources.Load("TEX_FINISH_BTN") as Texture2D;
        replayBtnTexture = Resources.Load("TEX_REPLAY_BTN") as Texture2D;
        menuBtnTexture = Resources.Load("TEX_MENU_BTN") as Texture2D;

    }


    // Update is called on every frame need to display scoreboard, stageMessageboard
    void OnGUI()
    {
        EnterTheMatrix();

        GUI.DrawTexture(new Rect(5, 5, 477, 69), scoreBoard);

        // Stays NONE in PRE_GAME_START and STAGE_RUNNING, and on any frame where no button is
        // clicked.
        UserChoice playerChoice = UserChoice.NONE;
        if (gameBeanObj != null)
        {
            if (gameBeanObj.currentGameState == GameState.PRE_GAME_START)
            {
                //write the score board
                writeScoreBoard(getStageTimeSpan(gameBeanObj.currentStage));
            }
            else if (gameBeanObj.currentGameState == GameState.STAGE_RUNNING)
            {
                // Remaining seconds are the stage span plus the bonus time earned by clean shots,
                // minus elapsed seconds rounded up. For example, with a 60 second span, a bonus of
                // 5, two clean shots, a start flag of 100 and a Time.time of 130.2, the result is
                // 60 + 10 - (131 - 100) = 39.
                int timeLeft = getStageTimeSpan(gameBeanObj.currentStage) + gameBeanObj.countCleanShotCurrentStage * Constants.BONUS_TIME - (Mathf.CeilToInt(Time.time) - gameBeanObj.stageStartTimeFlag);
                // stageTimeOver runs on every frame that still finds the state STAGE_RUNNING with
                // no time left, and the clamp keeps the timer from showing a negative value.
                if (timeLeft <= 0)
                {
                    gameControl.stageTimeOver();
                    timeLeft = 0;
                }
                //write the score board
                writeScoreBoard(timeLeft);
            }
            else if (gameBeanObj.currentGameState == GameState.STAGE_OVER)
            {
                //write the score board
                writeScoreBoard(0);
                //Stage Finished display Stage Message Board
                playerChoice = drawStageFinishedMsgBoard(" CONGRATULATION!\n STAGE CLEARED! \n CURRENT SCORE - " + gameBeanObj.getTotalAggregatedScore() + "\n PLAY NEXT STAGE");
            }
            else if (gameBeanObj.currentGameState == GameState.GAME_OVER)
            {
                //Game Finished Display Game Finished Message Board
                writeScoreBoard(0);
                if (gameControl.getNewRecordAchieved())
                {
                    playerChoice = drawGameFinishedMsgBoard(" GAME OVER \n NEW PERSONAL RECORD! \n YOUR TOTAL SCORE - " + gameBeanObj.getTotalAggregatedScore());
                }
                else
                {
                    playerChoice = drawGameFinishedMsgBoard(" GAME OVER \n YOUR TOTAL SCORE - " + gameBeanObj.getTotalAggregatedScore());
                }
            }
            // Called on every frame once a bean is set, including with NONE, so the controller
            // must ignore NONE.
            gameControl.reactToUserMenuChoice(playerChoice);
        }
    }

    private void writeScoreBoard(int timeLeft)
    {
        // Stage & Timer
        drawPinkLabel(new Rect(75, 5, 80, 35), gameBeanObj.currentStage.ToString());
        // A target of 0 is shown as a dash instead of a number.
        int targetPoint = gameControl.getTargetPoint(gameBeanObj.currentStage);
        if (targetPoint == 0)
        {
            drawPinkLabel(new Rect(75, 38, 80, 35), " - ");
        }
        else
        {
            drawPinkLabel(new Rect(75, 38, 80, 35), targetPoint.ToString());
        }

        drawScoreLabel(new Rect(322, 36, 80, 35), gameBeanObj.getTotalAggregatedScore().ToString());
        drawYellowLabel(new Rect(245, 5, 80, 35), gameControl.getOldBestScore().ToString());
        drawYellowLabel(new Rect(245, 38, 80, 35), gameBeanObj.countCleanShot.ToString());
        // Pads single-digit seconds to two digits, so 7 seconds with a tenths digit of 3 shows as
        // "07.3".
        if (timeLeft < 10)
        {
            drawTimerLabel(new Rect(412, 36, 80, 35), "0" + timeLeft.ToString() + "."+ FormatFractionTime());
        }
        else
        {
            drawTimerLabel(new Rect(412, 36, 80, 35), timeLeft.ToString() + "."+  FormatFractionTime());
        }
    }

    private string FormatFractionTime()
    {
        if (gameBeanObj.currentGameState == GameState.STAGE_RUNNING)
        {
            // The tenths digit counts 9 down to 0 within each second. At Time.time 12.34, ceil(123.4) =
            // 124, 124 % 10 = 4, and (10 - 4) % 10 gives 6; at a whole second it gives 0.
            int time = Mathf.CeilToInt(Time.time*10);
            time = time % 10;
            return ((10 - time) % 10).ToString();
        }
        // Outside STAGE_RUNNING the tenths digit is fixed, so the over states show "00.0" and
        // PRE_GAME_START shows the full span followed by ".0".
        return "0";

    }

    /// <summary>
    /// GUI.skin stays in effect for later GUI calls, so if a skin failed to load, the label falls
    /// back to the skin set by the previous helper.
    /// </summary>
    private void drawYellowLabel(Rect aPos, string someText)
    {
        if (commonGuiSkin)
        {
            GUI.skin = commonGuiSkin;
        }
        GUI.Label(aPos, someText);
    }

    private void drawPinkLabel(Rect aPos, string someText)
    {
        if (cleanShotGuiSkin)
        {
            GUI.skin = cleanShotGuiSkin;
        }
        GUI.Label(aPos, someText);
    }

    private void drawScoreLabel(Rect aPos, string someText)
    {
        if (scoreGuiSkin)
        {
            GUI.skin = scoreGuiSkin;
        }
        GUI.Label(aPos, someText);
    }

    private void drawTimerLabel(Rect aPos, string someText)
    {
        if (timerGuiSkin)
        {
            GUI.skin = timerGuiSkin;
        }
        GUI.Label(aPos, someText);
    }

    /// <summary>
    /// GUI.Button is true only on the frame of the click. Because the first button returns early,
    /// the second button is not drawn on that frame.
    /// </summary>
    private UserChoice drawStageFinishedMsgBoard(string displayMsg)
    {
        GUI.DrawTexture(new Rect(30, 250, 420, 450), stageFinishedTexture);
        drawScoreLabel(new Rect(40, 380, 420, 150), displayMsg);
        if (GUI.Button(new Rect(60, 520, 155, 70), nextStageBtnTexture))
        {
            return UserChoice.PLAY_NEXT_STAGE;
        }

        if (GUI.Button(new Rect(270, 520, 155, 70), finishBtnTexture))
        {
            return UserChoice.FINISH;
        }

        return UserChoice.NONE;
    }

    /// <summary>
    /// Mirrors the stage board with the game-finished texture, the timer skin for the message, and
    /// REPLAY or MENU as the choices.
    /// </summary>
    private UserChoice drawGameFinishedMsgBoard(string displayMsg)
    {
        GUI.DrawTexture(new Rect(30, 250, 420, 450), gameFinishedTexture);
        drawTimerLabel(new Rect(70, 395, 420, 150), displayMsg);

        if (GUI.Button(new Rect(60, 520, 155, 70), replayBtnTexture))
        {
            return UserChoice.REPLAY;
        }

        if (GUI.Button(new Rect(270, 520, 155, 70), menuBtnTexture))
        {
            return UserChoice.MENU;
        }
        return UserChoice.NONE;
    }


    public void SetGameController(GameControllerScript theControl)
    {
        gameControl = theControl;
    }

    /// <summary>
    /// Stage 7 gets the 6 to 10 span and stage 18 the 16 to 20 span, while 1 to 5 and any number
    /// below 1 or above 20 keep the 1 to 5 span.
    /// </summary>
    private int getStageTimeSpan(int stageNo)
    {
        int timerSpan = Constants.GAME_SPAN_STAGE_1TO5;
        if (stageNo >= 6 && stageNo <= 10)
        {
            timerSpan = Constants.GAME_SPAN_STAGE_6TO10;
        }
        else if (stageNo >= 11 && stageNo <= 15)
        {
            timerSpan = Constants.GAME_SPAN_STAGE_11TO15;
        }
        else if (stageNo >= 16 && stageNo <= 20)
        {
            timerSpan = Constants.GAME_SPAN_STAGE_16TO20;
        }
        return timerSpan;
    }
}
