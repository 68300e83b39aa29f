/// <summary>
/// 发给机器人的协议的接收模块类型(协议头receiver.type)
/// </summary>
public static class RestoreManager
{
    /// <summary>
    /// 整台机器人: 由主控模块接收
    /// </summary>
    public const byte Module_singleRobot = DeviceType.MAIN_CONTROLLER;
}
