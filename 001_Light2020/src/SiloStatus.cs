/*
 * Three-byte packed silo status: door_status, floor_status and errorcode, one byte each.
 */
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SiloStatus
{
    public byte door_status;
    public byte floor_status;
    public byte errorcode;
}
