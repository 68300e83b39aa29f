/*
 * Decides whether one log row passes the current filter. It checks mode, then type, then robot id,
 * then search text, and skips each check whose value is "all" or empty.
 */
namespace SelvaVelLog
{
    /// <summary>
    /// 日志过滤规则: 模式, 类型(机器人日志可再按机器人ID), 搜索文字
    /// </summary>
    public class FilterRule
    {
        public LogMode mode = LogMode.Log_AllMode;
        public LogType type = LogType.Log_All;
        public int log_id = 0;                      //机器人ID(红1-11, 蓝101-111), 0为全部
        public LogLoadType load_type = LogLoadType.Log_RealTime;
        public string search = string.Empty;

        public bool FilterLogByRealTime(LogDataItem item)
        {
            if (mode != LogMode.Log_AllMode && item.logmode != (int)mode)
                return false;

            if (type != LogType.Log_All)
            {
                // log_id is checked only when a specific type is chosen. For example, type
                // Log_Robot with log_id 3 keeps only robot rows whose sub_type is 3.
                if (item.log_type != (int)type)
                    return false;
                //服务器把机器人ID放在子类型里
                if (log_id != 0 && item.sub_type != log_id)
                    return false;
            }

            // Search is a case-sensitive substring match, and a row with no content fails any
            // non-empty search.
            if (!string.IsNullOrEmpty(search) && (item.log_content == null || !item.log_content.Contains(search)))
                return false;

            return true;
        }
    }
}
