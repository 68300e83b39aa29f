/*
 * One-byte packed door command holding a single cmd value.
 */
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SiloCtrlDoor
{
    public byte cmd;

}
