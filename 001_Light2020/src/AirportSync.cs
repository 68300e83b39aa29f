using System.Runtime.InteropServices;

/// <summary>
/// 停机坪状态同步(服务器AirportSync的布局): planeId是停机坪的用户ID, 24红方 25蓝方
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class AirportSync
{
    public int planeId;
    public int connect;
    /// <summary>
    /// 控制方式，0蓝方，1红方
    /// </summary>
    public int ctrlType;
    /// <summary>
    /// 有无飞机(AirportType)
    /// </summary>
    public int state;
    public bool isCan;
    /// <summary>
    /// 能量
    /// </summary>
    public float energy;
    public int shooterTime;
    public int bullets;
    public int errorType;
}
