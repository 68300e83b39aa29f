/*
 * Fixed-layout, one-byte-packed message classes for a parking subsystem: an acknowledgement with a
 * report period, an LED colour, a calibration command and a control block.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class AirplaneParkingAck
{
    public ushort reportPeriod;
    public byte ackNow;

}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class AirPlaneParkLed
{
    public uint rgb;

}
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class AirplaneParkingCalib
{
    public byte calib_cmd;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class AirPlaneParkingControl
{
    public byte ctrl;
    public byte state;
    public byte energy;
    public uint color;
}
