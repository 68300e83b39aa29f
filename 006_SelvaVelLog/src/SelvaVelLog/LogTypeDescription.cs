/*
 * Keeps the CSV text and LogType in step: TypeDic's keys are read from TxtArray at each enum's
 * index, so changing a text changes both directions. Log_All has no text, and unknown text is not
 * in TypeDic.
 */
using System.Collections.Generic;

namespace SelvaVelLog
{
    /// <summary>
    /// 日志类型在CSV里的文字: 保存时按类型取文字, 读取时按文字取回类型
    /// </summary>
    public static class LogTypeDescription
    {
        public static readonly string[] TxtArray = { "机器人", "场地", "客户端", "赛场", "其他" };

        public static readonly Dictionary<string, LogType> TypeDic = new Dictionary<string, LogType>
        {
            { TxtArray[(int)LogType.Log_Robot], LogType.Log_Robot },
            { TxtArray[(int)LogType.Log_Env], LogType.Log_Env },
            { TxtArray[(int)LogType.Log_Client], LogType.Log_Client },
            { TxtArray[(int)LogType.Log_GameProc], LogType.Log_GameProc },
            { TxtArray[(int)LogType.Log_Other], LogType.Log_Other },
        };
    }
}
