/*
 * Packed four-byte warning notice: type, team, robot id and remaining credit.
 */
namespace Light2020 {
    using System.Runtime.InteropServices;

    /// <summary>
    /// 预警通知
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct WarningNotify {
        public byte type;
        public byte team;
        public byte robotID;
        public byte leftcredit;
    }
}
