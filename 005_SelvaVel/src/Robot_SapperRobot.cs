/// <summary>
/// Gives the sapper a self-heal buff that it loses when damaged and regains after a damage-free
/// delay. Start removes the buff and arms two LoseBuffBox timers that are already at expiry.
/// OnWound restarts them, or, when the buff is active, strips it and the "工程车提供回血符" buff from every
/// robot and starts a new delay. Update advances the timers by GameService.deltaTime, restores the
/// buff once the first expires while alive, and clears damageFlagWithFiveSecond after the second.
/// </summary>
public class SapperRobot : Robot
{
    //机器人被击打状态
    public bool bHitted = false;
    public LoseBuffBox lose = null;
    public LoseBuffBox loseFiveTime = null;

    public SapperRobot(int id, int type, int level)
        : base(id, type, level)
    {

    }
    public override void Start()
    {
        base.Start();

        //增益失去Buff时间
        RobotManager.Instance.RemoveBuffInTop(m_rdata.id, "工程车自身回血符");

        lose = new LoseBuffBox(GlobeConfig.SapperLostBuffTime);
        // With curTime already at loseTime, the first Update after Start restores the buff at once
        // unless a wound resets the timer first.
        lose.curTime = GlobeConfig.SapperLostBuffTime;
        loseFiveTime = new LoseBuffBox(GlobeConfig.DamegeLostBuffTime);
        loseFiveTime.curTime = GlobeConfig.DamegeLostBuffTime;
        m_rdata.damageFlagWithFiveSecond = false;
    }

    public override void OnWound(int val, int hpChangeType)
    {
        //判断是否受伤来达到5s受伤机制
        m_rdata.damageFlagWithFiveSecond = true;

        base.OnWound(val, hpChangeType);
        if (loseFiveTime != null)
            loseFiveTime.curTime = 0;
        // A non-null lose means the buff is not active, so the damage-free wait just restarts;
        // null means Update already restored it.
        if (lose != null)
        {
            lose.curTime = 0;
        }
        else if (m_data.progress == (byte)RMRoboStatus.ALIVE)
        {

            RobotManager.Instance.RemoveBuffInTop(m_rdata.id, "工程车自身回血符");
            for (int j = 0; j < RobotManager.Instance.robots.Length; j++)
            {
                if (RobotManager.Instance.robots[j] != null && RobotManager.Instance.robots[j].CheckBuffExist("工程车提供回血符"))
                {
                    RobotManager.Instance.robots[j].RemoveBuffByKey("工程车提供回血符");
                }
            }
            lose = new LoseBuffBox(GlobeConfig.SapperLostBuffTime);
        }
    }


    public override void Update()
    {
        base.Update();
        if (lose != null && lose.loseTime > 0)
        {
            lose.curTime += GameService.deltaTime;
        }

        if (loseFiveTime != null && loseFiveTime.loseTime > 0)
            loseFiveTime.curTime += GameService.deltaTime;

        // Setting lose to null marks the buff as active and stops this timer until the next wound.
        if (lose != null && lose.loseTime > 0 && lose.curTime >= lose.loseTime && m_data.progress == (byte)RMRoboStatus.ALIVE)
        {
            RobotManager.Instance.AddBuffInTop(m_rdata.id, "工程车自身回血符");
            lose = null;
        }

        // loseFiveTime is not cleared on expiry, so the flag is set false again each later frame
        // until a wound restarts the timer.
        if (loseFiveTime != null && loseFiveTime.loseTime > 0 && loseFiveTime.curTime >= loseFiveTime.loseTime && m_data.progress == (byte)RMRoboStatus.ALIVE)
        {
            //清除伤害机制受击状态
            m_rdata.damageFlagWithFiveSecond = false;
        }
    }

    public override bool Proc_OnDeath(int deathType)
    {
        bool died = base.Proc_OnDeath(deathType);
        // Both timers are dropped on death, so Update stops counting and OnWound's ALIVE check
        // keeps it from rearming them.
        if (died && lose != null)
            lose = null;
        if (died && loseFiveTime != null)
            loseFiveTime = null;
        
        return died;
    }
}

/// <summary>
/// Timer record: the owner adds elapsed time to curTime and compares it with loseTime;
/// SapperRobot.Update never advances a timer whose loseTime is zero or less.
/// </summary>
public class LoseBuffBox
{
    //失去Buff的时长
    public float loseTime;
    //当前时间记录
    public float curTime = 0;

    //构造函数
    public LoseBuffBox(float _loseTime)
    {
        this.loseTime = _loseTime;
    }
}
