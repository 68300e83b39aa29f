/*
 * Two-byte packed power status: a robotid byte and a status byte.
 */
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class RobotPowerStatus
{
    public byte robotid;
    public byte status;
}
