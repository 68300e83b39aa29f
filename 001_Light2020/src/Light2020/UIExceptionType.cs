/*
 * UI warning codes: 1 to 4 cover battery, WiFi and module problems, while 5 to 8 equal
 * RobotDeathType's Reliving, CanRelive, DeathInterval and DeathByServerKill values.
 */
namespace Light2020
{
    /**
     * UI异常类型
     */
    public class UIExceptionType
    {
        public const int uiNormal = 0;              // 正常
        public const int uiBatteryWeak = 1;        // 电量低
        public const int uiWifiWeak = 2;            // WIFI低
        public const int uiModuleOffline = 3;       // 模块离线
        public const int uiWifiOffline = 4;         // WIFI离线
        public const int uiReliving = 5;            // 重生倒计时
        public const int uiCanRelive = 6;           // 可以重生
        public const int uiDeathResult = 7;         // 死亡原因
        public const int uiDeathByServerKill = 8;   // 被服务端处死
    }
}
