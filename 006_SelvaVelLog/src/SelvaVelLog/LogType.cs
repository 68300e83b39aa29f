namespace SelvaVelLog
{
    /// <summary>
    /// 日志类型, 数值与服务器的LogType相同(ServerLogNotify.logType); Log_All只用于过滤
    /// </summary>
    public enum LogType
    {
        Log_Robot = 0,
        Log_Env,
        Log_Client,
        Log_GameProc,
        Log_Other,
        Log_All,
    }

    /// <summary>
    /// 日志模式, 数值与服务器的LogMode相同(ServerLogNotify.logmode); Log_AllMode只用于过滤
    /// </summary>
    public enum LogMode
    {
        Log_DebugMode = 0,
        Log_GameMode,
        Log_AllMode,
    }
}
