/*
 * Byte-packed layout holding one control state byte for marshalling.
 */
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct AirplanePark_SetStatus
{
    public byte ctrl_state;


}
