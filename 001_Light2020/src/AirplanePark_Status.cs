/*
 * Two-byte packed layout: a system state byte followed by a work state byte.
 */
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct AirplanePark_Status
{
    public byte sys_state;
    public byte work_state;

}
