using System.Runtime.InteropServices;

/// <summary>
/// Byte constants for the energy state byte; their values must match the device side.
/// </summary>
public class ATTACKRUNE_STATUS
{
    /// <summary>
    /// 未开启
    /// </summary>
    public const byte Disable = 0;
    /// <summary>
    /// 可激活，即待激活
    /// </summary>
    public const byte Available = 1;
    /// <summary>
    /// 已激活
    /// </summary>
    public const byte Activating = 2;
    /// <summary>
    /// 已生效，与待生效同理
    /// </summary>
    public const byte Achieved = 3;
}


/// <summary>
/// Pack = 1 keeps the packed size at 5 + 4 + 2 + 2 + 1 + 1 + 1 = 16 bytes; the field order is the
/// wire order.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct main_buff_t
{
    /// <summary>下行数据 - 主控print->ares</summary>
    public tMainBuffDownLinkData down_data;
    /// <summary>上行数据 - ares->主控</summary>
    public tMainBuffUpLinkData up_data;

    /// <summary>上一个buff倒计时，只有下一个buff刷新时才有效(单位:S) - 当状态为无效时为0，不显示   ，当status状态为已激活时,倒数buff持续时间s</summary>
    public ushort old_buff_countdown;
    /// <summary>下一个buff倒计时或者buff持续时间倒计时(单位:S) -</summary>
    public ushort new_buff_countdown;

    /// <summary>
    /// Holds two 4-bit team ids; it sits before the rate bytes in the wire order.
    /// </summary>
    private byte innerData1;
    /// <summary>红方额外伤害倍率</summary>
    public byte r_extra_harm_rate;
    /// <summary>蓝方额外伤害倍率</summary>
    public byte b_extra_harm_rate;

    /// <summary>上一个extra_harm所属队伍 0x00 - 复位默认; 0x01 - 红方; 0x02 - 蓝方</summary>
    public byte old_buff_team_id
    {
        // Low nibble, values 0 to 15; wider values would not fit the nibble.
        get { return ProtoManager.GetBitValue(innerData1, 0, 4); }
        set { ProtoManager.SetBitValue(ref innerData1, value, 0, 4); }
    }

    /// <summary>下个额外伤害倍率所属队伍 0x00 - 复位默认; 0x01 - 红方; 0x02 - 蓝方</summary>
    public byte new_buff_team_id
    {
        // High nibble of the same byte; writing it must leave the low nibble untouched.
        get { return ProtoManager.GetBitValue(innerData1, 4, 4); }
        set { ProtoManager.SetBitValue(ref innerData1, value, 4, 4); }
    }
}

/// <summary>下行数据 - 主控print->ares</summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct tMainBuffDownLinkData
{
    /// <summary>
    /// Holds status in the low nibble and robotID in the high nibble.
    /// </summary>
    private byte innerData1;

    /// <summary>赋0即可，控制打开关闭 0-开启 1- 关闭，一般用于比赛结束判定</summary>
    public byte switchtime;
    /// <summary>复位 0-开启 1- 关闭  </summary>
    public byte reset;
    /// <summary>协议的组件版本  版本号1  </summary>
    public byte version;
    /// <summary>progress会被重定义为报时部分，一次计阶段报时开始，多个阶段结束 成倍计算，根据主控需求进行倒计时； </summary>
    public ushort remainTime;

    /// <summary>机器人状态 0x00 - 未开启; 0x03 - Achieved 已生效，与待生效同理 0x02 - Activating 已激活 0x01 - Available可激活，即待激活</summary>
    public byte status
    {
        // Bits 0 to 3 of the first byte.
        get { return ProtoManager.GetBitValue(innerData1, 0, 4); }
        set { ProtoManager.SetBitValue(ref innerData1, value, 0, 4); }
    }
    /// <summary>机器人id，低两位为机器人类号，第三位为队伍编号，第四位为兵种编号 1- 红方; 2- 蓝方</summary>
    public byte robotID
    {
        // Bits 4 to 7; robot ids above 15 cannot be represented.
        get { return ProtoManager.GetBitValue(innerData1, 4, 4); }
        set { ProtoManager.SetBitValue(ref innerData1, value, 4, 4); }
    }
}

/// <summary>上行数据 - ares->主控</summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct tMainBuffUpLinkData
{
    /// <summary>
    /// Four packed bytes, each split into two nibbles; the order defines the wire layout.
    /// </summary>
    private byte innerData1;
    private byte innerData2;
    private byte innerData3;
    private byte innerData4;
    /// <summary>用于MASK打乱次序</summary>
    public byte random0
    {
        // Each random field is 4 bits, giving values 0 to 15.
        get { return ProtoManager.GetBitValue(innerData1, 0, 4); }
        set { ProtoManager.SetBitValue(ref innerData1, value, 0, 4); }
    }

    /// <summary>用于MASK打乱次序</summary>
    public byte random1
    {
        get { return ProtoManager.GetBitValue(innerData1, 4, 4); }
        set { ProtoManager.SetBitValue(ref innerData1, value, 4, 4); }
    }
    /// <summary>用于MASK打乱次序</summary>
    public byte random2
    {
        get { return ProtoManager.GetBitValue(innerData2, 0, 4); }
        set { ProtoManager.SetBitValue(ref innerData2, value, 0, 4); }
    }
    /// <summary>用于MASK打乱次序</summary>
    public byte random3
    {
        get { return ProtoManager.GetBitValue(innerData2, 4, 4); }
        set { ProtoManager.SetBitValue(ref innerData2, value, 4, 4); }
    }
    /// <summary>用于MASK打乱次序</summary>
    public byte random4
    {
        get { return ProtoManager.GetBitValue(innerData3, 0, 4); }
        set { ProtoManager.SetBitValue(ref innerData3, value, 0, 4); }
    }

    /// <summary>
    /// The upper nibble of the third byte is unused but still occupies wire space.
    /// </summary>
    public byte reserved0
    {
        get { return ProtoManager.GetBitValue(innerData3, 4, 4); }
        set { ProtoManager.SetBitValue(ref innerData3, value, 4, 4); }
    }

    /// <summary>弹丸输出轮次 目的次数=2^round 4bit</summary>
    public byte round
    {
        // A 4-bit round count; for example, round 3 gives 2^3 = 8.
        get { return ProtoManager.GetBitValue(innerData4, 0, 4); }
        set { ProtoManager.SetBitValue(ref innerData4, value, 0, 4); }
    }
    /// <summary>弹丸输出次数4bit 正在朝向已激活的能量机关， beHit = 2^4 0000 已停止被打 0001 已被命中1次 0010 已被命中2次 0011 已被命中3次 </summary>
    public byte beHit
    {
        // High nibble of the fourth byte, values 0 to 15.
        get { return ProtoManager.GetBitValue(innerData4, 4, 4); }
        set { ProtoManager.SetBitValue(ref innerData4, value, 4, 4); }
    }
}
