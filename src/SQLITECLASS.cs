/*
 * Reads and writes a fixed on-device SQLite file through Mono.Data.Sqlite. Each method opens its
 * own connection, runs one statement and closes the connection in finally, so no connection is
 * shared between calls. Reads use only the first row of tbl_current_selection. Errors are logged
 * with Debug.Log and swallowed, so the callers see an empty name, a score of 0, or a write that
 * silently did nothing.
 */
using System;
using UnityEngine;
using Mono.Data.Sqlite;
using System.Data;

public class SQLITECLASS
{
	private string db_path = "/data/data/com.syvero.dragbasketball/files/db_dragbasketball_sqlite.db";
	public SQLITECLASS ()
	{

	}

	//This method always retreives the name in the first Record
	public string getPlayerName ()
	{
		string strCn = "Data Source=" + db_path;
		Debug.Log ("CONN STR............." + strCn);
		string strSQL = "SELECT player_name FROM tbl_current_selection;";
		SqliteConnection dbConnection = new SqliteConnection (strCn);

		try {
			dbConnection.Open ();

			SqliteCommand dbcmd = new SqliteCommand (strSQL, dbConnection);

			// CloseConnection ties the connection's lifetime to the reader. Returning from inside
			// the loop yields only the first row, and finally still closes the connection.
			SqliteDataReader reader = dbcmd.ExecuteReader (CommandBehavior.CloseConnection);
			if (reader.HasRows) {
				while (reader.Read ()) {
					return Convert.ToString (reader ["player_name"]);
				}
			} else {
				Debug.Log ("Database contains no records");
			}
		} catch (Exception e) {
			Debug.Log (e.ToString ());
		} finally {
			dbConnection.Close ();
		}
		// Reached when the table has no rows or the query threw.
		return string.Empty;
	}

	//This method always retreives the best score in the first Record
	public int getBestScore ()
	{
		string strCn = "Data Source=" + db_path;
		Debug.Log ("CONN STR............." + strCn);
		string strSQL = "SELECT best_score FROM tbl_current_selection;";
		SqliteConnection dbConnection = new SqliteConnection (strCn);

		try {
			dbConnection.Open ();

			SqliteCommand dbcmd = new SqliteCommand (strSQL, dbConnection);

			SqliteDataReader reader = dbcmd.ExecuteReader (CommandBehavior.CloseConnection);
			if (reader.HasRows) {
				while (reader.Read ()) {
					// A NULL or non-numeric best_score makes Convert throw, which is caught and
					// turns into 0.
					return Convert.ToInt32 (reader ["best_score"]);
				}
			} else {
				Debug.Log ("Database contains no records");
			}
		} catch (Exception e) {
			Debug.Log (e.ToString ());
		} finally {
			dbConnection.Close ();
		}
		return 0;
	}

	public void updateBestScore (int score)
	{
		string strCn = "Data Source=" + db_path;
		// With no WHERE clause, every row of tbl_current_selection gets the new best score. The
		// value is supplied by the single parameter added below.
		string strSQL = " UPDATE tbl_current_selection SET best_score = ?  ; ";
		SqliteConnection dbConnection = new SqliteConnection (strCn);

		try {
			dbConnection.Open ();
			SqliteParameter param = new SqliteParameter ();
			param.ParameterName = "@pbest_score";
			param.DbType = DbType.Int32;
			param.Value = score;

			SqliteCommand cmd = new SqliteCommand (strSQL, dbConnection);
			cmd.Parameters.Add (param);
			cmd.ExecuteNonQuery ();
		} catch (Exception e) {
			Debug.Log (e.ToString ());
			return;
		} finally {
			dbConnection.Close ();
		}
	}

	public void insertScoreToDB (string player_name, int player_score, int max_stage_no, int count_clean_shot)
	{
		string strCn = "Data Source=" + db_path;
		// The parameters are added in the same order as the five placeholders, so reordering the
		// Add calls would put values in the wrong columns.
		string strSQL = "INSERT INTO  tbl_score (player_name, player_score, player_country, max_stage_no, count_clean_shot ) Values (?, ?, ?, ?, ?); ";
		SqliteConnection dbConnection = new SqliteConnection (strCn);

		try {
			dbConnection.Open ();

			SqliteParameter param = new SqliteParameter ();
			param.ParameterName = "@pplayer_name";
			param.DbType = DbType.String;
			param.Value = player_name;

			SqliteParameter param2 = new SqliteParameter ();
			param2.ParameterName = "@pplayer_score";
			param2.DbType = DbType.Int32;
			param2.Value = player_score;

			SqliteParameter param3 = new SqliteParameter ();
			param3.ParameterName = "@pplayer_country";
			param3.DbType = DbType.String;
			// The method takes no country, so that column always receives string.Empty.
			param3.Value = string.Empty;

			SqliteParameter param4 = new SqliteParameter ();
			param4.ParameterName = "@pmax_stage_no";
			param4.DbType = DbType.Int32;
			param4.Value = max_stage_no;

			SqliteParameter param5 = new SqliteParameter ();
			param5.ParameterName = "@pcount_clean_shot";
			param5.DbType = DbType.Int32;
			param5.Value = count_clean_shot;

			Debug.Log ("#### Insert SQL....." + strSQL);

			SqliteCommand dbcmd = new SqliteCommand (strSQL, dbConnection);
			dbcmd.Parameters.Add (param);
			dbcmd.Parameters.Add (param2);
			dbcmd.Parameters.Add (param3);
			dbcmd.Parameters.Add (param4);
			dbcmd.Parameters.Add (param5);
			dbcmd.ExecuteNonQuery ();
		} catch (Exception e) {
			Debug.Log (e.ToString ());
			return;
		} finally {
			dbConnection.Close ();
		}
	}
}
