namespace SelvaVelLog
{
    /// <summary>
    /// 表格显示的日志来源
    /// </summary>
    public enum LogLoadType
    {
        /// <summary>
        /// Being 0, this is the default, so a new FilterRule shows realtime logs.
        /// </summary>
        Log_RealTime = 0,   //实时日志(服务器发来的)
        Log_Local,          //本地日志(打开的CSV文件)
    }
}
