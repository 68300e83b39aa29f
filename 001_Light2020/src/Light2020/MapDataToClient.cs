/*
 * Packed notification bodies sent to clients about robot status, revival and level changes.
 */
using System.Runtime.InteropServices;

namespace Light2020 {
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RobotStatusNotify {
        /// <summary>
        /// The status notice uses an int user id, while the revival and upgrade notices identify
        /// the robot with a single byte.
        /// </summary>
        public int robotUserId;
        public bool connState;
        public bool joinState;
        public bool survivalState;
        public int deathSubState;
        public bool wifiWeak;
        public bool moduleOnline;
        public bool batteryLow;
        public bool idConflict;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RobotResurgenceNotify {
        /// <summary>
        /// One byte wide, so this body is exactly one byte.
        /// </summary>
        public byte robotId;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RobotUpgradeNotify {
        /// <summary>
        /// Two bytes in total: robot id, then its current level.
        /// </summary>
        public byte robotId;
        public byte curLevel;
    }
}
