/*
 * Packed twelve-byte record of a robot's id, physical status and logic status.
 */
using System.Runtime.InteropServices;
namespace Light2020 {
    /// <summary>
    /// 机器人掉线状态
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RobotConnectStatusSync {
        public int robotID;
        public int physicalStatus;
        public int logicStatus;
    }
}
