/// <summary>
/// 飞镖机器人(RobotType.MISSLIE), 按普通机器人处理
/// </summary>
public class MissleRobot : Robot
{
    public MissleRobot(int id, int type, int level) : base(id, type, level)
    {
    }
}
