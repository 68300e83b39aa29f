/*
 * Wraps one SQLite connection to a database file. The constructor creates the file and runs the
 * Server.sql script when the file is missing, and only opens it otherwise. Every statement goes
 * through ExecuteQuery, which the insert, table-creation and script helpers all use. A transaction
 * can be opened and committed on the same connection.
 */
using System;
using System.Data.SQLite;
using System.Data.Common;
using System.IO;

/// <summary>
/// 数据库连接对象
/// </summary>
class SqLiteHelper
{
    SQLiteConnection dbConnection;
    /// <summary>
    /// Holds the command from the latest ExecuteQuery call, so CloseConnection cancels only that
    /// one.
    /// </summary>
    SQLiteCommand dbCommand;
    DbTransaction trans;

    public SqLiteHelper(string connectionString)
    {
        try
        {
            // The parameter is used as a file path: it is checked with File.Exists and then
            // prefixed with "data source = ". Failures are printed and not rethrown, so
            // construction still completes.
            if (!File.Exists(connectionString))
            {
                Shell.LogInfo_Game(LogType.Log_GameProc, 0, "创建数据库成功");

                SQLiteConnection.CreateFile(connectionString);
                dbConnection = new SQLiteConnection("data source = " + connectionString);
                dbConnection.Open();

                // The schema script runs only when the file was just created. A relative script
                // path resolves against the current directory.
                ExecuteSqlScript("Server.sql");
            }
            else
            {
                Shell.LogInfo_Game(LogType.Log_GameProc, 0, "打开数据库成功");

                dbConnection = new SQLiteConnection("data source = " + connectionString);
                dbConnection.Open();
            }
        }
        catch (Exception e)
        {
            Utility.PrintException(e);
        }
    }

    /// <summary>
    /// 执行SQL语句,主要用于 INSERT ,UPDATE ,和 DELETE
    /// </summary>
    /// <param name="queryString">SQL语句</param>
    public void ExecuteQuery(string queryString)
    {
        try
        {
            // A new command is created on each call and replaces the one kept before.
            dbCommand = dbConnection.CreateCommand();
            dbCommand.CommandText = queryString;
            dbCommand.ExecuteNonQuery();
        }
        catch (Exception e)
        {
            // Errors are printed and rethrown, so callers learn that the statement failed.
            Utility.PrintException(e);
            throw;
        }
    }

    /// <summary>
    /// 关闭连接
    /// </summary>
    public void CloseConnection()
    {
        // Both fields are checked before use and set to null afterwards, so a second call does
        // nothing.
        if (dbCommand != null)
        {
            dbCommand.Cancel();
        }
        dbCommand = null;
        if (dbConnection != null)
        {
            dbConnection.Close();
        }

        dbConnection = null;
    }

    public void InsertValues(string tableName, params string[] values)
    {
        // Builds and runs a single-row INSERT that ends with " )" and has no trailing comma.
        // values needs at least one element.
        string insertStr = "INSERT INTO " + tableName + " VALUES ('" + EscapeValue(values[0]) + "'";
        for (int i = 1; i < values.Length; ++i)
        {
            insertStr = insertStr + ", '" + EscapeValue(values[i]) + "'";
        }
        insertStr += " )";
        ExecuteQuery(insertStr);
    }

    private static string EscapeValue(string value)
    {
        // Doubles each single quote, which is how SQL escapes it, so it's becomes it''s; null
        // passes through unchanged.
        return value == null ? value : value.Replace("'", "''");
    }

    public void CreateTable(string tableName, string[] colNames, string[] colTypes)
    {
        // colNames and colTypes are paired by index. colTypes must be at least as long as
        // colNames, and both need at least one element.
        string queryString = "CREATE TABLE IF NOT EXISTS " + tableName + "( " + colNames[0] + " " + colTypes[0];
        for (int i = 1; i < colNames.Length; ++i)
        {
            queryString += ", " + colNames[i] + " " + colTypes[i];
        }
        queryString += "  ) ";
        ExecuteQuery(queryString);
    }

    public int ExecuteSqlScript(string sqlFile)
    {
        int ret = -1;
        int sqlSuccCnt = 0;
        int sqlFailCnt = 0;
        /// 判断脚本文件是否存在
        if (!File.Exists(sqlFile))
        {
            Shell.LogInfo_Game(LogType.Log_Other, 0, "sql file not exists!", sqlFile);
            return -1;
        }

        using (StreamReader sr = new StreamReader(sqlFile))
        {
            string sLine = string.Empty;
            char trimChar = ' ';
            string LF = "\r\n";
            string sqlLineEnd = ";";
            string commentDouble = "/";
            string commentSingle = "-";
            string sqlCmd = string.Empty;
            while (sLine != null)
            {
                sLine = sr.ReadLine();
                if (sLine == null)
                    break;

                /// 去掉SQL文件的注释信息
                if (sLine.StartsWith(commentDouble) || sLine.StartsWith(commentSingle))
                    continue;

                // Lines whose first character is / or - were skipped whole above. Trailing spaces
                // are trimmed so that a line ending in "; " still ends the statement. Lines are
                // then collected until the text ends with ;, joined by a CR LF pair, so one
                // statement may span several lines.
                sLine = sLine.TrimEnd(trimChar);
                sqlCmd += sLine;

                /// 执行SQL脚本命令
                if (sqlCmd.EndsWith(sqlLineEnd))
                {
                    try
                    {
                        // The counter goes up before the statement runs, so it counts attempts,
                        // including the ones that then fail.
                        ++sqlSuccCnt;
                        ExecuteQuery(sqlCmd);
                    }
                    catch (Exception e)
                    {
                        ++sqlFailCnt;
                        Shell.LogInfo_Debug(LogType.Log_Other, 0, sqlCmd + LF + e.Message);
                    }

                    sqlCmd = string.Empty;
                }
                else
                {
                    if (sqlCmd.Length > 0) sqlCmd += LF;
                }
            }
        }

        // Returns 1 when every attempt succeeded, 0 when nothing ran, -1 when some but not all
        // failed, and -2 when all failed. Five statements with two failures give counts of 5 and
        // 2, so -1; three failures out of three give -2.
        if (sqlSuccCnt > 0 && sqlFailCnt == 0) ret = 1;
        if (sqlSuccCnt == 0 && sqlFailCnt == 0) ret = 0;
        else if (sqlSuccCnt > sqlFailCnt && sqlFailCnt > 0) ret = -1;
        else if (sqlSuccCnt == sqlFailCnt) ret = -2;

        return ret;
    }

    public void OpenTransaction()
    {
        // Must be called before CommitTransaction, which uses trans without checking it for null.
        trans = dbConnection.BeginTransaction();
    }
    public void CommitTransaction()
    {
        try
        {
            trans.Commit();
        }
        catch (Exception e)
        {
            // On a failed commit the transaction is rolled back, the error is logged and
            // rethrown.
            trans.Rollback();
            Shell.LogError_Game(LogType.Log_GameProc, 0, e.Message);
            throw;
        }
    }
}
