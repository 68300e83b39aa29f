/*
 * Sequential, byte-packed layouts for device messages: a 16-bit LED colour, a two-byte mode
 * setting, IO output values and IO configuration. Properties store nothing; each reads or writes a
 * bit range inside one backing field through ProtoManager helpers, whose integer arguments here
 * act as bit offset then width. Only fields occupy bytes, private ones included, so each
 * marshalled size is the sum of its field sizes.
 */
using System;
using System.Runtime.InteropServices;

using PROTOCOL_STATE = System.Int64;

/// <summary>
/// Pack = 1 removes padding, so the type marshals as exactly its one ushort.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct IoLedColor
{
    /// <summary>
    /// 5-6-5 packing: R is bits 11–15, G bits 5–10, B bits 0–4. Full red, R = 31, gives 0xF800;
    /// full green, G = 63, gives 0x07E0.
    /// </summary>
    public ushort inner_rgb;
    public ushort R {
        get { return ProtoManager.GetBitValueFromUInt16(inner_rgb, 11, 5); }
        set { ProtoManager.SetBitValueFromUInt16(ref inner_rgb, value, 11, 5); }
    }
    public ushort G {
        get { return ProtoManager.GetBitValueFromUInt16(inner_rgb, 5, 6); }
        set { ProtoManager.SetBitValueFromUInt16(ref inner_rgb, value, 5, 6); }
    }
    public ushort B {
        get { return ProtoManager.GetBitValueFromUInt16(inner_rgb, 0, 5); }
        set { ProtoManager.SetBitValueFromUInt16(ref inner_rgb, value, 0, 5); }
    }
}

/// <summary>
/// Two one-byte fields, so it marshals as two bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class LURK_MODE_SET {
    public byte lurk_code;  //鸣笛编码
    public byte res;    //备用

    public LURK_MODE_SET() {
    }
}


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct IOCtrSetVal
{
    /// <summary>
    /// Marshalled inline as eight UInt16 values, 16 bytes, ahead of the mask at byte 16. The array
    /// must hold exactly eight elements, and it is null in a default struct.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    public UInt16[] DP2_OutPutVar;
    //DP1
    public byte DP1_OutPutMask;//需要检测的同协议响应与前6号IO口，LV输出卡按位定义，置为1表示该IO输出1状态
    /// <summary>
    /// DP1_OutPutN reads or writes bit N alone, so setting DP1_OutPut3 to 1 on a zero mask gives
    /// 0x08; the eight properties cover the whole byte.
    /// </summary>
    public byte DP1_OutPut0 {
        get { return ProtoManager.GetBitValue(DP1_OutPutMask, 0, 1); }
        set { ProtoManager.SetBitValue(ref DP1_OutPutMask, value, 0, 1); }
    }
    public byte DP1_OutPut1 {
        get { return ProtoManager.GetBitValue(DP1_OutPutMask, 1, 1); }
        set { ProtoManager.SetBitValue(ref DP1_OutPutMask, value, 1, 1); }
    }
    public byte DP1_OutPut2 {
        get { return ProtoManager.GetBitValue(DP1_OutPutMask, 2, 1); }
        set { ProtoManager.SetBitValue(ref DP1_OutPutMask, value, 2, 1); }
    }
    public byte DP1_OutPut3 {
        get { return ProtoManager.GetBitValue(DP1_OutPutMask, 3, 1); }
        set { ProtoManager.SetBitValue(ref DP1_OutPutMask, value, 3, 1); }
    }
    public byte DP1_OutPut4 {
        get { return ProtoManager.GetBitValue(DP1_OutPutMask, 4, 1); }
        set { ProtoManager.SetBitValue(ref DP1_OutPutMask, value, 4, 1); }
    }
    public byte DP1_OutPut5 {
        get { return ProtoManager.GetBitValue(DP1_OutPutMask, 5, 1); }
        set { ProtoManager.SetBitValue(ref DP1_OutPutMask, value, 5, 1); }
    }
    public byte DP1_OutPut6 {
        get { return ProtoManager.GetBitValue(DP1_OutPutMask, 6, 1); }
        set { ProtoManager.SetBitValue(ref DP1_OutPutMask, value, 6, 1); }
    }
    public byte DP1_OutPut7 {
        get { return ProtoManager.GetBitValue(DP1_OutPutMask, 7, 1); }
        set { ProtoManager.SetBitValue(ref DP1_OutPutMask, value, 7, 1); }
    }
}

/// <summary>
/// Byte offsets: DP2 mask 0, DP2_PWM_frq 1–2 (unaligned because of Pack = 1), DP1_IsOutPut 3, DP1
/// trigger mask 4, DP3 trigger mask 5; six bytes in all.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct IOCtrCfgSet
{
    //DP2
    private byte DP2_PWM_CFG_MASK;
    /// <summary>
    /// Bits 0, 2, 5, 6 and 7 have properties. Bits 1, 3 and 4 cannot be set from outside, so they
    /// stay at whatever the struct holds, zero by default.
    /// </summary>
    public byte DP2_OutIsSPI {
        get { return ProtoManager.GetBitValue(DP2_PWM_CFG_MASK, 0, 1); }
        set { ProtoManager.SetBitValue(ref DP2_PWM_CFG_MASK, value, 0, 1); }
    }
    public byte DP2_OutIsPWM2 {
        get { return ProtoManager.GetBitValue(DP2_PWM_CFG_MASK, 2, 1); }
        set { ProtoManager.SetBitValue(ref DP2_PWM_CFG_MASK, value, 2, 1); }
    }
    public byte DP2_OutIsPWM5 {
        get { return ProtoManager.GetBitValue(DP2_PWM_CFG_MASK, 5, 1); }
        set { ProtoManager.SetBitValue(ref DP2_PWM_CFG_MASK, value, 5, 1); }
    }
    public byte DP2_OutIsPWM6 {
        get { return ProtoManager.GetBitValue(DP2_PWM_CFG_MASK, 6, 1); }
        set { ProtoManager.SetBitValue(ref DP2_PWM_CFG_MASK, value, 6, 1); }
    }
    public byte DP2_OutIsPWM7 {
        get { return ProtoManager.GetBitValue(DP2_PWM_CFG_MASK, 7, 1); }
        set { ProtoManager.SetBitValue(ref DP2_PWM_CFG_MASK, value, 7, 1); }
    }

    //PWM频率
    public UInt16 DP2_PWM_frq;

    //DP1
    public byte DP1_IsOutPut;//置为1时，该IO为输出模式，相应Trigger设置无效

    /// <summary>
    /// DP1IO_IsTriggerN maps to bit N, the same scheme as the output mask.
    /// </summary>
    private byte DP1_Trigger_CFG_MASK;
    public byte DP1IO_IsTrigger0 {
        get { return ProtoManager.GetBitValue(DP1_Trigger_CFG_MASK, 0, 1); }
        set { ProtoManager.SetBitValue(ref DP1_Trigger_CFG_MASK, value, 0, 1); }
    }
    public byte DP1IO_IsTrigger1 {
        get { return ProtoManager.GetBitValue(DP1_Trigger_CFG_MASK, 1, 1); }
        set { ProtoManager.SetBitValue(ref DP1_Trigger_CFG_MASK, value, 1, 1); }
    }
    public byte DP1IO_IsTrigger2 {
        get { return ProtoManager.GetBitValue(DP1_Trigger_CFG_MASK, 2, 1); }
        set { ProtoManager.SetBitValue(ref DP1_Trigger_CFG_MASK, value, 2, 1); }
    }
    public byte DP1IO_IsTrigger3 {
        get { return ProtoManager.GetBitValue(DP1_Trigger_CFG_MASK, 3, 1); }
        set { ProtoManager.SetBitValue(ref DP1_Trigger_CFG_MASK, value, 3, 1); }
    }
    public byte DP1IO_IsTrigger4 {
        get { return ProtoManager.GetBitValue(DP1_Trigger_CFG_MASK, 4, 1); }
        set { ProtoManager.SetBitValue(ref DP1_Trigger_CFG_MASK, value, 4, 1); }
    }
    public byte DP1IO_IsTrigger5 {
        get { return ProtoManager.GetBitValue(DP1_Trigger_CFG_MASK, 5, 1); }
        set { ProtoManager.SetBitValue(ref DP1_Trigger_CFG_MASK, value, 5, 1); }
    }
    public byte DP1IO_IsTrigger6 {
        get { return ProtoManager.GetBitValue(DP1_Trigger_CFG_MASK, 6, 1); }
        set { ProtoManager.SetBitValue(ref DP1_Trigger_CFG_MASK, value, 6, 1); }
    }
    public byte DP1IO_IsTrigger7 {
        get { return ProtoManager.GetBitValue(DP1_Trigger_CFG_MASK, 7, 1); }
        set { ProtoManager.SetBitValue(ref DP1_Trigger_CFG_MASK, value, 7, 1); }
    }

    /// <summary>
    /// Same one-bit-per-IO scheme for DP3, in the last byte of the layout.
    /// </summary>
    private byte DP3_Trigger_CFG_MASK;
    public byte DP3IO_IsTrigger0 {
        get { return ProtoManager.GetBitValue(DP3_Trigger_CFG_MASK, 0, 1); }
        set { ProtoManager.SetBitValue(ref DP3_Trigger_CFG_MASK, value, 0, 1); }
    }
    public byte DP3IO_IsTrigger1 {
        get { return ProtoManager.GetBitValue(DP3_Trigger_CFG_MASK, 1, 1); }
        set { ProtoManager.SetBitValue(ref DP3_Trigger_CFG_MASK, value, 1, 1); }
    }
    public byte DP3IO_IsTrigger2 {
        get { return ProtoManager.GetBitValue(DP3_Trigger_CFG_MASK, 2, 1); }
        set { ProtoManager.SetBitValue(ref DP3_Trigger_CFG_MASK, value, 2, 1); }
    }
    public byte DP3IO_IsTrigger3 {
        get { return ProtoManager.GetBitValue(DP3_Trigger_CFG_MASK, 3, 1); }
        set { ProtoManager.SetBitValue(ref DP3_Trigger_CFG_MASK, value, 3, 1); }
    }
    public byte DP3IO_IsTrigger4 {
        get { return ProtoManager.GetBitValue(DP3_Trigger_CFG_MASK, 4, 1); }
        set { ProtoManager.SetBitValue(ref DP3_Trigger_CFG_MASK, value, 4, 1); }
    }
    public byte DP3IO_IsTrigger5 {
        get { return ProtoManager.GetBitValue(DP3_Trigger_CFG_MASK, 5, 1); }
        set { ProtoManager.SetBitValue(ref DP3_Trigger_CFG_MASK, value, 5, 1); }
    }
    public byte DP3IO_IsTrigger6 {
        get { return ProtoManager.GetBitValue(DP3_Trigger_CFG_MASK, 6, 1); }
        set { ProtoManager.SetBitValue(ref DP3_Trigger_CFG_MASK, value, 6, 1); }
    }
    public byte DP3IO_IsTrigger7 {
        get { return ProtoManager.GetBitValue(DP3_Trigger_CFG_MASK, 7, 1); }
        set { ProtoManager.SetBitValue(ref DP3_Trigger_CFG_MASK, value, 7, 1); }
    }
}
