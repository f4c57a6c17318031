/*
 * Wraps one SQLite connection, opened in the constructor. Every command first goes through
 * CloseCommand, so the instance holds at most one command and one reader at a time. A reader
 * returned by ExecuteQuery stays usable only until the next call on the same instance.
 * CloseConnection releases the reader, the command and the connection.
 */
using Mono.Data.Sqlite;

/// <summary>
/// SQLite 帮助类：SQLiteDemo 通过它读写本地库 makergamesql.db（表 gamekeyvalue）。
/// 一个实例对应一个打开的连接，用完调用 CloseConnection。
/// </summary>
public class SQLiteHelper
{
    private SqliteConnection dbConnection;
    private SqliteCommand dbCommand;
    private SqliteDataReader dataReader;

    /// <summary>
    /// 打开数据库连接，如 "URI=file:" + Application.persistentDataPath + "/makergamesql.db"
    /// </summary>
    public SQLiteHelper(string connectionString)
    {
        dbConnection = new SqliteConnection(connectionString);
        dbConnection.Open();
    }

    /// <summary>
    /// 执行SQL命令，返回读取器（DELETE 等命令的返回值可以不用）
    /// </summary>
    public SqliteDataReader ExecuteQuery(string queryString)
    {
        CloseCommand();
        dbCommand = dbConnection.CreateCommand();
        dbCommand.CommandText = queryString;
        // The reader is kept in a field so that the next command, or CloseConnection, disposes it.
        dataReader = dbCommand.ExecuteReader();
        return dataReader;
    }

    /// <summary>
    /// 插入一行：values 已经是SQL常量（如 "'abc'"），按列顺序排列
    /// </summary>
    public void InsertValues(string tableName, string[] values)
    {
        // Values are joined as written, so quoting is the caller's job. {"'k'","'v'"} gives INSERT
        // INTO gamekeyvalue VALUES ('k', 'v').
        string queryString = "INSERT INTO " + tableName + " VALUES (" + string.Join(", ", values) + ")";
        ExecuteNonQuery(queryString);
    }

    /// <summary>
    /// 建表：列名与列类型一一对应
    /// </summary>
    public void CreateTable(string tableName, string[] colNames, string[] colTypes)
    {
        string queryString = "CREATE TABLE IF NOT EXISTS " + tableName + " (";
        // Names and types are paired by index. If colTypes is shorter than colNames, the loop
        // throws IndexOutOfRangeException. IF NOT EXISTS leaves an existing table as it is.
        for (int i = 0; i < colNames.Length; i++)
        {
            if (i > 0) queryString += ", ";
            queryString += colNames[i] + " " + colTypes[i];
        }
        queryString += ")";
        ExecuteNonQuery(queryString);
    }

    /// <summary>
    /// 关闭读取器、命令和连接
    /// </summary>
    public void CloseConnection()
    {
        CloseCommand();
        if (dbConnection != null)
        {
            dbConnection.Close();
            // Clearing the field makes a second CloseConnection call skip the close.
            dbConnection = null;
        }
    }

    private void ExecuteNonQuery(string queryString)
    {
        CloseCommand();
        dbCommand = dbConnection.CreateCommand();
        dbCommand.CommandText = queryString;
        dbCommand.ExecuteNonQuery();
    }

    //执行下一条命令前先释放上一个读取器，避免读取器未关闭时锁住表
    private void CloseCommand()
    {
        // The reader is disposed before the command that produced it, and both fields are cleared.
        if (dataReader != null) dataReader.Dispose();
        dataReader = null;

        if (dbCommand != null) dbCommand.Dispose();
        dbCommand = null;
    }
}
