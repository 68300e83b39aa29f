/*
 * Packed request and answer messages for the supply station subsystem: broadcast settings, a
 * 4-byte status report, reload, box release and export enable, plus several classes with no fields
 * that stand for commands with no body, such as clear-scale, restart and reset. The report's first
 * byte is a bit set that is read and written one bit at a time through properties, while its other
 * three bytes are plain state and counter values.
 */
using System.Runtime.InteropServices;

/// <summary>
/// 补给站子系统信息广播设置
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SetSupplyStateReq
{
    /// <summary>子系统信息广播响应时间，单位10ms</summary>
    public ushort reportTime;
    /// <summary>是否请求报文 1：请求报文 0：关闭</summary>
    public byte reportReq;//bool
}

/// <summary>子系统状态答复</summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SupplyReport
{
    /// <summary>
    /// Each of its eight bits is a separate one-bit flag exposed below, from bit 0 to bit 7 in
    /// declaration order; writing the raw byte replaces all eight at once.
    /// </summary>
    public byte fail_state;
    /// <summary>
    /// Plain status byte, carried as is with no bit accessors.
    /// </summary>
    public byte state;
    /// <summary>
    /// This byte and box_freedNum are one byte each, so each count ranges from 0 to 255.
    /// </summary>
    public byte box_readyNum; //箱子到位上升量
    public byte box_freedNum; //箱子到位下降量

    /// <summary>
    /// Bits 0 and 1 hold the two BulletGear flags.
    /// </summary>
    public byte BulletGear0
    {
        get { return ProtoManager.GetBitValue(fail_state, 0, 1); }
        // SupplyReport is a class, so a setter on a shared instance changes it for every holder of
        // that reference.
        set { ProtoManager.SetBitValue(ref fail_state, value, 0, 1); }
    }
    public byte BulletGear1
    {
        get { return ProtoManager.GetBitValue(fail_state, 1, 1); }
        set { ProtoManager.SetBitValue(ref fail_state, value, 1, 1); }
    }
    /// <summary>
    /// Bit 2; bits 3 to 5 follow as Box0, Box1 and Box2.
    /// </summary>
    public byte Loadselector0
    {
        get { return ProtoManager.GetBitValue(fail_state, 2, 1); }
        set { ProtoManager.SetBitValue(ref fail_state, value, 2, 1); }
    }
    public byte Box0
    {
        get { return ProtoManager.GetBitValue(fail_state, 3, 1); }
        set { ProtoManager.SetBitValue(ref fail_state, value, 3, 1); }
    }
    public byte Box1
    {
        get { return ProtoManager.GetBitValue(fail_state, 4, 1); }
        set { ProtoManager.SetBitValue(ref fail_state, value, 4, 1); }
    }
    public byte Box2
    {
        get { return ProtoManager.GetBitValue(fail_state, 5, 1); }
        set { ProtoManager.SetBitValue(ref fail_state, value, 5, 1); }
    }
    /// <summary>
    /// Relase takes bit 6.
    /// </summary>
    public byte Relase
    {
        get { return ProtoManager.GetBitValue(fail_state, 6, 1); }
        set { ProtoManager.SetBitValue(ref fail_state, value, 6, 1); }
    }
    /// <summary>
    /// Scales takes bit 7, so every bit of fail_state is claimed and none is left for another flag.
    /// </summary>
    public byte Scales
    {
        get { return ProtoManager.GetBitValue(fail_state, 7, 1); }
        set { ProtoManager.SetBitValue(ref fail_state, value, 7, 1); }
    }
}

/// <summary>
/// 弹药补给请求
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SupplyReloadReq
{
    /// <summary>使能 弹药补给站状态动作使能，1使能 0失能</summary>
    public byte reloadEnable;
}
/// <summary>
/// 弹药补给答复
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SupplyReloadAck
{
    /// <summary>是否接收请求 SUPPLY_ACCEPT_TYPE</summary>
    public byte isAccept;
    /// <summary>当前弹药补给站状态动作，1使能 0失能</summary>
    public byte action;
}
/// <summary>
/// 弹药箱投放数量请求
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SupplyFreedReq
{
    /// <summary>投放弹药量</summary>
    public byte boxFreedNum;
}
/// <summary>
/// 弹药箱投放数量答复
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SupplyFreedAck
{
    /// <summary>是否接收请求 SUPPLY_ACCEPT_TYPE</summary>
    public byte isAccept;
}
/// <summary>
/// 弹药补给站出口状态请求
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SupplyExportReq
{
    /// <summary>出口使能，1使能 0失能</summary>
    public byte exportEnable;
}
/// <summary>
/// 弹药补给站出口状态答复
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SupplyExportAck
{
    /// <summary>上次状态</summary>
    public byte lastState;
    /// <summary>当前状态</summary>
    public byte nowState;
}

/// <summary>
/// 弹药补给站清除刻度请求 无信息
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SupplyClearScaleReq
{
}

/// <summary>
/// 弹药补给站清除刻度答复 无信息
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SupplyClearScaleAck
{
}


/// <summary>
/// 子系统重启请求 无信息
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SupplyRestartReq
{
}

/// <summary>
/// 子系统初始化请求 无信息
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SupplyResetReq
{
}
