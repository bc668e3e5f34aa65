using System;
using System.IO;
using System.Reflection;
using Mono.Data.Sqlite;
using UnityEngine;

/// <summary>
/// Does the engine's part for the game scene: puts the database in place, joins the scripts as the
/// scene does, and runs one frame for each command.
/// </summary>
public class GameHost
{
    public const string COMMANDS = "commands: tap X Y | wait S | basket | basket clean | board | board X Y";

    public PlayerOperation_ScoreManagerScript scoreManager;
    public GameControllerScript gameControl;
    public ScoreBoardUIScript scoreBoardUI;

    public static string getDbPath()
    {
        return (string)typeof(SQLITECLASS).GetField("db_path", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(new SQLITECLASS());
    }

    /// <summary>
    /// Builds the database from the shipped schema when none is there yet, as installing the game would.
    /// </summary>
    public static void installDatabase()
    {
        string dbPath = getDbPath();
        if (!File.Exists(dbPath))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(dbPath));
            SqliteConnection dbConnection = new SqliteConnection("Data Source=" + dbPath);
            dbConnection.Open();
            new SqliteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql")), dbConnection).ExecuteNonQuery();
            dbConnection.Close();
        }
    }

    public GameHost()
    {
        Screen.width = 480;
        Screen.height = 800;
        Time.time = 0;
        scoreManager = new PlayerOperation_ScoreManagerScript();
        gameControl = new GameControllerScript();
        gameControl.scoreManager = scoreManager;
        scoreManager.SendMessage("Start");
        gameControl.SendMessage("Start");
        // As the inspector sets them.
        scoreBoardUI = new ScoreBoardUIScript();
        scoreBoardUI.scoreBoard = Resources.Load("TEX_SCOREBOARD") as Texture;
        scoreBoardUI.gameFinishedTexture = Resources.Load("TEX_GAME_FINISHED") as Texture;
        scoreBoardUI.replayTexture = Resources.Load("TEX_REPLAY_BTN") as Texture;
        scoreBoardUI.menuTexture = Resources.Load("TEX_MENU_BTN") as Texture;
    }

    /// <summary>
    /// Runs one command: a frame of Update and the score board's OnGUI pass, and returns what the
    /// pass drew, a line a call. A line that is no command returns COMMANDS and runs no frame.
    /// </summary>
    public string run(string line)
    {
        string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        float x = 0, y = 0, seconds;
        bool touch = words.Length == 3 && float.TryParse(words[1], out x) && float.TryParse(words[2], out y);
        if (command == "wait" && words.Length == 2 && float.TryParse(words[1], out seconds))
        {
            Time.time = Time.time + seconds;
        }
        else if (command == "basket" && (words.Length == 1 || words.Length == 2 && words[1] == "clean"))
        {
            gameControl.basketScored(words.Length == 2);
        }
        else if (!(command == "tap" && touch || command == "board" && (touch || words.Length == 1)))
        {
            return COMMANDS + "\n";
        }

        Input.mousePosition = new Vector3(x, Screen.height - y, 0);
        Input.mouseButtonDown = touch;
        GUI.calls.Clear();
        gameControl.SendMessage("Update");
        scoreManager.SendMessage("OnGUI");
        string returned = "";
        if (command == "board")
        {
            scoreBoardUI.SendMessage("OnGUI");
            scoreBoardUI.drawGameData(new Rect(20, 150, 200, 40), "BOARD");
            returned = "returned " + scoreBoardUI.drawGameFinishedMsgBoard(" GAME OVER ") + "\n";
        }
        Input.mouseButtonDown = false;
        return string.Join("\n", GUI.calls) + "\n" + returned;
    }

    public static void Main()
    {
        installDatabase();
        Console.WriteLine("database: " + getDbPath());
        Console.WriteLine(COMMANDS);
        GameHost host = new GameHost();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.Write(host.run(line));
        }
    }
}
