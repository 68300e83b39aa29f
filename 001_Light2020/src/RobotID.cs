/// <summary>
/// 停机坪灯效跟随的机器人: 空中机器人, 红方6 蓝方106
/// </summary>
public enum RobotID
{
    Red_Airport = 6,
    Blue_Airport = 106,
}
