/// <summary>
/// 杂项管理器
/// </summary>
public class SundryManager : GameServiceObject
{
    private static SundryManager m_ins;          //单例
    /// <summary>
    /// m_data and m_robotMgr are cached in Start, so OnUpdate depends on Start having run first.
    /// </summary>
    private DataManager m_data;
    private RobotManager m_robotMgr;
    
    #region 构造
    private SundryManager() { }
    #endregion

    #region Instance
    public static SundryManager Instance
    {
        get
        {
            if (m_ins == null) m_ins = new SundryManager();
            return m_ins;
        }
    }
    #endregion

    #region Start
    /// <summary>
    /// 初始化
    /// </summary>
    public override void Start()
    {
        m_data = DataManager.Instance;
        m_robotMgr = RobotManager.Instance;
        // Each Tick calls OnUpdate, which rebuilds and sends both sync messages; nothing here
        // stops the timer, and a second call to Start would add another timer.
        Timer timer = new Timer();
        timer.Interval = 300;
        timer.Tick += this.OnUpdate;
        timer.Start();
    }
    #endregion

    #region OnUpdate
    /// <summary>
    /// 逻辑更新
    /// </summary>
    public void OnUpdate()
    {
        // Sundry data goes first, then the performance table, and both messages are built fresh on
        // each call.
        OnSyncSundry();
        OnSyncPerformance();
        
    }
    #endregion

    #region OnSyncSundry
    private void OnSyncSundry()
    {
        SundryInfo sundryInfo = new SundryInfo();
        /* 查询护卫无人机State */
        if (m_robotMgr.robots[(int)RFID.GUARD] != null)
        {
            sundryInfo.redHasGuard = m_robotMgr.robots[(int)RFID.GUARD].m_rdata.m_robotStateMachine.JOINSTATE;
            sundryInfo.redGuardAlive = m_robotMgr.robots[(int)RFID.GUARD].m_rdata.m_robotStateMachine.SURVIVALSTATE;
        }
        if (m_robotMgr.robots[(int)RFID.BLUE_GUARD] != null)
        {
            sundryInfo.blueHasGuard = m_robotMgr.robots[(int)RFID.BLUE_GUARD].m_rdata.m_robotStateMachine.JOINSTATE;
            sundryInfo.blueGuardAlive = m_robotMgr.robots[(int)RFID.BLUE_GUARD].m_rdata.m_robotStateMachine.SURVIVALSTATE;
        }

        /* 查询侦查飞机State */
        if (m_robotMgr.robots[(int)RFID.AIRPLANE] != null)
        {
            sundryInfo.redHasAirplane = m_robotMgr.robots[(int)RFID.AIRPLANE].m_rdata.m_robotStateMachine.JOINSTATE;
            sundryInfo.redAirplaneAlive = m_robotMgr.robots[(int)RFID.AIRPLANE].m_rdata.m_robotStateMachine.SURVIVALSTATE;
        }
        if (m_robotMgr.robots[(int)RFID.BLUE_AIRPLANE] != null)
        {
            sundryInfo.blueHasAirplane = m_robotMgr.robots[(int)RFID.BLUE_AIRPLANE].m_rdata.m_robotStateMachine.JOINSTATE;
            sundryInfo.blueAirplaneAlive = m_robotMgr.robots[(int)RFID.BLUE_AIRPLANE].m_rdata.m_robotStateMachine.SURVIVALSTATE;
        }

        BattleRobotBuff redInvertedShield = null;
        BattleRobotBuff blueInvertedShield = null; 
        // -1 is the value reported when a team's main-hand robot has no shield buff; a found buff
        // replaces it with its CDTime.
        float curRedDefenceTime = -1;
        float curBlueDefenceTime = -1;
        Robot RedMainHandRobot = m_robotMgr.robots[(int)RFID.RED_MAINHAND];
        Robot BlueMainHanRobot = m_robotMgr.robots[(int)RFID.BLUE_MAINHAND];
        // Takes the first buff whose exact runtime type is InventedShieldBuff; the GetType() ==
        // typeof comparison does not match subclasses.
        foreach (BattleRobotBuff item in RedMainHandRobot.buffSlots)
        {
            if (item == null)
            {
                continue;
            }
            if (item.GetType() == typeof(InventedShieldBuff))
            {
                redInvertedShield = item;
                curRedDefenceTime = redInvertedShield.CDTime;
                break;
            }
        }
        
        foreach (BattleRobotBuff item in BlueMainHanRobot.buffSlots)
        {
            if (item == null)
            {
                continue;
            }
            if (item.GetType() == typeof(InventedShieldBuff))
            {
                blueInvertedShield = item;
                curBlueDefenceTime = blueInvertedShield.CDTime;
                break;
            }
        }

        // redShield is set only when the shield buff exists; otherwise only the flag is cleared.
        if (redInvertedShield == null)
        {
            sundryInfo.redHasShield = false;
        }
        else
        {
            sundryInfo.redHasShield = true;
            sundryInfo.redShield = m_data.redBaseShield;
        }

        if (blueInvertedShield == null)
        {
            sundryInfo.blueHasShield = false;
        }
        else
        {
            sundryInfo.blueHasShield = true;
            sundryInfo.blueShield = m_data.blueBaseShield;
        }
        sundryInfo.curRedDefenceTime = curRedDefenceTime;
        sundryInfo.curBlueDefenceTime = curBlueDefenceTime;

        // Remaining guard bullets are 500 minus the bullets counted so far, floored at 0: a
        // bulletSum of 120 gives 380, and 520 gives -20, which becomes 0.
        sundryInfo.redGuardBullets = 500 - m_robotMgr.robots[(int)RFID.GUARD].m_rdata.bulletSum;
        if (sundryInfo.redGuardBullets < 0) sundryInfo.redGuardBullets = 0;

        sundryInfo.blueGuardBullets = 500 - m_robotMgr.robots[(int)RFID.BLUE_GUARD].m_rdata.bulletSum;
        if (sundryInfo.blueGuardBullets < 0) sundryInfo.blueGuardBullets = 0;

        SHIELDDATA sdata = new SHIELDDATA();

        // The shield message repeats the flags from sundryInfo but writes 0 for a missing shield,
        // and the same object is sent to both groups, so each side receives both teams' shield
        // state.
        if (redInvertedShield == null)
        {
            sdata.redHasShield = false;
            sdata.redShield = 0 ;
        }
        else
        {
            sdata.redHasShield = true;
            sdata.redShield = m_data.redBaseShield;
        }

        if (blueInvertedShield == null)
        {
            sdata.blueHasShield = false;
            sdata.blueShield = 0;
        }
        else
        {
            sdata.blueHasShield = true;
            sdata.blueShield = m_data.blueBaseShield;
        }

        PostProto(ProtoDef.ShieldData, sdata, (int)NetDefine.RED_GROUP);
        PostProto(ProtoDef.ShieldData, sdata, (int)NetDefine.BLUE_GROUP);
    }
    #endregion

    #region OnSyncPerformance
    private void OnSyncPerformance()
    {
        // Copies PerformanceConfig's four hero and four infantry entries into the message on every
        // call; PerformanceConfig.LoadConfig must have run first, or Infantry is null and the loop
        // throws.
        PerformanceSync info = new PerformanceSync();
        info.hero = new PerformanceSyncInfo[4];
        info.infantry = new PerformanceSyncInfo[4];
        for (int i = 0; i < 4; i++)
        {
            PerformanceInfo pInfo = PerformanceConfig.Infantry[i];
            info.infantry[i].subPoint = pInfo.subPoint;
            info.infantry[i].hp = pInfo.hp;
            info.infantry[i].shootspeed = pInfo.shootSpeed;
            // fixPower goes into cachepower, matching the CachesPower element it was read from.
            info.infantry[i].cachepower = pInfo.fixPower;
        }
        for (int i = 0; i < 4; i++)
        {
            PerformanceInfo pInfo = PerformanceConfig.Hero[i];
            info.hero[i].subPoint = pInfo.subPoint;
            info.hero[i].hp = pInfo.hp;
            info.hero[i].shootspeed = pInfo.shootSpeed;
            info.hero[i].cachepower = pInfo.fixPower;
        }
        // The upgrade table is posted to both groups.
        PostProto(ProtoDef.PerformanceSync, info, (int)NetDefine.RED_GROUP);
        PostProto(ProtoDef.PerformanceSync, info, (int)NetDefine.BLUE_GROUP);
    }
    #endregion

}
