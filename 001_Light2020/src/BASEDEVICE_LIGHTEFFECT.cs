using System.CodeDom;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Values count up implicitly from 0, so reordering changes the wire values.
/// </summary>
public enum BASEDEVICE_LIGHTEFFECT
{
    Invalid = 0,//无效
    Normal,//常亮
    TurnLightON,//熄灭
    QuickFlashingLight,//流水灯
    White,//渐亮渐灭
}
