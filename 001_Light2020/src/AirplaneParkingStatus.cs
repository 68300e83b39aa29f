/*
 * Byte-packed parking status: three status bytes, two inline six-int arrays, and a private error
 * byte whose bits are exposed as weight and wind properties. Only fields are marshalled, not
 * properties, so errorCode still travels as the final byte of the 52-byte layout.
 */
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class AirplaneParkingStatus
{
    public byte bSystemNormal;
    public byte status;
    public byte ctrlType;//0不能控制,1可以控制
    /// <summary>
    /// Marshalled inline as 6 ints, 24 bytes, so the layout stays fixed size.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
    public int[] initArr;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
    public int[] deltaArr;

    /// <summary>
    /// Private but still marshalled; each property below passes this byte, a bit position and a
    /// width of 1 to ProtoManager.
    /// </summary>
    private byte errorCode;

    public byte weight0
    {
        get { return ProtoManager.GetBitValue(this.errorCode, 0, 1); }
        set { ProtoManager.SetBitValue(ref this.errorCode, value, 0, 1); }
    }

    public byte weight1
    {
        get { return ProtoManager.GetBitValue(this.errorCode, 1, 1); }
        set { ProtoManager.SetBitValue(ref this.errorCode, value, 1, 1); }
    }
    public byte weight2
    {
        get { return ProtoManager.GetBitValue(this.errorCode, 2, 1); }
        set { ProtoManager.SetBitValue(ref this.errorCode, value, 2, 1); }
    }

   
    public byte weight3
    {
        get { return ProtoManager.GetBitValue(this.errorCode, 3, 1); }
        set { ProtoManager.SetBitValue(ref this.errorCode, value, 3, 1); }
    }
    /// <summary>
    /// The wind flags use positions 4 and 5; positions 6 and 7 have no property.
    /// </summary>
    public byte wind0
    {
        get { return ProtoManager.GetBitValue(this.errorCode, 4, 1); }
        set { ProtoManager.SetBitValue(ref this.errorCode, value, 4, 1); }
    }
    public byte wind1
    {
        get { return ProtoManager.GetBitValue(this.errorCode, 5, 1); }
        set { ProtoManager.SetBitValue(ref this.errorCode, value, 5, 1); }
    }
}
