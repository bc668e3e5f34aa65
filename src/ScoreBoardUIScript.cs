/*
 * Draws a scaled score board texture in OnGUI and offers public label and message-board helpers
 * for other scripts. Each helper sets the 480x800 scaling matrix itself, and each must be called
 * during an OnGUI pass for the GUI calls to work. drawGameFinishedMsgBoard reports clicks as 1 for
 * replay, 0 for menu and -1 for none.
 */
using UnityEngine;

public class ScoreBoardUIScript : MonoBehaviour
{
    // Styles etc
    public GUISkin largeUISkin;
    public GUISkin gameSTAGE_OVERSkin;
    public Texture scoreBoard;

    public Texture gameFinishedTexture;
    public Texture replayTexture;
    public Texture menuTexture;

    public ScoreBoardUIScript()
    {
    }

    private void EnterTheMatrix()
    {
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / 480.0f, Screen.height / 800.0f, 1));
    }

    // Use this for initialization
    void Start()
    {
    }


    // Update is called once per frame
    void Update()
    {
    }

    // Update is called on every frame
    void OnGUI()
    {
        EnterTheMatrix();
        GUI.DrawTexture(new Rect(5, 5, 470, 128), scoreBoard);
    }


    public void drawGameData(Rect aPos, string someText)
    {
        // Setting the matrix here makes aPos mean 480x800 design units no matter which script's
        // OnGUI calls this.
        EnterTheMatrix();
        if (largeUISkin)
        {
            GUI.skin = largeUISkin;
        }
        GUI.Label(aPos, someText);
    }

    public void drawGameStageOverLabel(Rect aPos, string someText)
    {
        EnterTheMatrix();
        if (gameSTAGE_OVERSkin)
        {
            GUI.skin = gameSTAGE_OVERSkin;
        }
        GUI.Label(aPos, someText);
    }

    public int drawGameFinishedMsgBoard(string displayMsg)
    {
        EnterTheMatrix();
        GUI.DrawTexture(new Rect(30, 200, 420, 450), gameFinishedTexture);
        // This call resets the same matrix, so any transform the caller set before it is replaced.
        drawGameStageOverLabel(new Rect(40, 400, 400, 100), displayMsg);

        if (GUI.Button(new Rect(60, 520, 150, 70), replayTexture))
        {
            return 1;
        }

        if (GUI.Button(new Rect(270, 520, 150, 70), menuTexture))
        {
            return 0;
        }
        // Returned on every frame without a click, so callers must check for -1 before acting.
        return -1;
    }
}
