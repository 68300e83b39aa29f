using System.CodeDom;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Implicit numbering from 0, so order is part of the protocol.
/// </summary>
public enum BLOCKHOUSE_LIGHTEFFECT
{
    Invalid = 0,//无效
    Yellow_Breathe,//黄色呼吸灯
    Red,//红色稳定亮
    Blue,//蓝色稳定亮
    White,//白色缓慢熄灭
    Yellow,//黄色渐灭渐亮
}
