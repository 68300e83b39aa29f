/*
 * Two packed elevator requests: ElevatorReq_ControlSingle picks one elevator by index and gives it
 * a control byte, while ElevatorReq_ControlAll carries one 16-bit word whose positions 0 through 8
 * are set per elevator through properties. Only fields are marshalled, so each request is two
 * bytes.
 */
using System;
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class ElevatorReq_ControlSingle
{
    /// <summary>
    /// A byte-wide index can encode 0 to 255, while the word-based request only exposes positions 0
    /// to 8.
    /// </summary>
    public byte index;
    public byte control;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class ElevatorReq_ControlAll
{
    /// <summary>
    /// Public word sent as is; the properties edit single positions of it through ProtoManager with
    /// a width of 1, and positions 9 to 15 keep whatever was assigned directly.
    /// </summary>
    public UInt16 control;
    public UInt16 elevator_0
    {
        get { return ProtoManager.GetBitValueFromUInt16(this.control, 0, 1); }
        set { ProtoManager.SetBitValueFromUInt16(ref this.control, value, 0, 1); }
    }
    public UInt16 elevator_1
    {
        get { return ProtoManager.GetBitValueFromUInt16(this.control, 1, 1); }
        set { ProtoManager.SetBitValueFromUInt16(ref this.control, value, 1, 1); }
    }
    public UInt16 elevator_2
    {
        get { return ProtoManager.GetBitValueFromUInt16(this.control, 2, 1); }
        set { ProtoManager.SetBitValueFromUInt16(ref this.control, value, 2, 1); }
    }
    public UInt16 elevator_3
    {
        get { return ProtoManager.GetBitValueFromUInt16(this.control, 3, 1); }
        set { ProtoManager.SetBitValueFromUInt16(ref this.control, value, 3, 1); }
    }
    public UInt16 elevator_4
    {
        get { return ProtoManager.GetBitValueFromUInt16(this.control, 4, 1); }
        set { ProtoManager.SetBitValueFromUInt16(ref this.control, value, 4, 1); }
    }
    public UInt16 elevator_5
    {
        get { return ProtoManager.GetBitValueFromUInt16(this.control, 5, 1); }
        set { ProtoManager.SetBitValueFromUInt16(ref this.control, value, 5, 1); }
    }
    public UInt16 elevator_6
    {
        get { return ProtoManager.GetBitValueFromUInt16(this.control, 6, 1); }
        set { ProtoManager.SetBitValueFromUInt16(ref this.control, value, 6, 1); }
    }
    public UInt16 elevator_7
    {
        get { return ProtoManager.GetBitValueFromUInt16(this.control, 7, 1); }
        set { ProtoManager.SetBitValueFromUInt16(ref this.control, value, 7, 1); }
    }
    public UInt16 elevator_8
    {
        get { return ProtoManager.GetBitValueFromUInt16(this.control, 8, 1); }
        set { ProtoManager.SetBitValueFromUInt16(ref this.control, value, 8, 1); }
    }
}
