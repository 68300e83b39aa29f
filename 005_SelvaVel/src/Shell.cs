/*
 * Formats log text and writes it to the console in a colour chosen per severity. The _Game and
 * _Debug variants also wrap the text in a ServerLogNotify packet addressed to UserID.ServerLog and
 * deliver it to the Gate service. LogErrorOnConsole skips the packet. All console writes share one
 * lock, so the colour change and the line stay together across threads.
 */
using System;
using System.Text;

/// <summary>
/// 服务器日志: _Game是比赛日志, _Debug是调试日志, 都写到控制台并发给日志客户端
/// </summary>
public static class Shell
{
    private static object m_lock = new object();
    /// <summary>
    /// A colour's position in this array is the colour id sent to log clients: Gray 0, Green 1,
    /// Yellow 2, Red 3.
    /// </summary>
    private static ConsoleColor[] m_colors = { ConsoleColor.Gray, ConsoleColor.Green, ConsoleColor.Yellow, ConsoleColor.Red };

    public static void LogInfo_Game(LogType type, int userid, string format, params object[] args)
    {
        Log(ConsoleColor.Gray, LogMode.Log_GameMode, type, userid, format, args);
    }

    public static void LogSuc_Game(LogType type, int userid, string format, params object[] args)
    {
        Log(ConsoleColor.Green, LogMode.Log_GameMode, type, userid, format, args);
    }

    public static void LogWarning_Game(LogType type, int userid, string format, params object[] args)
    {
        Log(ConsoleColor.Yellow, LogMode.Log_GameMode, type, userid, format, args);
    }

    public static void LogError_Game(LogType type, int userid, string format, params object[] args)
    {
        Log(ConsoleColor.Red, LogMode.Log_GameMode, type, userid, format, args);
    }

    public static void LogInfo_Debug(LogType type, int userid, string format, params object[] args)
    {
        Log(ConsoleColor.Gray, LogMode.Log_DebugMode, type, userid, format, args);
    }

    public static void LogSuc_Debug(LogType type, int userid, string format, params object[] args)
    {
        Log(ConsoleColor.Green, LogMode.Log_DebugMode, type, userid, format, args);
    }

    public static void LogWarning_Debug(LogType type, int userid, string format, params object[] args)
    {
        Log(ConsoleColor.Yellow, LogMode.Log_DebugMode, type, userid, format, args);
    }

    public static void LogError_Debug(LogType type, int userid, string format, params object[] args)
    {
        Log(ConsoleColor.Red, LogMode.Log_DebugMode, type, userid, format, args);
    }

    /// <summary>
    /// 只写控制台
    /// </summary>
    public static void LogErrorOnConsole(string format, params object[] args)
    {
        Write(ConsoleColor.Red, Format(format, args));
    }

    /// <summary>
    /// 机器人ID加类型名, 如 "3步兵"
    /// </summary>
    public static string ConverRobotIdToName(int robotid)
    {
        RobotData[] robots = DataManager.Instance.robots;
        // Negative, out-of-range or empty slots fall back to the bare number. Otherwise the
        // robot's type, not its id, is what gets passed to GetRobotNameByRobotID.
        if (robotid < 0 || robotid >= robots.Length || robots[robotid] == null)
            return robotid.ToString();
        return robotid + Utility.GetRobotNameByRobotID(robots[robotid].type);
    }

    /// <summary>
    /// 写控制台, 并发给所有日志客户端(ServerLogNotify, 颜色 0信息 1成功 2警告 3错误)
    /// </summary>
    static void Log(ConsoleColor color, LogMode mode, LogType type, int userid, string format, object[] args)
    {
        string text = Format(format, args);
        // The console form is "[Game][type] text" or "[Debug][type] text", with type printed as
        // its enum name.
        Write(color, string.Format("[{0}][{1}] {2}", mode == LogMode.Log_GameMode ? "Game" : "Debug", type, text));

        ServerLogNotify notify = new ServerLogNotify();
        notify.colorID = (byte)Array.IndexOf(m_colors, color);
        notify.time = DataManager.Instance.passTime;
        notify.logType = (int)type;
        notify.subTypeId = userid;
        notify.logmode = (int)mode;
        // The log buffer has the fixed size ServerLogNotify.size. Longer UTF-8 text is cut at that
        // byte count, and shorter text is followed by zero bytes.
        notify.log = new byte[ServerLogNotify.size];
        byte[] bytes = Encoding.UTF8.GetBytes(text);
        Array.Copy(bytes, notify.log, Math.Min(bytes.Length, notify.log.Length));
        SendProtoEvent ev = new SendProtoEvent(ProtoDef.ServerLogNotify, UserID.ServerLog);
        ev.proto = notify;
        BaseService.Deliver(ServiceID.Gate, ev);
    }

    /// <summary>
    /// 没有参数时原样输出(异常信息等文本里可能有花括号)
    /// </summary>
    static string Format(string format, object[] args)
    {
        // With no arguments string.Format is skipped, so braces in the text are printed as they
        // are instead of being parsed.
        if (args == null || args.Length == 0)
            return format;
        return string.Format(format, args);
    }

    static void Write(ConsoleColor color, string text)
    {
        lock (m_lock)
        {
            Console.ForegroundColor = color;
            // Each line is prefixed with the local time as HH:mm:ss.fff.
            Console.WriteLine("{0:HH:mm:ss.fff} {1}", DateTime.Now, text);
            Console.ResetColor();
        }
    }
}
