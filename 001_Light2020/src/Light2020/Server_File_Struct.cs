/*
 * Packed file-transfer headers: a fixed version buffer and a transfer start request.
 */
using System.Runtime.InteropServices;

namespace Light2020
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ServerVersion
    {
        /// <summary>
        /// Always 32 bytes inline when marshaled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] version;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StartTransReq
    {
        /// <summary>
        /// The 128-byte name buffer plus two ushorts makes the request 132 bytes; each count tops
        /// out at 65535.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] finename;
        public ushort length;
        public ushort package_num;
    };
}
