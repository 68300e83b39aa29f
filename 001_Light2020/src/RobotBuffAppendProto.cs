/*
 * Packed upload frame for the rune: a status byte, one byte of error bits read through properties,
 * a 16-bit deviation angle and a float speed, 8 bytes in all with one-byte packing.
 */
using System.Runtime.InteropServices;

/// <summary>
/// 统一扩展，增加新扩展和老版本能量机关的兼容
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct energy_state_upload_t
{
    /// <summary>状态 ATTACKRUNE_STATUS</summary>
    public byte state;

    /// <summary>
    /// Bits 0–4 hold the five armour flags and bits 5–6 the two-bit reserve; no accessor covers bit
    /// 7. Only this byte is marshalled, because the properties add no size.
    /// </summary>
    private byte inner_error_state;
    /// <summary>朝向偏差角度，要求精度0.1度</summary>
    public ushort rotate_deg;
    /// <summary>转速，要求精度0.1度/秒</summary>
    public float rotate_speed;

    /// <summary>0 - 装甲无异常  1- 装甲异常</summary>
    public byte armor_0
    {
        // Because this is a struct, setting a flag changes only the instance it is called on, so a
        // copied frame must be stored back.
        get { return ProtoManager.GetBitValue(inner_error_state, 0, 1); }
        set { ProtoManager.SetBitValue(ref inner_error_state, value, 0, 1); }
    }

    /// <summary>0 - 装甲无异常  1- 装甲异常</summary>
    public byte armor_1
    {
        get { return ProtoManager.GetBitValue(inner_error_state, 1, 1); }
        set { ProtoManager.SetBitValue(ref inner_error_state, value, 1, 1); }
    }

    /// <summary>0 - 装甲无异常  1- 装甲异常</summary>
    public byte armor_2
    {
        get { return ProtoManager.GetBitValue(inner_error_state, 2, 1); }
        set { ProtoManager.SetBitValue(ref inner_error_state, value, 2, 1); }
    }

    /// <summary>0 - 装甲无异常  1- 装甲异常</summary>
    public byte armor_3
    {
        get { return ProtoManager.GetBitValue(inner_error_state, 3, 1); }
        set { ProtoManager.SetBitValue(ref inner_error_state, value, 3, 1); }
    }

    /// <summary>0 - 装甲无异常  1- 装甲异常</summary>
    public byte armor_4
    {
        get { return ProtoManager.GetBitValue(inner_error_state, 4, 1); }
        set { ProtoManager.SetBitValue(ref inner_error_state, value, 4, 1); }
    }
    /// <summary>保留</summary>
    public byte reserve
    {
        // reserve is the only two-bit field, so it holds 0–3.
        get { return ProtoManager.GetBitValue(inner_error_state, 5, 2); }
        set { ProtoManager.SetBitValue(ref inner_error_state, value, 5, 2); }
    }
}

/// <summary>能量机关转动控制模式</summary>
public class energy_ctrl_mode_enum_new
{
    /// <summary>停止转动</summary>
    public const byte BRIREREL_RUNE_ROTATE_STOP = 0x00;
    /// <summary>小能量机关转动模式</summary>
    public const byte BRIREREL_RUNE_ROTATE_SMALL = 0x01;
    /// <summary>大能量机关转动模式</summary>
    public const byte BRIREREL_RUNE_ROTATE_BIG = 0x02;
    /// <summary>紧急停止</summary>
    public const byte BRIREREL_RUNE_EMERGENCY_STOP = 0xFF;
}
