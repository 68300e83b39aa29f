using System.Runtime.InteropServices;
#pragma warning disable 169

namespace Light2020
{
/// <summary>
/// 模块属性
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct module_propert_t
{
    /// <summary>
    /// 模块类型
    /// </summary>
    public byte type;
    /// <summary>
    /// 模块ID
    /// </summary>
    public byte id;
};

/// <summary>
/// 机器人属性
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct robot_property_t
{
    /// <summary>
    /// 机器人类型
    /// </summary>
    public byte type;
    /// <summary>
    /// 机器人ID
    /// </summary>
    public byte id;
};

 
}
