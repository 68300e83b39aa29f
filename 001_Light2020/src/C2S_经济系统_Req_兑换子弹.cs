/*
 * Three-byte packed client request: clientid, 兑换类型 and 兑换数量, one byte each, so the amount only
 * spans 0 to 255.
 */
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct C2S_经济系统_Req_兑换子弹
{
    public byte clientid;
    public byte 兑换类型;
    public byte 兑换数量;
}
