/// <summary>
/// 设备查询回应报文(FQ512NET.FQ512NetDevice)里各字段的字节偏移
/// </summary>
public class FQ512NetDevice_CONSTVALUE
{
    public const int IP = 24;           // 设备当前IP, 4字节
    public const int OutUx = 40;        // 输出域值, 4字节
    public const int InUx = 44;         // 输入域值, 4字节
    public const int NumDmxPorts = 48;  // 低Nibble输出端口数, 高Nibble输入端口数
    public const int WorkMode = 51;     // 工作模式
    public const int FireWareVer = 70;  // 固件版本
}

/// <summary>
/// 设备当前工作模式的取值
/// </summary>
public class FQ512NetCurState_CONSTVALUE
{
    public const byte WorkMode_Net_DMX = 0;   // Net==>DMX512工作方式
}
