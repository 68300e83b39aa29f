/*
 * One-byte packed acknowledgement carrying a single state value.
 */
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class FlycatAck
{
    public byte state;
}
