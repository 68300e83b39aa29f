/*
 * Packed result records: per-robot HP, connection and death details, plus two breakdowns of HP
 * change by cause, one as fractions and one as integer amounts.
 */
namespace Light2020 {
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RobotDataInfo {
        public int RobotID;
        public int RobotType;
        public int CurHP;
        public int MaxHP;
        public bool isConnected;
        public int deadReason;
        public int behitedVal;
    };

    /// <summary>
    /// Ten floats with no padding, so 40 bytes; it has a single byattack entry where the integer
    /// form splits attack damage three ways.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct hp_change_detail_pct {
        public float byattack;
        public float byoverspeed;
        public float byoverfreq;
        public float byoverpower;
        public float byoverheat;
        public float bymoduleoffline;
        public float bypunish;
        public float bykill;
        public float bycrash;
        public float bywifioffline;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct hp_change_detail_val {
        public int bybullet;
        public int bygolf;
        public int bymissile;
        public int byoverspeed;
        public int byoverfreq;
        public int byoverpower;
        public int byoverheat;
        public int bymoduleoffline;
        public int bypunish;
        public int bykill;
        public int bycrash;
        public int bywifioffline;
        public int all;
    };
}
