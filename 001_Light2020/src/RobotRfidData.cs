/*
 * Eight-byte packed RFID record: one flag byte split into type, ifOffocoal and effect, a 16-bit
 * time word, and an inline 5-byte data array.
 */
using System;
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class RobotRfidData
{
    private byte innerData1;
    public byte type
    {
        get { return ProtoManager.GetBitValue(this.innerData1, 0, 5); }
        set { ProtoManager.SetBitValue(ref this.innerData1, value, 0, 5); }
    }
    public byte ifOffocoal
    {
        get { return ProtoManager.GetBitValue(this.innerData1, 5, 1); }
        set { ProtoManager.SetBitValue(ref this.innerData1, value, 5, 1); }
    }
    public byte effect
    {
        get { return ProtoManager.GetBitValue(this.innerData1, 6, 2); }
        set { ProtoManager.SetBitValue(ref this.innerData1, value, 6, 2); }
    }

    public UInt16 time;
    /// <summary>
    /// CardId is not a separate field: it reads and writes positions 12 to 15 of time, so setting
    /// it alters time, and time's value includes the CardId bits.
    /// </summary>
    public UInt16 CardId
    {
        get { return ProtoManager.GetBitValueFromUInt16(this.time, 12, 4); }
        set { ProtoManager.SetBitValueFromUInt16(ref this.time, value, 12, 4); }
    }
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public byte[] data;
}
