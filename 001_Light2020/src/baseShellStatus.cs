/*
 * Packed 4-byte base shell status: two bytes of bit fields read through properties, then two
 * reserved bytes, giving a 4-bit overall status and one-bit motor, fault and online flags.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct baseShellStatus
{
    /// <summary>
    /// Bits 0–3 are base_status and bits 4–6 belong to the front motor; bit 7 has no accessor. The
    /// field is public, so the raw byte can also be copied directly.
    /// </summary>
    public byte innerdata1;
    /// <summary>
    /// Bits 0–2 cover the front shield and bits 4–6 the rear motor; bits 3 and 7 have no accessor.
    /// </summary>
    public byte innerdata2;
    /// <summary>
    /// These two reserved bytes make the struct 4 bytes long.
    /// </summary>
    public byte reserved0;
    public byte reserved2;
    //基地状态  0x0默认 0x1开盖  0x2护盾  0x3关盖 0x4开盖并闪烁  0x5护盾并闪烁  0x6关盖并闪烁
    public byte base_status
    {
        // A 4-bit field holds 0–15, which is room for the seven codes 0x0–0x6 listed above.
        get { return ProtoManager.GetBitValue(innerdata1, 0, 4); }
        set { ProtoManager.SetBitValue(ref innerdata1, value, 0, 4); }
    }
    //正面动作电机开盖状态  0x0默认  0x1开盖中
    public byte base_moto_one_status
    {
        // Because this is a struct, a setter changes only the instance it is called on, so a local
        // copy must be stored back for the change to take effect.
        get { return ProtoManager.GetBitValue(innerdata1, 4, 1); }
        set { ProtoManager.SetBitValue(ref innerdata1, value, 4, 1); }
    }
    //基地堵转故障  0x0正常  0x1堵转
    public byte base_moto_one_block_status
    {
        get { return ProtoManager.GetBitValue(innerdata1, 5, 1); }
        set { ProtoManager.SetBitValue(ref innerdata1, value, 5, 1); }
    }
    //基地失联状态
    public byte base_moto_one_online_status
    {
        get { return ProtoManager.GetBitValue(innerdata1, 6, 1); }
        set { ProtoManager.SetBitValue(ref innerdata1, value, 6, 1); }
    }
    //正面护盾状态  0x0关闭  0x1打开护盾
    public byte base_moto_two_status
    {
        get { return ProtoManager.GetBitValue(innerdata2, 0, 1); }
        set { ProtoManager.SetBitValue(ref innerdata2, value, 0, 1); }
    }
    //基地护盾故障  0x0正常 0x1超时
    public byte base_moto_two_block_status
    {
        get { return ProtoManager.GetBitValue(innerdata2, 1, 1); }
        set { ProtoManager.SetBitValue(ref innerdata2, value, 1, 1); }
    }
    //正面护盾模块在线状态
    public byte base_moto_two_online_status
    {
        get { return ProtoManager.GetBitValue(innerdata2, 2, 1); }
        set { ProtoManager.SetBitValue(ref innerdata2, value, 2, 1); }
    }
    //背面动作电机开盖状态  0x0关闭 0x1开启
    public byte base_moto_three_status
    {
        get { return ProtoManager.GetBitValue(innerdata2, 4, 1); }
        set { ProtoManager.SetBitValue(ref innerdata2, value, 4, 1); }
    }
    //背面基地堵转故障  0x0正常 0x1超时
    public byte base_moto_three_block_status
    {
        get { return ProtoManager.GetBitValue(innerdata2, 5, 1); }
        set { ProtoManager.SetBitValue(ref innerdata2, value, 5, 1); }
    }
    //背面基地在线状态
    public byte base_moto_three_online_status
    {
        get { return ProtoManager.GetBitValue(innerdata2, 6, 1); }
        set { ProtoManager.SetBitValue(ref innerdata2, value, 6, 1); }
    }

}
