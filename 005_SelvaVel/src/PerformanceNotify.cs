/*
 * Defines the packed byte layout of the performance-system S2C notify: a client id, then exactly
 * three fixed-size entries, each made of a 32-character string and six ints.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct S2C_性能体系_Notify_数据
{
    public byte clientid;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
    public 性能体系_数据[] data; //第1个为主武器，第2个为副武器，第3个为底盘
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct 性能体系_数据
{
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string 性能类型;
    public int 性能等级;
    public int 血量上限;
    public int 底盘功率上限;
    public int 枪口热量上限;
    public int 枪口热量每秒冷却值;
    public int 射击初速度上限;
}
