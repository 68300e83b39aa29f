/*
 * Death sub-state codes; 5 to 8 share their numbers with UIExceptionType's reliving, can-relive,
 * death-result and server-kill codes, and 1 to 4 have no name here.
 */
namespace Light2020
{
    /**
     * 数据更新到客户端的类型
     */
    public class RobotDeathType
    {
        public const int Normal = 0;                // 存活
        public const int Reliving = 5;              // 重生倒计时
        public const int CanRelive = 6;             // 可重生阶段
        public const int DeathInterval = 7;         // 重生等待倒计时
        public const int DeathByServerKill = 8;    // server端被杀死
    }
}
