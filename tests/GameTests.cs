/*
 * Drives GameHost.run with text commands and asserts on the GUI call lines each frame returns and
 * on rows read back through sql; the last two tests call SQLITECLASS directly. All tests share the
 * one file that getDbPath names.
 */
using System.IO;
using Mono.Data.Sqlite;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its state in statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the scene through the example's host: each test starts on a fresh database built from the
/// shipped schema, and reads what each frame drew.
/// </summary>
public class GameTests : System.IDisposable
{
    public GameTests()
    {
        // installDatabase builds only when no file exists, so this delete makes it rebuild from
        // schema.sql.
        File.Delete(GameHost.getDbPath());
        GameHost.installDatabase();
    }

    public void Dispose()
    {
        File.Delete(GameHost.getDbPath());
    }

    // Runs the statement with its values as parameters, and returns the rows it reads, a line a row.
    private static string sql(string statement, params object[] values)
    {
        SqliteConnection dbConnection = new SqliteConnection("Data Source=" + GameHost.getDbPath());
        dbConnection.Open();
        SqliteCommand command = new SqliteCommand(statement, dbConnection);
        foreach (object value in values)
        {
            // Unnamed parameters fill the ? marks in order, so the values must follow the
            // statement's placeholders.
            command.Parameters.Add(new SqliteParameter { Value = value });
        }
        SqliteDataReader reader = command.ExecuteReader();
        string rows = "";
        while (reader.Read())
        {
            for (int i = 0; i < reader.FieldCount; i++)
            {
                // Columns are joined by | and each row ends in a newline; a NULL reads as DBNull,
                // which prints empty, as in PLAYER|2||1|1.
                rows += reader[i] + (i + 1 < reader.FieldCount ? "|" : "\n");
            }
        }
        reader.Close();
        dbConnection.Close();
        return rows;
    }

    [Fact]
    public void preGameBoardShowsStageZeroTheBestScoreAndTheFullSpan()
    {
        // Set before the host is built, since Start reads the best score only once, into
        // oldBestScore.
        sql("UPDATE tbl_current_selection SET best_score = ?", 12);
        GameHost host = new GameHost();
        // A touch without its Y is no command, so no frame runs and no stage starts.
        Assert.Equal(GameHost.COMMANDS + "\n", host.run("tap 240"));
        // wait 0 runs a frame with no touch and no clock change, so the game stays before its
        // first stage.
        string drawn = host.run("wait 0");
        Assert.Contains("Label 75,5,80,35 0\n", drawn);
        Assert.Contains("Label 75,38,80,35  - \n", drawn);
        Assert.Contains("Label 245,5,80,35 12\n", drawn);
        Assert.Contains("Label 412,36,80,35 30.0\n", drawn);
    }

    [Fact]
    public void runningClockCountsTheTenthsNineDownToZero()
    {
        GameHost host = new GameHost();
        Assert.Contains("Label 412,36,80,35 30.0\n", host.run("tap 240 400"));
        // Time left is cut to tenths, not rounded: 30 - 0.05 = 29.95 shows 29.9.
        Assert.Contains("Label 412,36,80,35 29.9\n", host.run("wait 0.05"));
        // At 0.85 seconds 29.15 is left and shows 29.1; after that, 29.05 shows 29.0 and 28.95
        // shows 28.9.
        Assert.Contains("Label 412,36,80,35 29.1\n", host.run("wait 0.8"));
        Assert.Contains("Label 412,36,80,35 29.0\n", host.run("wait 0.1"));
        Assert.Contains("Label 412,36,80,35 28.9\n", host.run("wait 0.1"));
    }

    [Fact]
    public void clearedStageShowsTheTotalAndItsButtonStartsStageTwo()
    {
        GameHost host = new GameHost();
        host.run("tap 240 400");
        // With the next basket this makes 4 points, exactly stage 1's target of 1 * 4.
        host.run("basket");
        host.run("basket clean");
        // The clean shot's bonus: 30 + 5 - 31 seconds are left.
        Assert.Contains("Label 412,36,80,35 04.", host.run("wait 31"));
        // At 35 seconds the stage's time is over with 4 points, which meets the target, so the
        // stage is cleared.
        host.run("wait 4");
        Assert.Contains("CURRENT SCORE - 4\n", host.run("wait 0"));
        host.run("tap 137 555");
        string drawn = host.run("wait 0");
        // Stage 2 shows its target of 2 * 4 = 8, stage 1's 4 points carried in
        // earlierStagesPoints, and a fresh 30-second clock.
        Assert.Contains("Label 75,5,80,35 2\n", drawn);
        Assert.Contains("Label 75,38,80,35 8\n", drawn);
        Assert.Contains("Label 322,36,80,35 4\n", drawn);
        Assert.Contains("Label 412,36,80,35 30.", drawn);
    }

    [Theory]
    [InlineData(0, " GAME OVER \n NEW PERSONAL RECORD! \n YOUR TOTAL SCORE - 2\n")]
    [InlineData(2, " GAME OVER \n YOUR TOTAL SCORE - 2\n")]
    public void gameOverStoresTheScoreAndARecordBestOnly(int oldBest, string message)
    {
        sql("UPDATE tbl_current_selection SET best_score = ?", oldBest);
        GameHost host = new GameHost();
        host.run("tap 240 400");
        host.run("basket clean");
        host.run("wait 35");
        // A total of 2 beats an old best of 0 but not one of 2, since endGame needs strictly more.
        Assert.Contains("Label 70,395,420,150 " + message, host.run("wait 0"));
        Assert.Equal("PLAYER|2||1|1\n", sql("SELECT * FROM tbl_score"));
        // The best ends at 2 either way: written when beaten, left alone when equal.
        Assert.Equal("2\n", sql("SELECT best_score FROM tbl_current_selection"));
    }

    [Fact]
    public void finishReplayAndMenuButtons()
    {
        GameHost host = new GameHost();
        host.run("tap 240 400");
        host.run("basket");
        host.run("basket");
        host.run("wait 30");
        host.run("wait 0");
        host.run("tap 347 555");
        Assert.Contains("NEW PERSONAL RECORD! \n YOUR TOTAL SCORE - 4\n", host.run("wait 0"));
        // On the game over board 137,555 replays: startNewGame rereads the best, now 4, and goes
        // back to stage 0.
        host.run("tap 137 555");
        string drawn = host.run("wait 0");
        Assert.Contains("Label 75,5,80,35 0\n", drawn);
        Assert.Contains("Label 245,5,80,35 4\n", drawn);
        Assert.DoesNotContain("GAME OVER", drawn);
        host.run("tap 240 400");
        host.run("wait 30");
        // Here 347,555 is the menu button; LoadLevel only records the scene name.
        host.run("tap 347 555");
        Assert.Equal("MenuScene", Application.loadedLevelName);
    }

    [Theory]
    [InlineData("board 137 555", 1)]
    [InlineData("board 347 555", 0)]
    [InlineData("board", -1)]
    public void scoreBoardUIGameFinishedBoardReturnsTheButtonTouched(string command, int returned)
    {
        // A bare board command sets no touch, so -1 is the result with no button hit; 1 and 0 come
        // from the two touched spots.
        Assert.EndsWith("returned " + returned + "\n", new GameHost().run(command));
    }

    [Fact]
    public void sqliteClassWithoutTablesReadsNothingAndWritesNothing()
    {
        File.Delete(GameHost.getDbPath());
        SQLITECLASS sqlite = new SQLITECLASS();
        sqlite.updateBestScore(5);
        sqlite.insertScoreToDB("PLAYER", 5, 1, 0);
        Assert.Equal("", sqlite.getPlayerName());
        Assert.Equal(0, sqlite.getBestScore());
    }

    [Fact]
    public void sqliteClassReadsABestScoreBeyondInt16()
    {
        // 40000 is past Int16's 32767, so the read must not narrow the value to a short.
        sql("UPDATE tbl_current_selection SET best_score = ?", 40000);
        Assert.Equal(40000, new SQLITECLASS().getBestScore());
    }
}
