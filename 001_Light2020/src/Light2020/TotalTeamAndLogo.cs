/*
 * Packed team records: HP and warning counts, and name, logo and college buffers for two teams
 * with round progress.
 */
using System.Runtime.InteropServices;

namespace Light2020 {
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TeamInfo {
        /// <summary>
        /// Two uints and four ushorts, 16 bytes.
        /// </summary>
        public uint TotalHP;
        public uint CurrentHP;
        public ushort Warning1Count;
        public ushort Warning2Count;
        public ushort Warning3Count;
        public ushort TotalHurt;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TeamNameAndLogo {
        public int team_id;
        /// <summary>
        /// Four 256-byte buffers, one 8-byte buffer and two ints add up to 1040 bytes per team.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] team_name;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] team_draw;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] emblem;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] college_name;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] college_logo;
        public int score;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TeamNameAndLogos {
        public int totalRound;
        public int currentRound;
        /// <summary>
        /// Seven ints, 28 bytes; together with the two round ints and two 1040-byte teams, the
        /// whole struct is 2116 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public int[] records;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public TeamNameAndLogo[] teamsInfo;
    };
}
