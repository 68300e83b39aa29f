using System;
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class weapon_fire_event_t
{
    // 当前发射机构的类型
    public byte shooterID;
    /// <summary>
    /// Packed with no padding, so speed starts at offset 2.
    /// </summary>
    public byte bullet_type;
    // 当前弹丸速度, unit: m/s
    public float speed;
    // 当前弹丸射速, unit: hz
    public float frequency;
    // 当前弹丸的yaw ePitch角度, unit: rad
    public float yaw;
    /// <summary>
    /// Follows yaw as the second angle, also in radians.
    /// </summary>
    public float pitch;
    // 从裁判系统上电开始计时, 直到弹丸射出瞬间的时间戳, unit: ms
    public UInt64 timeStamp;
}
