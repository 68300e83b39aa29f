/// <summary>
/// 雷达: 不扣血、无超限模块(Robot中按RobotType.WATCHER_ROBOT处理), 也不获得己方大能量机关BUFF
/// </summary>
public class RadarRobot : Robot
{
    public RadarRobot(int id, int type, int level) : base(id, type, level)
    {
    }
}
