/*
 * Packed ten-byte fire notice: robot id, bullet type, then speed and angle floats.
 */
namespace Light2020 {
    using System.Runtime.InteropServices;

    /// <summary>
    /// 发射通知
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct WeaponFireNotify {
        public byte robotid;
        public byte bullet_type;
        public float speed;
        public float angle;
    }
}
