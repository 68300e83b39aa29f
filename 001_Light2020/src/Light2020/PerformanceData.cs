/*
 * Packed performance snapshot for two groups of four robots, each entry holding sub-score, HP,
 * buffered power and shot speed.
 */
using System.Runtime.InteropServices;

namespace Light2020 {
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PerformanceSync {
        /// <summary>
        /// Each entry is four ints, or 16 bytes, so each fixed array of four entries occupies 64
        /// bytes and the whole struct occupies 128.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public PerformanceSyncInfo[] hero;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public PerformanceSyncInfo[] infantry;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PerformanceSyncInfo {
        public int subPoint;
        public int hp;
        public int cachepower;
        public int shootspeed;
    };
}
