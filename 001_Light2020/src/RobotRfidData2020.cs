/*
 * 16-byte packed RFID record: eight single-byte fields (type, area, attribute, id, data2 to data5)
 * followed by a 64-bit timestamp.
 */
using System;
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class RobotRfidData2020
{
    public byte type;
    public byte area;
    public byte attribute;
    public byte id;
    public byte data2;
    public byte data3;
    public byte data4;
    public byte data5;
    public UInt64 timestamp;
}
