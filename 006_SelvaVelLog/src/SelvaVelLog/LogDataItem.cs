namespace SelvaVelLog
{
    /// <summary>
    /// 日志表格的一行(ServerLogNotify, 或本地日志CSV的一行), 属性供DataGrid绑定
    /// </summary>
    public class LogDataItem
    {
        /// <summary>
        /// These are properties because WPF data binding reads properties, not fields.
        /// </summary>
        public int num { get; set; }              //序号
        public string local_time { get; set; }    //本地时间
        public string server_time { get; set; }   //比赛时间
        public int log_type { get; set; }         //日志类型 LogType
        public int sub_type { get; set; }         //子类型(服务器发来的是机器人或客户端ID)
        public int logmode { get; set; }          //日志模式 LogMode
        /// <summary>
        /// This is the index into the server Shell's color table.
        /// </summary>
        public int colorid { get; set; }          //颜色 0信息 1成功 2警告 3错误
        public string log_content { get; set; }   //内容
    }
}
