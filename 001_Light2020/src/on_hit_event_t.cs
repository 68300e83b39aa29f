/*
 * 16-byte packed hit event: hit type, 16-bit attackSpeed, armorNumber, float press and a 64-bit
 * timeStamp.
 */
using System;
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class on_hit_event_t
{
    // 当前受击类型
    public byte onHitType;
    public UInt16 attackSpeed;
    public byte armorNumber;
    // 当前受击甲板受到的压力值
    public float press;
    // 从裁判系统上电开始计时, 直到出现受击事件瞬间的时间戳
    public UInt64 timeStamp;
}
