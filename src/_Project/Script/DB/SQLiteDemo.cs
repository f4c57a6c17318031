/*
 * Stores key/value rows in a SQLite file under Application.persistentDataPath, in a gamekeyvalue
 * table of four TEXT columns: gameuid, year, dkey and dvalue. Start checks for the file and
 * creates the table if the file is missing. Each static method opens its own SQLiteHelper
 * connection, runs its statement and closes the connection. setkeyvalue deletes before inserting,
 * so each game, period and key holds one row.
 */
using System;
using UnityEngine;
using System.IO;
public class SQLiteDemo : MonoBehaviour {
	
	SQLiteHelper sql;
	string path;

    string source;
	
	void Start () {
		// These instance fields are set for Start only; the static methods build the same path
		// themselves.
		path = Application.persistentDataPath + "/makergamesql.db";

        source = "URI=file:" + path;
		if(!System.IO.File.Exists(path)){
			Debug.Log("未发现数据库，立即创建！");
            createtable_gamekeyvalue();
        }
        else {
            Debug.Log("已发现数据库,OK！");
        }

    }

    private static string Escape(string s)
    {
        // Doubles single quotes so the text can sit inside a quoted SQL literal; null becomes an
        // empty string.
        return s == null ? "" : s.Replace("'", "''");
    }

    public static void setkeyvalue(string gameuid,string year, string key, string value)
    {

        // Checks for the table on every write, which opens and closes a separate connection first.
        createtable_gamekeyvalue();
        string ssql = "";
        SQLiteHelper sql;
        string path = Application.persistentDataPath + "/makergamesql.db";

        string source = "URI=file:" + path;
        sql = new SQLiteHelper(source);

        // Deleting the existing row before inserting makes the write replace any earlier value for
        // the same triple.
        sql.ExecuteQuery("DELETE FROM gamekeyvalue WHERE gameuid='" + Escape(gameuid) + "' and  year='" + Escape(year) + "' and dkey='" + Escape(key) + "'");
        // InsertValues receives literals that are already quoted and escaped.
        sql.InsertValues("gamekeyvalue", new string[] { "'"+Escape(gameuid) + "'",  "'"+Escape(year)+ "'", "'"+Escape(key) + "'", "'"+Escape(value) + "'" });

        sql.CloseConnection();
    }

    public static string getkeyvalue(string gameuid, string year, string key)
    {

       
        print("数据库跟踪.....");
        string value = "";
        SQLiteHelper sql;
        string path = Application.persistentDataPath + "/makergamesql.db";

        string source = "URI=file:" + path;
        sql = new SQLiteHelper(source);

        string query = "select  dvalue from gamekeyvalue where gameuid='" + Escape(gameuid)+ "' and year='" + Escape(year) + "' and dkey='" + Escape(key)+ "'  ";


        try
        {
            Mono.Data.Sqlite.SqliteDataReader reader = sql.ExecuteQuery(query);


            // Only the first matching row is read; "" is returned when none match.
            if (reader.Read())
            {
                value=reader.GetString(0);
            }
        }
        finally
        {
            sql.CloseConnection();
        }
        return value;
    }

    /// <summary>
    /// Runs the given SQL text unescaped, logs the first column of every row and returns the last
    /// row's first column, or "" when there are no rows.
    /// </summary>
    public static string calculator( string ssql)
    {


        print("数据库跟踪.....");
        string value = "";
        SQLiteHelper sql;
        string path = Application.persistentDataPath + "/makergamesql.db";

        string source = "URI=file:" + path;
        sql = new SQLiteHelper(source);

        
        try
        {
            Mono.Data.Sqlite.SqliteDataReader reader = sql.ExecuteQuery(ssql);


            while (reader.Read())
            {
                value = reader.GetString(0);
                Debug.Log(reader.GetString(0));
            }
        }
        finally
        {
            sql.CloseConnection();
        }
        return value;
    }

    public static void createtable_gamekeyvalue()
    {
        string ssql = "";
        SQLiteHelper sql;
        string path = Application.persistentDataPath + "/makergamesql.db";
       
        string source = "URI=file:" + path;
        sql = new SQLiteHelper(source);

        // Counts sqlite_master entries for the table name; a count of 0 triggers creation of the
        // four TEXT columns.
        string query = "SELECT COUNT(*) as CNT FROM sqlite_master where type='table' and name='gamekeyvalue'";


        Mono.Data.Sqlite.SqliteDataReader reader = sql.ExecuteQuery(query);
       

        if (reader.Read())
        {
            if (reader.GetInt32(0) == 0)
            {
                Debug.Log("数据表不存在！");
                sql.CreateTable("gamekeyvalue", new string[] { "gameuid", "year", "dkey", "dvalue" }, new string[] { "TEXT", "TEXT", "TEXT", "TEXT" });
                Debug.Log("数据表创建OK!");
            }
            else
            {
            }
        }
        sql.CloseConnection();
    }
	

    
}
