/// <summary>
/// 回血模块, 随机器人创建和销毁
/// </summary>
public class AddHPModule : GameServiceObject
{
    /// <summary>
    /// Holds only the owning robot.
    /// </summary>
    private Robot m_robot; //父亲结构
    public AddHPModule(Robot robot)
    {
        m_robot = robot;
    }
}
