/*
 * Packed records for a delay test: a completion count, a sequenced timestamped payload, and a
 * per-sequence record.
 */
namespace Light2020 {
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TestTimeDelayClientComplete {
        public uint count;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TestTimeDelayClientData {
        public uint seq;
        public long curTime;
        /// <summary>
        /// With the four-byte seq and eight-byte curTime, this 368-byte payload makes each data
        /// record 380 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 368)]
        public byte[] data;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TestTimeDelayClientRecord {
        public uint seqnum;
    }
}
