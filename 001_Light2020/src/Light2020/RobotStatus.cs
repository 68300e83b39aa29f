/*
 * Per-robot flags plus a death sub-state code. Airport.Update reads joinState and survivalState;
 * both start false, so a landing pad stays dark in battle until the robot is marked as joined and
 * alive.
 */
namespace Light2020
{
    public class RobotStatus
    {
        /// <summary>
        ///  系统状态字 
        /// </summary>
        public bool connState = false;                              // 连接状态
        public bool joinState = false;                              // 比赛加入状态
        public bool survivalState = false;                          // 存活状态 

        public int deathSubState = 0;                               // 死亡原因

        public bool wifiWeak = false;                               // WIFI弱
        public bool moduleOnline = false;                           // 模块离线
        public bool batteryLow = false;                             // 电量低
        public bool idConflict = false;                             // ID冲突

    }
}
