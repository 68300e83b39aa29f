/*
 * 12-byte packed request: one ext_17mm_speed byte plus an inline 11-byte res array.
 */
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class RobotInitCfgTabReq
{
    public byte ext_17mm_speed;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
    public byte[] res;
}
