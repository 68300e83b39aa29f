/*
 * Wraps one MySQL connection and one reusable command object. The constructor opens the connection
 * and logs the outcome through Shell. InsertValues builds a parameterized INSERT and hands it to
 * ExecuteQuery, and Validate pings the server. If opening fails, conn and cmd both stay null, so
 * the insert and execute methods return without doing anything and Validate returns false.
 */
using System;
using MySql.Data.MySqlClient;

public class MySqlHelper
{
    public MySqlConnection conn = null;
    MySqlCommand cmd = null;
    MySqlTransaction transaction;
    public MySqlHelper()
    {
        //数据库连接字符串（告诉程序我们连接的是谁的数据库） 
        string str = "server='127.0.0.1';port=3306;user=root;password=<DB_PASSWORD>; database=pelsanodb;SslMode=None";
        conn = new MySqlConnection(str);   //创建MySqlConnection对象
        try
        {
            conn.Open();   //尝试打开数据库连接
            cmd = conn.CreateCommand();
            Shell.LogSuc_Debug(LogType.Log_Other, 0, "MySql 连接成功");
        }
        catch (MySqlException E)  //除MySql异常处理
        {
            Shell.LogSuc_Debug(LogType.Log_Other, 0, "MySql 连接失败");
            Shell.LogSuc_Debug(LogType.Log_Other, 0, E.Message);
            // Validate and CloseConnection test conn for null; cmd is also null here because
            // CreateCommand was never reached.
            conn = null;
        }
        finally
        {
        }
    }

    public void InsertValues(string tableName, params string[] values)
    {

        // Builds one placeholder per value, e.g. three values give "VALUES (@p0, @p1, @p2 )". No
        // column list is given, so the values fill the table's columns in order.
        string query = "INSERT INTO " + tableName + " VALUES (@p0";
        for (int i = 1; i< values.Length;++i)
        {
            query += ", @p" + i;
        }
        query += " )";

        if (cmd == null) return;

        // The same command object serves every call, so parameters left by an earlier call are
        // cleared before these are bound, and cleared again afterwards.
        cmd.Parameters.Clear();
        for (int i = 0; i < values.Length; ++i)
        {
            cmd.Parameters.AddWithValue("@p" + i, values[i]);
        }

        ExecuteQuery(query);

        cmd.Parameters.Clear();
    }

    public void ExecuteQuery(string queryString)
    {
        if (cmd == null) return;

        cmd.CommandText = queryString;
        try
        {
            // A failure is logged with the SQL text and swallowed, so callers get no signal that
            // the write did not happen.
            cmd.ExecuteNonQuery();
        }
        catch(Exception e)
        {
            Shell.LogSuc_Debug(LogType.Log_Other, 0, "MySql 写入失败");
            Shell.LogSuc_Debug(LogType.Log_Other, 0, queryString);
            Shell.LogSuc_Debug(LogType.Log_Other, 0, e.Message);
        }
        
    }

    public void CloseConnection()  //数据库关闭连接
    {
        if (conn!=null)
        {
            conn.Close();
            Shell.LogSuc_Debug(LogType.Log_Other, 0, "MySql 连接关闭");
        }
    }
    public void OpenTransaction()
    {
    }

    public void CommitTransaction()
    {
    }

    public bool Validate()
    {
        if (conn == null)
        {
            return false;
        }

        bool result = true;

        try
        {
            // Ping reports whether the server still answers; an exception thrown by it counts the
            // same as a failed ping.
            if (conn.Ping())
            {
                result = true;
            }
            else
            {
                result = false;
            }
        }
        catch(MySqlException e)
        {
            result = false;
        }

        return result;
    }
}
