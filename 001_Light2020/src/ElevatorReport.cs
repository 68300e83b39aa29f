/*
 * Five-byte packed elevator report: an error byte, then a 16-bit state word and a 16-bit fail
 * word. Nine properties per word expose positions 0 through 8 as single-bit views, so callers read
 * or change one elevator's flag without masking by hand. Properties are not marshalled; only the
 * three fields are.
 */
using System;
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class ElevatorReport
{
    /// <summary>
    /// Offset 0; with Pack = 1 no padding follows, so state starts at offset 1 rather than 2.
    /// </summary>
    public byte error;
    /// <summary>
    /// Bytes 1 and 2; backing word for elevator_0 to elevator_8, and positions 9 to 15 have no
    /// property.
    /// </summary>
    public UInt16 state;
    /// <summary>
    /// Bytes 3 and 4; backing word for the elevatorFail properties, laid out the same way as state.
    /// </summary>
    public UInt16 fail;

    /// <summary>
    /// Each getter hands state, its bit position and a width of 1 to ProtoManager; the setter
    /// passes state by ref, so the field on this object is changed in place.
    /// </summary>
    public UInt16 elevator_0
    {
        get { return ProtoManager.GetBitValueFromUInt16(state, 0, 1); }
        set { ProtoManager.SetBitValueFromUInt16(ref state, value, 0, 1); }
    }
    public UInt16 elevator_1
    {
        get { return ProtoManager.GetBitValueFromUInt16(state, 1, 1); }
        set { ProtoManager.SetBitValueFromUInt16(ref state, value, 1, 1); }
    }
    public UInt16 elevator_2
    {
        get { return ProtoManager.GetBitValueFromUInt16(state, 2, 1); }
        set { ProtoManager.SetBitValueFromUInt16(ref state, value, 2, 1); }
    }
    public UInt16 elevator_3
    {
        get { return ProtoManager.GetBitValueFromUInt16(state, 3, 1); }
        set { ProtoManager.SetBitValueFromUInt16(ref state, value, 3, 1); }
    }
    public UInt16 elevator_4
    {
        get { return ProtoManager.GetBitValueFromUInt16(state, 4, 1); }
        set { ProtoManager.SetBitValueFromUInt16(ref state, value, 4, 1); }
    }
    public UInt16 elevator_5
    {
        get { return ProtoManager.GetBitValueFromUInt16(state, 5, 1); }
        set { ProtoManager.SetBitValueFromUInt16(ref state, value, 5, 1); }
    }
    public UInt16 elevator_6
    {
        get { return ProtoManager.GetBitValueFromUInt16(state, 6, 1); }
        set { ProtoManager.SetBitValueFromUInt16(ref state, value, 6, 1); }
    }
    public UInt16 elevator_7
    {
        get { return ProtoManager.GetBitValueFromUInt16(state, 7, 1); }
        set { ProtoManager.SetBitValueFromUInt16(ref state, value, 7, 1); }
    }
    /// <summary>
    /// Position 8 is the highest exposed, giving nine elevator flags per word.
    /// </summary>
    public UInt16 elevator_8
    {
        get { return ProtoManager.GetBitValueFromUInt16(state, 8, 1); }
        set { ProtoManager.SetBitValueFromUInt16(ref state, value, 8, 1); }
    }

    /// <summary>
    /// Same pattern as the state properties but on the fail word, so elevatorFail_n uses the same
    /// position as elevator_n.
    /// </summary>
    public UInt16 elevatorFail_0
    {
        get { return ProtoManager.GetBitValueFromUInt16(fail, 0, 1); }
        set { ProtoManager.SetBitValueFromUInt16(ref fail, value, 0, 1); }
    }
    public UInt16 elevatorFail_1
    {
        get { return ProtoManager.GetBitValueFromUInt16(fail, 1, 1); }
        set { ProtoManager.SetBitValueFromUInt16(ref fail, value, 1, 1); }
    }
    public UInt16 elevatorFail_2
    {
        get { return ProtoManager.GetBitValueFromUInt16(fail, 2, 1); }
        set { ProtoManager.SetBitValueFromUInt16(ref fail, value, 2, 1); }
    }
    public UInt16 elevatorFail_3
    {
        get { return ProtoManager.GetBitValueFromUInt16(fail, 3, 1); }
        set { ProtoManager.SetBitValueFromUInt16(ref fail, value, 3, 1); }
    }
    public UInt16 elevatorFail_4
    {
        get { return ProtoManager.GetBitValueFromUInt16(fail, 4, 1); }
        set { ProtoManager.SetBitValueFromUInt16(ref fail, value, 4, 1); }
    }
    public UInt16 elevatorFail_5
    {
        get { return ProtoManager.GetBitValueFromUInt16(fail, 5, 1); }
        set { ProtoManager.SetBitValueFromUInt16(ref fail, value, 5, 1); }
    }
    public UInt16 elevatorFail_6
    {
        get { return ProtoManager.GetBitValueFromUInt16(fail, 6, 1); }
        set { ProtoManager.SetBitValueFromUInt16(ref fail, value, 6, 1); }
    }
    public UInt16 elevatorFail_7
    {
        get { return ProtoManager.GetBitValueFromUInt16(fail, 7, 1); }
        set { ProtoManager.SetBitValueFromUInt16(ref fail, value, 7, 1); }
    }
    public UInt16 elevatorFail_8
    {
        get { return ProtoManager.GetBitValueFromUInt16(fail, 8, 1); }
        set { ProtoManager.SetBitValueFromUInt16(ref fail, value, 8, 1); }
    }
}
