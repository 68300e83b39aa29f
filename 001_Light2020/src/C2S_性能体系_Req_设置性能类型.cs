/*
 * Packed client request of 66 bytes: a clientid byte, two inline 32-slot strings (目标类型, 性能类型),
 * then the 是否设置副武器 flag byte.
 */
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct C2S_性能体系_Req_设置性能类型
{
    public byte clientid;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string 目标类型;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string 性能类型;
    public byte 是否设置副武器;
}
