/*
 * One-byte packed control request holding a single cmd value.
 */
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class FlycatControlReq
{
    public byte cmd;
}
