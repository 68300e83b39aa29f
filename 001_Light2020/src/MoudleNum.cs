/*
 * Five-byte packed struct in which counts and flags for several module kinds are packed into bit
 * groups of private bytes. Each property hands its backing byte, a starting position and a width
 * to ProtoManager, so a 4-bit group covers 0 to 15, a 2-bit group 0 to 3, and a 1-bit group 0 or
 * 1. Only the five bytes are marshalled.
 */
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct MoudleNum
{
    /// <summary>
    /// First byte: smallStrikeNum at positions 0 to 3 and bigStrikeNum at 4 to 7, so the two share
    /// the byte evenly.
    /// </summary>
    private byte innerData1;

    public byte smallStrikeNum
    {
        get { return ProtoManager.GetBitValue(this.innerData1, 0, 4); }
        // Because this is a struct, the setter changes only the variable it is called on; setting
        // a property on a copy leaves the original bytes unchanged.
        set { ProtoManager.SetBitValue(ref this.innerData1, value, 0, 4); }
    }

    public byte bigStrikeNum
    {
        get { return ProtoManager.GetBitValue(this.innerData1, 4, 4); }
        set { ProtoManager.SetBitValue(ref this.innerData1, value, 4, 4); }
    }

    /// <summary>
    /// Second byte splits 4 + 2 + 2: lightBarNUm at 0 to 3, powerNum at 4 and 5, smallShootNum at 6
    /// and 7.
    /// </summary>
    private byte innerData2;
    public byte lightBarNUm
    {
        get { return ProtoManager.GetBitValue(this.innerData2, 0, 4); }
        set { ProtoManager.SetBitValue(ref this.innerData2, value, 0, 4); }
    }
    public byte powerNum
    {
        get { return ProtoManager.GetBitValue(this.innerData2, 4, 2); }
        set { ProtoManager.SetBitValue(ref this.innerData2, value, 4, 2); }
    }
    public byte smallShootNum
    {
        get { return ProtoManager.GetBitValue(this.innerData2, 6, 2); }
        set { ProtoManager.SetBitValue(ref this.innerData2, value, 6, 2); }
    }
    /// <summary>
    /// Third byte holds four 2-bit groups: bigShootNum, cameraNum, rfidNum and uwbNum at positions
    /// 0, 2, 4 and 6.
    /// </summary>
    private byte innerData3;

    public byte bigShootNum
    {
        get { return ProtoManager.GetBitValue(this.innerData3, 0, 2); }
        set { ProtoManager.SetBitValue(ref this.innerData3, value, 0, 2); }
    }
    public byte cameraNum
    {
        get { return ProtoManager.GetBitValue(this.innerData3, 2, 2); }
        set { ProtoManager.SetBitValue(ref this.innerData3, value, 2, 2); }
    }
    public byte rfidNum
    {
        get { return ProtoManager.GetBitValue(this.innerData3, 4, 2); }
        set { ProtoManager.SetBitValue(ref this.innerData3, value, 4, 2); }
    }
    public byte uwbNum
    {
        get { return ProtoManager.GetBitValue(this.innerData3, 6, 2); }
        set { ProtoManager.SetBitValue(ref this.innerData3, value, 6, 2); }
    }

    /// <summary>
    /// Fourth byte is fully used by eight single-bit flags, positions 0 through 7 in declaration
    /// order.
    /// </summary>
    private byte innerData4;
    public byte smallArmorImp
    {
        get { return ProtoManager.GetBitValue(this.innerData4, 0, 1); }
        set { ProtoManager.SetBitValue(ref this.innerData4, value, 0, 1); }
    }
    public byte bigArmorImp
    {
        get { return ProtoManager.GetBitValue(this.innerData4, 1, 1); }
        set { ProtoManager.SetBitValue(ref this.innerData4, value, 1, 1); }
    }
    public byte lightBrdImp
    {
        get { return ProtoManager.GetBitValue(this.innerData4, 2, 1); }
        set { ProtoManager.SetBitValue(ref this.innerData4, value, 2, 1); }
    }
    public byte powerBrdImp
    {
        get { return ProtoManager.GetBitValue(this.innerData4, 3, 1); }
        set { ProtoManager.SetBitValue(ref this.innerData4, value, 3, 1); }
    }
    public byte smallShotImp
    {
        get { return ProtoManager.GetBitValue(this.innerData4, 4, 1); }
        set { ProtoManager.SetBitValue(ref this.innerData4, value, 4, 1); }
    }
    public byte bigShotImp
    {
        get { return ProtoManager.GetBitValue(this.innerData4, 5, 1); }
        set { ProtoManager.SetBitValue(ref this.innerData4, value, 5, 1); }
    }
    public byte cameraImp
    {
        get { return ProtoManager.GetBitValue(this.innerData4, 6, 1); }
        set { ProtoManager.SetBitValue(ref this.innerData4, value, 6, 1); }
    }
    public byte rfidImp
    {
        get { return ProtoManager.GetBitValue(this.innerData4, 7, 1); }
        set { ProtoManager.SetBitValue(ref this.innerData4, value, 7, 1); }
    }

    /// <summary>
    /// Fifth byte carries only uwbImp at position 0; positions 1 to 7 have no property.
    /// </summary>
    private byte innerData5;
    public byte uwbImp
    {
        get { return ProtoManager.GetBitValue(this.innerData5, 0, 1); }
        set { ProtoManager.SetBitValue(ref this.innerData5, value, 0, 1); }
    }
}
