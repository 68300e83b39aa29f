/*
 * HP change causes coded 1 to 19, with HpChangeDescription giving a Chinese label for each code;
 * damage and penalty codes come first (1 to 12), then recovery and reset codes (13 to 19).
 */
namespace Light2020
{
    public class HpChangeType
    {
        /// <summary>
        /// Declared out of numeric order; the values, not the order, index the description table.
        /// </summary>
        public const int HIT_GOLF = 2;                                  // 高尔夫
        public const int HIT_MISSILE = 4;                               // 飞镖
        public const int HIT_BULLET = 1;                                // 小子弹
        public const int HIT_CRASH = 3;                                 // 撞击
        public const int WARNING = 5;                                   // 警告
        public const int OVER_POWER = 6;                                // 超功率
        public const int OVER_FREQ = 7;                                 // 超频率
        public const int OVER_SPEED = 8;                                // 超速度
        public const int OVER_HEAT = 9;                                 // 超热量
        public const int MODULE_OFFLINE = 10;                           // 模块离线
        public const int WIFI_OFFLINE = 11;                             // Wifi离线
        public const int SERVER_KILL = 12;                              // 服务端杀死
        public const int RECOVER_SAPPER = 13;                           // 工程车
        public const int RECOVER_RFID = 14;                             // RFID离线恢复
        public const int RECOVER_AIRPORT = 15;                          // 停机坪恢复
        public const int SERVER_RESET = 16;                             // 服务端复位  
        public const int RECOVER_GUARD_KILL = 17;                       // 哨兵击杀回血
        public const int RECOVER_GUARD_ATTACK = 18;
        /// <summary>
        /// A new code needs its label appended at the same index in HpChangeDescription below. For
        /// example, HIT_MISSILE (4) reads entry 4, and a value outside 0 to 19 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public const int RECOVER_PERFORMANCE = 19;

        /// <summary>
        /// Indexed by the constant value, with index 0 as "none". There are entries for 0 to 19.
        /// </summary>
        public static string[] HpChangeDescription = new string[] { "none", "小子弹", "高尔夫", "撞击", "飞镖", "警告", "超功率", "超频率", "超速度", "超热量", "模块离线", "Wifi离线", "服务器杀死", "工程车恢复", "RFID恢复", "停机坪恢复", "服务器重置", "哨兵击杀回血", "哨兵攻击回血", "性能系统回血" };
    }
}
