/*
 * Packed student data: a 64-byte block from an app, grouped six at a time for clients.
 */
namespace Light2020 {
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TechChanllengeStudentDataFromApp {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] data_arr;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TechStudentDataSyncToClient {
        /// <summary>
        /// Six 64-byte entries inline, so 384 bytes in total.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public TechChanllengeStudentDataFromApp[] studentData;
    }
}
