using System.Runtime.InteropServices;

namespace Light2020
{
    /*******远方降频通信结构体****/
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct vtm_speed_sync
    {
        /// <summary>
        /// Five ints, 20 bytes in all; the comments state units in kHz.
        /// </summary>
        public int clientid;                    //机器人userid
        public int current_freq;                //当前的频率(Khz)
        public int tx_connect;                  //入网时的频率设置(Khz)
        public int current_speed_rate;          //当前调频倍率
        public int current_country_code;        //近距离通信国别码
    }

    /// <summary>
    /// 灯带竖屏心跳信息
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Screen_Heart_Tick
    {
        /// <summary>
        /// 心跳状态 0 看门狗正常 1 看门狗错误
        /// </summary>
        public byte state;
    };

    /// <summary>
    /// 回包报告消息体
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SiteLight_Ack_Report
    {
        /// <summary>
        /// 是否给裁判系统回包
        /// 0：给裁判系统回包
        /// 1：不给裁判系统回包
        /// </summary>
        public byte state;
    }
}
