using System.Runtime.InteropServices;

/// <summary>
/// 机器人模块错误信息
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]// 1字节对齐
public class RobotModuleErrorInfo
{
    /// <summary>
    /// 机器人Id
    /// </summary>
    public int robotId;
    /// <summary>
    /// 机器人系统异常状态信息
    /// </summary>
    public system_status_t info;
    /// <summary>
    /// 装甲数量
    /// </summary>
    public byte armorNum;
    /// <summary>
    /// 小弹丸发射机构个数
    /// </summary>
    public byte smallShooterNum;
    /// <summary>
    /// 大弹丸发射机构个数
    /// </summary>
    public byte bigShooterNum;
    /// <summary>
    /// RFID个数
    /// </summary>
    public byte rfidNum;
    /// <summary>
    /// 工程手动模块数量
    /// </summary>
    public byte cameraTxNum;
    /// <summary>
    /// 灯光条数
    /// </summary>
    public byte ledbarNum;
    /// <summary>
    /// 定位模块数量
    /// </summary>
    public byte uwbNum;
    /// <summary>
    /// 电容模块数量
    /// </summary>
    public byte capNum;
}
