/// <summary>
/// 无人机开火模块: 开火时扣OpenFireSubEnergy点能量, 在ShootTimeLimit秒内最多可发射BulletLimit发,
/// 时间或子弹用完即关闭枪口(第一次开火的子弹上限为FirstFireBulletLimit, 之后为ShootBulletLimit)
/// </summary>
public class FireModule : GameServiceObject
{
    private AirplaneRobot m_robot;
    private DataManager m_data;

    /// <summary>
    /// 是否在开火中
    /// </summary>
    public bool Firing { get; private set; }
    /// <summary>
    /// 本次开火剩余时间(秒)
    /// </summary>
    public float ShootTime { get; private set; }
    /// <summary>
    /// 本次开火剩余子弹
    /// </summary>
    public float ShootBullet { get; private set; }
    /// <summary>
    /// 本次开火的子弹总数
    /// </summary>
    public float BulletLimit { get; private set; }

    public FireModule(AirplaneRobot robot)
    {
        m_robot = robot;
        m_data = DataManager.Instance;
    }

    public override void Update()
    {
        // Update counts down only time. Bullets are counted in AirplaneWeaponEvent, and either one
        // reaching zero calls ShutdownFire.
        if (!Firing)
            return;
        // 暂停时不计时
        if (m_data.isPaused)
            return;

        // For example, a 30 s limit at 0.02 s frames ends after about 1500 unpaused frames.
        ShootTime -= GameService.deltaTime;
        if (ShootTime <= 0)
        {
            Shell.LogInfo_Game(LogType.Log_Robot, m_robot.m_rdata.id, "Robot{0}开火时间结束", m_robot.m_rdata.id);
            ShutdownFire();
        }
    }

    /// <summary>
    /// 开火; 能量是否足够、是否已在开火中由调用方检查
    /// </summary>
    public void OpenFire()
    {
        // Each call charges energy again and resets time and bullets, so calling this while firing
        // restarts the round at full cost.
        m_robot.SubEnergy(AirPlaneEnergyConfig.OpenFireSubEnergy);

        // firstFire is cleared here and nothing in this class sets it again, so only the robot's
        // first OpenFire uses FirstFireBulletLimit.
        if (m_robot.firstFire)
        {
            BulletLimit = AirPlaneEnergyConfig.FirstFireBulletLimit;
            m_robot.firstFire = false;
        }
        else
        {
            BulletLimit = AirPlaneEnergyConfig.ShootBulletLimit;
        }
        // BulletLimit keeps this round's total while ShootBullet counts down from it.
        ShootBullet = BulletLimit;
        ShootTime = AirPlaneEnergyConfig.ShootTimeLimit;
        Firing = true;

        // PowerUp here pairs with PowerOff in ShutdownFire, which runs whether time or bullets ran
        // out.
        m_robot.PowerUp();
        Shell.LogInfo_Game(LogType.Log_Robot, m_robot.m_rdata.id, "Robot{0}开火, 时间{1}s, 子弹{2}发", m_robot.m_rdata.id, ShootTime, ShootBullet);
    }

    /// <summary>
    /// 关闭枪口
    /// </summary>
    public void ShutdownFire()
    {
        Firing = false;
        // After this, a stray fire event sees Firing false and is only logged.
        ShootTime = 0;
        ShootBullet = 0;

        m_robot.PowerOff();
        Shell.LogInfo_Game(LogType.Log_Robot, m_robot.m_rdata.id, "Robot{0}关闭枪口", m_robot.m_rdata.id);
    }

    /// <summary>
    /// 无人机发射一发小弹丸: 开火中每发扣DecreaseBullets发(未配置时为1), 扣完关闭枪口
    /// </summary>
    public void AirplaneWeaponEvent(weapon_fire_event_t proto)
    {
        if (!Firing)
        {
            Shell.LogWarning_Game(LogType.Log_Robot, m_robot.m_rdata.id, "Robot{0}未开火时检测到发射", m_robot.m_rdata.id);
            return;
        }

        // For example, with 50 bullets and DecreaseBullets 2, the 25th event closes the muzzle.
        // With 10 bullets and 1.5, the 7th event brings the count to -0.5 and closes it.
        float dec = AirPlaneEnergyConfig.DecreaseBullets > 0 ? AirPlaneEnergyConfig.DecreaseBullets : 1;
        ShootBullet -= dec;
        if (ShootBullet <= 0)
        {
            Shell.LogInfo_Game(LogType.Log_Robot, m_robot.m_rdata.id, "Robot{0}子弹用完", m_robot.m_rdata.id);
            ShutdownFire();
        }
    }
}
