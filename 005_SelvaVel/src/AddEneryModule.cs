/// <summary>
/// 无人机加能量模块: 比赛中(未暂停)每AddEnergyTimeSpan秒给无人机加EnergyPoint点能量
/// </summary>
public class AddEneryModule : GameServiceObject
{
    private AirplaneRobot m_robot;
    private DataManager m_data;
    private float m_time;

    public AddEneryModule(AirplaneRobot robot)
    {
        m_robot = robot;
        m_data = DataManager.Instance;
    }

    public override void Update()
    {
        // 不在比赛中时计时清零, 每局从0开始
        if (m_data.progress != (int)ProgressType.Fight)
        {
            // Outside Fight the timer resets, but a pause keeps it.
            m_time = 0;
            return;
        }
        if (m_data.isPaused)
            return;
        // A non-positive span disables granting instead of granting every frame.
        if (AirPlaneEnergyConfig.AddEnergyTimeSpan <= 0)
            return;

        m_time += GameService.deltaTime;
        // For example, with a 10 s span and 0.3 s frames the check passes at 10.2 s and 0.2 s
        // carries over. At most one grant is made per frame.
        if (m_time >= AirPlaneEnergyConfig.AddEnergyTimeSpan)
        {
            // 保留超出的部分, 死亡时AddEnergy不加能量
            m_time -= AirPlaneEnergyConfig.AddEnergyTimeSpan;
            m_robot.AddEnergy(AirPlaneEnergyConfig.EnergyPoint);
        }
    }
}
