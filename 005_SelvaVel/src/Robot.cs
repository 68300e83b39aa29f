using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

//Robot类
public class Robot : GameServiceObject
{
    /// <summary>
    /// Robots of this type, like radar robots, are left out of the own-team big rune buffs in
    /// CheckSelfBigRuneAura.
    /// </summary>
    const byte ObserverRobotType = 128;

    /// <summary>
    /// The robot's RobotData is kept in this singleton's robots array rather than in the Robot
    /// object. It therefore outlives the Robot and is picked up again when a new Robot is built for
    /// the same id.
    /// </summary>
    public DataManager m_data; 
    protected RobotManager m_rbMgr;
    private AuraManager m_auraMgr;

    /// <summary>
    /// Same object as m_data.robots[id], assigned in InitRobotData; every check and HP change in
    /// this class reads and writes it.
    /// </summary>
    public RobotData m_rdata;

    /// <summary>
    /// Each module is constructed with this robot in the constructor and destroyed in OnDestroy.
    /// </summary>
    public BuffModule buffModule;
    public ControlModule controlModule;
    public DeviceModule deviceModule;
    /// <summary>
    /// Stays null for watcher robots, which is why OnDestroy null-checks it.
    /// </summary>
    public OverLimitModule overlimitModule;
    public WifiModule wifiModule;
    public AddHPModule hpModule;
    /// <summary>
    /// Fixed array of 8 slots, where null marks a free slot. AddBuff fills the first free one, and
    /// the Remove* methods null a slot after destroying its buff.
    /// </summary>
    public BattleRobotBuff[] buffSlots;
    public BuffMaskModule buffMaskModule;

    /// <summary>
    /// Seconds of live, unpaused RTS time since the last experience tick; CheckUpgrade grants
    /// experience each time it passes 12.
    /// </summary>
    float m_uprgadeTime;
    /// <summary>
    /// Grows by deltaTime each tick. Once it reaches 2 s while CONNCETSTATE is true, Kick runs and
    /// the value is set back to 0.
    /// </summary>
    public float m_sessionTime;
    /// <summary>
    /// Seconds spent disconnected-but-joined during RTS or match-over. It is cleared only when it
    /// reaches 20 s, so separate disconnections add up toward that limit.
    /// </summary>
    public float robotOfflineTime;
    public float m_time;
    /// <summary>
    /// Seconds the IDCONFLICT flag has been set; at 2 s the flag is cleared.
    /// </summary>
    float m_idConflictTime;
    /// <summary>
    /// Last seen presence of each rune aura. The Check*RuneAura methods compare against these so
    /// buffs are added or removed only when presence changes, not on every tick.
    /// </summary>
    bool bMyBigRuneAchieved, bEnemyBigRuneAchieved;
    bool bMySmallRuneAchieved, bEnemySmallRuneAchieved;

    /// <summary>
    /// val is added to HP as given, so callers pass a negative amount to deduct. The return value
    /// is the real change, e.g. curhp 30 and val -50 leaves 0 HP and returns -30.
    /// </summary>
    public int BuckleBloodByModuleOffline(int val, int offlinecount, string offlineModule)
    {
        int hpchange = ChangeBlood(val, HpChangeType.HpMulitpleModule);

        Shell.LogInfo_Game(LogType.Log_Robot, m_rdata.userid, "Robot[{0}] 扣血值：{1}，扣血类型：{2}， 离线数量：{3}， 剩余血量值：{4} 具体模块:{5}",
            m_rdata.userid,
            hpchange,
            HpChangeType.HpChangeDescription[HpChangeType.HpMulitpleModule],
            offlinecount,
            m_rdata.curhp,
            offlineModule);

        return hpchange;
    }
    /// <summary>
    /// Used by Proc_OnHit after buff scaling. Besides logging, it broadcasts the real change to all
    /// clients.
    /// </summary>
    public int BuckleBloodByHit(int val, int hitType, int strikeId, float pressure)
    {
        int hpchange = ChangeBlood(val, hitType);

        Shell.LogInfo_Game(LogType.Log_Robot, m_rdata.userid, "Robot[{0}] 扣血值：{1}，扣血类型：{2}， 装甲ID：{3}, 压力值：{4}， 剩余血量值：{5}, 位置:({6:0.00},{7:0.00})",
            m_rdata.userid,
            hpchange,
            HpChangeType.HpChangeDescription[hitType],
            strikeId,
            pressure,
            m_rdata.curhp,
            m_rdata.x,
            m_rdata.y);

        // hurtData.val carries the clamped change rather than the requested val, so clients see 0
        // for a hit on a dead or invincible robot.
        RobotHurtData hurtData = new RobotHurtData();
        hurtData.robotID = m_rdata.userid;
        hurtData.hitType = hitType;
        hurtData.val = hpchange;
        hurtData.strikeId = strikeId;
        PostProto(ProtoDef.RobotHurtValue, hurtData, UserID.CLIENTS_ALL);

        return hpchange;
    }
    /// <summary>
    /// curpower is used only in the log text.
    /// </summary>
    public int BuckleBloodByOverPower(int val, float curpower)
    {
        int hpchange = ChangeBlood(val, HpChangeType.HpOverPower);

        Shell.LogInfo_Game(LogType.Log_Robot, m_rdata.userid, "Robot[{0}] 扣血值：{1}，扣血类型：{2}， 功率为：{3}W， 剩余血量值：{4}",
            m_rdata.userid,
            hpchange,
            HpChangeType.HpChangeDescription[HpChangeType.HpOverPower],
            curpower,
            m_rdata.curhp);

        return hpchange;
    }
    /// <summary>
    /// curheat is used only in the log text; bullettype is not read.
    /// </summary>
    public int BuckleBloodByOverHeat(int val, float curheat, int bullettype)
    {
        int hpchange = ChangeBlood(val, HpChangeType.HpOverEnergy);

        Shell.LogInfo_Game(LogType.Log_Robot, m_rdata.userid, "Robot[{0}] 扣血值：{1}，扣血类型：{2}， 热量为：{3}J， 剩余血量值：{4}",
            m_rdata.userid,
            hpchange,
            HpChangeType.HpChangeDescription[HpChangeType.HpOverEnergy],
            curheat,
            m_rdata.curhp);

        return hpchange;
    }
    /// <summary>
    /// curspeed is used only in the log text; bullettype is not read.
    /// </summary>
    public int BuckleBloodByOverShootSpeed(int val, float curspeed, int bullettype)
    {
        int hpchange = ChangeBlood(val, HpChangeType.HpOverSpeed);

        Shell.LogInfo_Game(LogType.Log_Robot, m_rdata.userid, "Robot[{0}] 扣血值：{1}，扣血类型：{2}， 射速为：{3}m/s， 剩余血量值：{4}",
            m_rdata.userid,
            hpchange,
            HpChangeType.HpChangeDescription[HpChangeType.HpOverSpeed],
            curspeed,
            m_rdata.curhp);

        return hpchange;
    }
    /// <summary>
    /// curfreq is used only in the log text; bullettype is not read.
    /// </summary>
    public int BuckleBloodByOverFreq(int val, float curfreq, int bullettype)
    {
        int hpchange = ChangeBlood(val, HpChangeType.HpOverFreq);

        Shell.LogInfo_Game(LogType.Log_Robot, m_rdata.userid, "Robot[{0}] 扣血值：{1}，扣血类型：{2}， 频率为：{3}Hz， 剩余血量值：{4}",
            m_rdata.userid,
            hpchange,
            HpChangeType.HpChangeDescription[HpChangeType.HpOverFreq],
            curfreq,
            m_rdata.curhp);

        return hpchange;
    }
    /// <summary>
    /// HpWIFIOffline is one of the two change types that ChangeBlood applies even to watchers and
    /// to robots holding the invincibility buff.
    /// </summary>
    public int BuckleBloodByWIFIOffline(int val, float offtime)
    {

        int hpchange = ChangeBlood(val, HpChangeType.HpWIFIOffline);

        Shell.LogInfo_Game(LogType.Log_Robot, m_rdata.userid, "Robot[{0}] 扣血值：{1}，扣血类型：{2}， 离线时间：{3}s， 剩余血量值：{4}",
            m_rdata.userid,
            hpchange,
            HpChangeType.HpChangeDescription[HpChangeType.HpWIFIOffline],
            offtime,
            m_rdata.curhp);

        return hpchange;
    }
    /// <summary>
    /// HpByServer, like HpWIFIOffline, bypasses the watcher and invincibility checks in
    /// ChangeBlood, so a server deduction always lands on a living robot.
    /// </summary>
    public int BuckleBloodByServer(int val)
    {
        int hpchange = ChangeBlood(val, HpChangeType.HpByServer);

        Shell.LogInfo_Game(LogType.Log_Robot, m_rdata.userid, "Robot[{0}] 扣血值：{1}，扣血类型：{2}， 剩余血量值：{3}",
           m_rdata.userid,
            hpchange,
            HpChangeType.HpChangeDescription[HpChangeType.HpByServer],
            m_rdata.curhp);

        return hpchange;
    }
    /// <summary>
    /// Unlike most deductions, this one logs nothing when no HP moved, for example when the robot
    /// is already dead or holds the invincibility buff.
    /// </summary>
    public int BuckleBloodByWarning(int val)
    {
        int hpchange = ChangeBlood(val, HpChangeType.HpTogetherWarning);

        // A zero change ends here before the log call.
        if (hpchange == 0)
            return 0;

        Shell.LogInfo_Game(LogType.Log_Robot, m_rdata.userid, "Robot[{0}] 扣血值：{1}，扣血类型：{2}， 剩余血量值：{3}",
            m_rdata.userid,
            hpchange,
            HpChangeType.HpChangeDescription[HpChangeType.HpTogetherWarning],
            m_rdata.curhp);

        return hpchange;
    }
    /// <summary>
    /// val is positive and ChangeBlood caps the result at fixHp. For example, curhp 195, fixHp 200
    /// and val 20 heals 5 and returns 5.
    /// </summary>
    public int HealByHealRFID(int val)
    {
        int hpchange = ChangeBlood(val, HpChangeType.HpHealByHealRFID);
        // A zero change (full HP, dead robot or invincibility) returns before any record or log is
        // made.
        if (hpchange == 0)
            return 0;

        // Armor -1 marks a change not tied to an armor plate. bDeath is false because a heal
        // cannot kill.
        Proc_HitRecord(-1, hpchange, HpChangeType.HpHealByHealRFID, false);

        Shell.LogInfo_Game(LogType.Log_Robot, m_rdata.userid, "Robot[{0}] 回血值：{1}，回血类型：{2}， 剩余血量值：{3}",
               m_rdata.userid,
               hpchange,
               HpChangeType.HpChangeDescription[HpChangeType.HpHealByHealRFID],
               m_rdata.curhp);

        return hpchange;
    }

    /// <summary>
    /// Shares HpHealByHealRFID as its change type with HealByHealRFID and HealBySapperRFID. Only
    /// the log label differs, so the record events cannot tell these three apart.
    /// </summary>
    public int HealByRecoverPoint(int val)
    {
        int hpchange = ChangeBlood(val, HpChangeType.HpHealByHealRFID);
        if (hpchange == 0)
            return 0;

        Proc_HitRecord(-1, hpchange, HpChangeType.HpHealByHealRFID, false);

        Shell.LogInfo_Game(LogType.Log_Robot, m_rdata.userid, "Robot[{0}] 回血值：{1}，回血类型：{2}， 剩余血量值：{3}",
            m_rdata.userid,
            hpchange,
            "补血点恢复",
            m_rdata.curhp);

        return hpchange;
    }

    /// <summary>
    /// Same flow as the other heals, recorded as HpIncreasePerformance.
    /// </summary>
    public int HealByPerformance(int val)
    {
        int hpchange = ChangeBlood(val, HpChangeType.HpIncreasePerformance);
        if (hpchange == 0)
            return 0;

        Proc_HitRecord(-1, hpchange, HpChangeType.HpIncreasePerformance, false);

        Shell.LogInfo_Game(LogType.Log_Robot, m_rdata.userid, "Robot[{0}] 回血值：{1}，回血类型：{2}， 剩余血量值：{3}",
            m_rdata.userid,
            hpchange,
            "性能等级提升",
            m_rdata.curhp);

        return hpchange;
    }

    /// <summary>
    /// Recorded with the HpHealByHealRFID type; only the log label marks the source.
    /// </summary>
    public int HealBySapperRFID(int val)
    {
        int hpchange = ChangeBlood(val, HpChangeType.HpHealByHealRFID);
        if (hpchange == 0)
            return 0;

        Proc_HitRecord(-1, hpchange, HpChangeType.HpHealByHealRFID, false);

        Shell.LogInfo_Game(LogType.Log_Robot, m_rdata.userid, "Robot[{0}] 回血值：{1}，回血类型：{2}， 剩余血量值：{3}",
            m_rdata.userid,
            hpchange,
            "工程车提供",
            m_rdata.curhp);

        return hpchange;
    }

    /// <summary>
    /// Recorded and counted in statistics as HpKillGuardHeal.
    /// </summary>
    public int HealByGuardKill(int val)
    {
        int hpchange = ChangeBlood(val, HpChangeType.HpKillGuardHeal);
        if (hpchange == 0)
            return 0;

        Proc_HitRecord(-1, hpchange, HpChangeType.HpKillGuardHeal, false);

        Shell.LogInfo_Game(LogType.Log_Robot, m_rdata.userid, "Robot[{0}] 回血值：{1}，回血类型：{2}， 剩余血量值：{3}",
            m_rdata.userid,
            hpchange,
            "哨兵击杀回血",
            m_rdata.curhp);

        return hpchange;
    }

    /// <summary>
    /// Recorded as HpAttackGuardHeal.
    /// </summary>
    public int HealByGuardAttack(int val)
    {
        int hpchange = ChangeBlood(val, HpChangeType.HpAttackGuardHeal);
        if (hpchange == 0)
            return 0;

        Proc_HitRecord(-1, hpchange, HpChangeType.HpAttackGuardHeal, false);

        Shell.LogInfo_Game(LogType.Log_Robot, m_rdata.userid, "Robot[{0}] 回血值：{1}，回血类型：{2}， 剩余血量值：{3}",
            m_rdata.userid,
            hpchange,
            "哨兵攻击回血",
            m_rdata.curhp);

        return hpchange;
    }

    /// <summary>
    /// Recorded as HpHealBySapperSelf, and the log label comes from the shared description table.
    /// </summary>
    public int HealBySapperSelf(int val)
    {
        int hpchange = ChangeBlood(val, HpChangeType.HpHealBySapperSelf);
        if (hpchange == 0)
            return 0;

        Proc_HitRecord(-1, hpchange, HpChangeType.HpHealBySapperSelf, false);

        Shell.LogInfo_Game(LogType.Log_Robot, m_rdata.userid, "Robot[{0}] 回血值：{1}，回血类型：{2}， 剩余血量值：{3}",
            m_rdata.userid,
            hpchange,
            HpChangeType.HpChangeDescription[HpChangeType.HpHealBySapperSelf],
            m_rdata.curhp);

        return hpchange;
    }

    /// <summary>
    /// Reset to -1 in InitRobotData; no other method in this class reads it.
    /// </summary>
    public int last_seq_num = -1;               //上一次的击打序列号
    /// <summary>
    /// One recent-sequence queue per armor index 0–6, filled by HasAmorSeq. An armorNumber of 7 or
    /// more is outside the array.
    /// </summary>
    public Queue<int>[] seq_list = new Queue<int>[7];

    /// <summary>
    /// InitRobotData runs before the modules are built, so m_rdata is already set when each module
    /// constructor receives this.
    /// </summary>
    public Robot(int id, int type,int level)
    {
        m_data = DataManager.Instance;
        m_rbMgr = RobotManager.Instance;
        m_auraMgr = AuraManager.Instance;

        buffSlots = new BattleRobotBuff[8];

        InitRobotData(id, type, level);

        buffModule = new BuffModule(this);
        controlModule = new ControlModule(this);
        deviceModule = new DeviceModule(this);
        // Watchers get no over-limit module; every other type gets one.
        if (type != (int)RobotType.WATCHER_ROBOT)
            overlimitModule = new OverLimitModule(this);
        wifiModule = new WifiModule(this);
        buffMaskModule = new BuffMaskModule(this);
        hpModule = new AddHPModule(this);

        // Fills all seven queues so HasAmorSeq never meets a null entry.
        for (int i = 0; i < 7; ++i)
        {
            seq_list[i] = new Queue<int>();
        }

        weapnfire_sq_array = new Queue<int>();
    }

    /// <summary>
    /// Reuses the record already in m_data.robots[id] if there is one, so data written by an
    /// earlier Robot for the same id carries over. It then resets per-life fields.
    /// </summary>
    void InitRobotData(int id, int type, int level)
    {
        // The record is created only the first time an id is seen.
        if (m_data.robots[id] == null)
        {
            m_data.robots[id] = new RobotData();
        }
        m_rdata = m_data.robots[id];
        m_rdata.id = id;
        m_rdata.userid = id;
        m_rdata.type = type;
        m_rdata.level = level;
        // The state machine is created once per record and kept across later constructions for the
        // same id.
        if (m_rdata.m_robotStateMachine == null)
            m_rdata.m_robotStateMachine = new RobotStatusMachine(m_rdata);
        // Ids 1–11 go to team 1 and ids 101–111 to team 2; any other id, such as 50 or 12, gets
        // team 0. The aura checks give team 0 no rune auras.
        if (m_rdata.userid >= 1 && m_rdata.userid < 12)
            m_rdata.teamId = 1;
        else if (m_rdata.userid >= 101 && m_rdata.userid < 112)
            m_rdata.teamId = 2;
        else
            m_rdata.teamId = 0;

        // A fresh RTSData is made on every construction, so the per-life damage statistics that
        // Proc_OnDeath reports start empty after each Resurgence.
        m_rdata.rtsData = new RTSData();
        // Zeroed here, which is why Resurgence saves byAttackTotal and the three level fields
        // before it builds the replacement robot.
        m_rdata.byAttackTotal = 0;
        m_rdata.murderId = 0;

        m_rdata.m_robotStateMachine.SetShootPowerUpState(true);
        last_seq_num = -1;
        m_rdata.hpLevel = 0;
        m_rdata.chassisPowerLevel = 0;
        m_rdata.shootSpeedLevel = 0;
    }

    /// <summary>
    /// Order matters within a tick. UpdateRobotMachine refreshes SURVIVALSTATE from curhp before
    /// CheckRobotOfflineTime reads it, and CheckUpgrade uses the previous tick's state.
    /// </summary>
    public override void Update()
    { 
        CheckUpgrade();
        CheckSessionTime();
        UpdateRobotMachine();
        CheckRobotOfflineTime();
        CheckIDConflict();
        UpdateAura();
        UpdatePower();
    }

    /// <summary>
    /// Repeats every tick while shoot power-up is off. ShootPowerOff is called until shooters_power
    /// reads 1.
    /// </summary>
    void UpdatePower()
    {
        if (!m_rdata.m_robotStateMachine.ShootPowerUp)
        {
            //关闭功率
            if(m_rdata.shooters_power != 1)
                controlModule.ShootPowerOff();
        }
    }

    /// <summary>
    /// Buffs are destroyed first through RemoveAllBuff, then each module that exists.
    /// buffMaskModule is only dropped, not passed to Destroy.
    /// </summary>
    public override void OnDestroy()
    {
        RemoveAllBuff();
        //释放自己已经持有的模块
        if (buffModule != null)
            ServiceObject.Destroy(buffModule);
        if (controlModule != null)
            ServiceObject.Destroy(controlModule);
        if (deviceModule != null)
            ServiceObject.Destroy(deviceModule);
        if (overlimitModule != null)
            ServiceObject.Destroy(overlimitModule);
        if (wifiModule != null)
            ServiceObject.Destroy(wifiModule);
        if (buffMaskModule != null)
            buffMaskModule = null;
        if (hpModule != null)
            ServiceObject.Destroy(hpModule);          
        Shell.LogInfo_Game(LogType.Log_Robot,m_rdata.userid, "Robot{0}{1}对象被销毁释放", m_rdata.userid, Utility.GetRobotNameByRobotID(m_rdata.type));
    }

    /// <summary>
    /// The counter is only cleared here when it causes a kick, so a stale connection is dropped 2 s
    /// after the counter was last set to zero.
    /// </summary>
    void CheckSessionTime()
    {
        m_sessionTime += GameService.deltaTime;
        if (m_sessionTime >= 2f && m_rdata.m_robotStateMachine.CONNCETSTATE)
        {
            m_sessionTime = 0;
            Kick();
        }
    }
    /// <summary>
    /// Runs only during RTS or match-over. A robot that is joined but not connected for 20 s in
    /// total loses its full HP through the WiFi path, but only if it is still alive.
    /// </summary>
    void CheckRobotOfflineTime()
    {
        if (m_data.progress != (int)ProgressEnum.Progress_RTS && m_data.progress != (int)ProgressEnum.Progress_MATCHOVER)
            return;
        if (!m_rdata.m_robotStateMachine.CONNCETSTATE && m_rdata.m_robotStateMachine.JOINSTATE)
        {
            robotOfflineTime += GameService.deltaTime;
            // Resetting before the survival check means a dead robot also starts a new 20 s count.
            if (robotOfflineTime >= 20)//20秒重连结算血量
            {
                robotOfflineTime = 0.0f;
                if (!m_rdata.m_robotStateMachine.SURVIVALSTATE)
                    return;
                Proc_WifiOfflineOverTime();
            }
        }
    }
    /// <summary>
    /// Rebuilds the state machine's survival, module-online, battery and WiFi flags from the
    /// current RobotData every tick.
    /// </summary>
    void UpdateRobotMachine()
    {
        //设置机器人存活状态机状态
        if (m_rdata.curhp > 0)
            m_rdata.m_robotStateMachine.SetRobotSurvivalState(true);
        else 
            m_rdata.m_robotStateMachine.SetRobotSurvivalState(false);

        // CheckModulesOnline stops at the first failing check because && short-circuits.
        bool bModuleOnline = CheckModulesOnline();
        m_rdata.m_robotStateMachine.SetRobotModuleOnline(bModuleOnline);
        bool bBatteryLow = CheckBattery();
        m_rdata.m_robotStateMachine.SetRobotBatteryLow(bBatteryLow);
        bool bWifiWeak = CheckWifiWeak();
        m_rdata.m_robotStateMachine.SetRobotWifiWeak(bWifiWeak);
    }

    /// <summary>
    /// Modules are online only when every category has at least as many live units as the robot's
    /// configured count for it.
    /// </summary>
    bool CheckModulesOnline()
    {
        //不计算小能量
        return CheckStrikes() && CheckShooters() && CheckRFIDs() && CheckUWB() && CheckCamera() && CheckLightBar() && CheckCap();
    }

    /// <summary>
    /// Counts how many of the ten armor flags are set, not which ones. With amorNum 4, any four
    /// live plates pass and three fail.
    /// </summary>
    bool CheckStrikes()
    {
        bool bamor = true;
        int count = 0;
        if (m_rdata.strike0) count++;
        if (m_rdata.strike1) count++;
        if (m_rdata.strike2) count++;
        if (m_rdata.strike3) count++;
        if (m_rdata.strike4) count++;
        if (m_rdata.strike5) count++;
        if (m_rdata.strike6) count++;
        if (m_rdata.strike7) count++;
        if (m_rdata.strike8) count++;
        if (m_rdata.strike9) count++;
        if (count < m_rdata.amorNum)
        {
            bamor = false;
        }
        return bamor;
    }
    /// <summary>
    /// A robot with small shooters needs smallShooterOnline1 set, and one with big shooters needs
    /// bigShooterOnline set; a count of 0 skips that check.
    /// </summary>
    bool CheckShooters()
    {
        bool bshooter = true;
        if (m_rdata.smallShooterNum > 0 && !m_rdata.smallShooterOnline1)
        {
            bshooter = false;
        }
        if (m_rdata.bigShooterNum > 0 && !m_rdata.bigShooterOnline)
        {
            bshooter = false;
        }
        return bshooter;
    }
    /// <summary>
    /// Counts the two RFID flags against rfidNum; an rfidNum of 0 always passes.
    /// </summary>
    bool CheckRFIDs()
    {
        bool brfid = true;
        int count = 0;
        if (m_rdata.rfid0) count++;
        if (m_rdata.rfid1) count++;
        if (count < m_rdata.rfidNum)
        {
            brfid = false;
        }
        return brfid;
    }
    /// <summary>
    /// A uwbNum of 0 passes even when uwb is false; a uwbNum of 2 can never pass because only one
    /// flag is counted.
    /// </summary>
    bool CheckUWB()
    {
        bool buwb = true;
        int count = 0;
        if (m_rdata.uwb) count++;
        if (count < m_rdata.uwbNum)
        {
            buwb = false;
        }
        return buwb;
    }
    /// <summary>
    /// Only one camera flag is counted, so cameraTxNum above 1 always fails.
    /// </summary>
    bool CheckCamera()
    {
        bool bcamera = true;
        int count = 0;
        if (m_rdata.camera) count++;
        if (count < m_rdata.cameraTxNum)
        {
            bcamera = false;
        }
        return bcamera;
    }
    /// <summary>
    /// The light bar requirement is checked against blood0 alone.
    /// </summary>
    bool CheckLightBar()
    {
        bool bledbar = true;
        int count = 0;
        if (m_rdata.blood0) count++;
        if (count < m_rdata.ledbarNum)
        {
            bledbar = false;
        }
        return bledbar;
    }
    /// <summary>
    /// Passes when the cap flag is set or when capNum is 0.
    /// </summary>
    bool CheckCap()
    {
        bool bcap = true;
        int count = 0;
        if (m_rdata.cap) count++;
        if (count < m_rdata.capNum)
        {
            bcap = false;
        }
        return bcap;
    }
    bool CheckBattery()
    {
        return false;
    }

    /// <summary>
    /// An rssi of 22 or lower counts as weak; 23 or higher does not.
    /// </summary>
    bool CheckWifiWeak()
    {
        bool bweak = false;
        byte threshold = 23;

        if (m_rdata.rssi < threshold)
            bweak = true;
        return bweak;
    }
    public int GetRobotType()
    {
        return m_rdata.type;
    }

    /// <summary>
    /// The gate first drops the session and the state machine is marked disconnected; only then is
    /// the offline event sent. Handlers of that event therefore already see CONNCETSTATE false.
    /// </summary>
    public void Kick()
    {
        //发送RobotRobotDeadEvent事件给数据层(删除机器人网络session信息)
        RemoveRobotSessionEvent removeEvent = new RemoveRobotSessionEvent(m_rdata.userid);
        PostEvent(ServiceID.Gate, removeEvent);

        //更新机器人连接状态机
        m_rdata.m_robotStateMachine.SetConnectionState(false);

        //发送掉线事件
        RobotOfflineEvent robotOffline = new RobotOfflineEvent(m_rdata.userid);
        SendEvent(robotOffline);

        Shell.LogInfo_Game(LogType.Log_Robot, m_rdata.userid, "Robot{0}{1}离线", m_rdata.userid, Utility.GetRobotNameByRobotID(m_rdata.type));
    }

    /// <summary>
    /// Stores the buff in the first null slot and, during RTS, sends an add record. With all 8
    /// slots taken, the buff is not stored or destroyed and only an error is logged.
    /// </summary>
    public void AddBuff(BattleRobotBuff buff)
    {
        for (int i = 0; i < buffSlots.Length; i++)
        {
            if (buffSlots[i] == null)
            {
                buffSlots[i] = buff;

                // Add records are sent only while the match is in RTS progress; buffs added at
                // other times leave no history.
                if (m_data.progress == (int)ProgressEnum.Progress_RTS)
                {
                    BuffToRecordEvent buffHistory = new BuffToRecordEvent(RecordAPIType.Type_Add);

                    buffHistory.recordBuffInfo = new RecordBuffInfo();
                    buffHistory.recordBuffInfo.gameID = m_data.game_id;
                    buffHistory.recordBuffInfo.robot_id = m_rdata.id;
                    buffHistory.recordBuffInfo.buff_key = buff.buffKey;
                    buffHistory.recordBuffInfo.time = m_data.passTime;
                    buffHistory.recordBuffInfo.isAdd = 1;

                    SendEvent(buffHistory);
                }
                return;
            }
        }

        Shell.LogError_Game(LogType.Log_Robot, m_rdata.userid, "BUFF过多,BUFF槽溢出");
    }

    /// <summary>
    /// Matches by reference, so passing a different object with the same key does nothing. The
    /// removal record is sent before the buff object is destroyed.
    /// </summary>
    public void RemoveBuff(BattleRobotBuff buff)
    {
        int index = -1;
        for (int i = 0; i < buffSlots.Length; i++)
        {
            if (buffSlots[i] == buff)
            {
                index = i;
                break;
            }
        }
        if (index == -1)
            return;

        if (m_data.progress == (int)ProgressEnum.Progress_RTS)
        {
            // Removal is marked by isAdd = 0 on the same record event type that AddBuff sends.
            BuffToRecordEvent buffHistory = new BuffToRecordEvent(RecordAPIType.Type_Add);

            buffHistory.recordBuffInfo = new RecordBuffInfo();
            buffHistory.recordBuffInfo.gameID = m_data.game_id;
            buffHistory.recordBuffInfo.robot_id = m_rdata.id;
            buffHistory.recordBuffInfo.buff_key = buff.buffKey;
            buffHistory.recordBuffInfo.time = m_data.passTime;
            buffHistory.recordBuffInfo.isAdd = 0;

            SendEvent(buffHistory);
        }

        ServiceObject.Destroy(buffSlots[index]);
        buffSlots[index] = null;
    }

    /// <summary>
    /// Frees only the first slot whose buffid matches and sends no history record, unlike
    /// RemoveBuff and RemoveBuffByKey.
    /// </summary>
    public void RemoveBuffByID(int buffid)
    {
        int index = -1;
        for (int i = 0; i < buffSlots.Length; i++)
        {
            if (buffSlots[i] == null)
                continue;
            if (buffSlots[i].buffid == buffid)
            {
                index = i;
                break;
            }
        }

        if (index == -1)
            return;

        ServiceObject.Destroy(buffSlots[index]);
        buffSlots[index] = null;
    }

    /// <summary>
    /// Frees only the first slot with this key, so a second buff with the same key stays.
    /// </summary>
    public void RemoveBuffByKey(string buffKey)
    {
        int index = -1;
        for (int i = 0; i < buffSlots.Length; i++)
        {
            if (buffSlots[i] == null)
                continue;
            if (buffSlots[i].buffKey == buffKey)
            {
                index = i;
                break;
            }
        }

        if (index == -1)
            return;


        if (m_data.progress == (int)ProgressEnum.Progress_RTS)
        {
            BuffToRecordEvent buffHistory = new BuffToRecordEvent(RecordAPIType.Type_Add);

            buffHistory.recordBuffInfo = new RecordBuffInfo();
            buffHistory.recordBuffInfo.gameID = m_data.game_id;
            buffHistory.recordBuffInfo.robot_id = m_rdata.id;
            // The key is read from the slot before Destroy and the null assignment below clear it.
            buffHistory.recordBuffInfo.buff_key = buffSlots[index].buffKey;
            buffHistory.recordBuffInfo.time = m_data.passTime;
            buffHistory.recordBuffInfo.isAdd = 0;

            SendEvent(buffHistory);
        }

        ServiceObject.Destroy(buffSlots[index]);
        buffSlots[index] = null;
    }

    /// <summary>
    /// Destroys every buff without sending removal records. Proc_OnDeath, OnDestroy and Resurgence
    /// all rely on it to empty the slots.
    /// </summary>
    public void RemoveAllBuff()
    {
        for (int i = 0; i < buffSlots.Length; i++)
        {
            if (buffSlots[i] == null)
                continue;

            ServiceObject.Destroy(buffSlots[i]);
            buffSlots[i] = null;
        }
    }

    /// <summary>
    /// Resets the timer of the first buff with the key only; a later duplicate keeps its timer.
    /// </summary>
    public void ResetBuffCD(string buffkey)
    {
        foreach (BattleRobotBuff buff in buffSlots)
        {
            if (buff == null)
            {
                continue;
            }
            if (buff.buffKey == buffkey)
            {
                buff.ResetTime();
                break;
            }
        }
    }

    public bool CheckBuffExist(string buffkey)
    {
        bool result = false;
        foreach (BattleRobotBuff buff in buffSlots)
        {
            if (buff == null)
            {
                continue;
            }
            if (buff.buffKey == buffkey)
            {
                result = true;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Unlike FindBuff, returns every match; the list is empty, never null, when none match.
    /// </summary>
    public List<BattleRobotBuff> FindBuffs(string buffkey)
    {
        List<BattleRobotBuff> result = new List<BattleRobotBuff>();
        foreach (BattleRobotBuff buff in buffSlots)
        {
            if (buff != null && buff.buffKey == buffkey)
                result.Add(buff);
        }
        return result;
    }

    /// <summary>
    /// Returns the first buff with the key in slot order, or null. The aura checks use it right
    /// after adding a buff to set that buff's start time.
    /// </summary>
    public BattleRobotBuff FindBuff(string buffkey)
    {
        BattleRobotBuff result = null;
        foreach (BattleRobotBuff buff in buffSlots)
        {
            if (buff == null)
            {
                continue;
            }
            if (buff.buffKey == buffkey)
            {
                result = buff;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Every HP change goes through here. Watchers and robots holding the invincibility buff are
    /// immune to all but server and WiFi-offline changes. A dead robot cannot change at all. The
    /// new value is clamped to 0..fixHp, and the real difference is returned and, when negative,
    /// passed to OnWound.
    /// </summary>
    int ChangeBlood(int val, int hpChangeType, int pram = 0)
    {
        if (hpChangeType != HpChangeType.HpByServer && hpChangeType != HpChangeType.HpWIFIOffline)
        {
            if (m_rdata.type == RobotType.WATCHER_ROBOT)
            {
                return 0;
            }

            // Any slot holding the invincibility key blocks the change, heals included.
            foreach (BattleRobotBuff b in buffSlots)
            {
                if (b != null)
                {
                    if (b.buffKey == "持续无敌符")
                    {
                        return 0;
                    } 
                }
            }
        }
        else //服务器扣血不考虑无敌符
        {
           
        }

        // Once HP is 0, nothing changes it here, heals included; Resurgence restores HP by writing
        // curhp directly.
        if (m_rdata.curhp <= 0) return 0;

        int trueVal = 0;
        int oldHp = m_rdata.curhp;
        int newHp = m_rdata.curhp;
        newHp += val;
        // Example: curhp 100, fixHp 200 and val -150 give -50, which is clamped to 0; trueVal is
        // -100 and OnWound receives -100.
        if (newHp > m_rdata.fixHp) newHp = m_rdata.fixHp;
        else if (newHp < 0) newHp = 0;
        m_rdata.curhp = newHp;

        trueVal = newHp - oldHp;

        // Heals and zero changes skip the wound statistics.
        if (trueVal < 0)
            OnWound(trueVal, hpChangeType);


        return trueVal;
    }

    /// <summary>
    /// val is negative here. Every wound goes into RTSData statistics. Only the bullet, missile,
    /// golf-ball, warning and server types add to the robot's byAttackTotal and, during RTS, to a
    /// team total.
    /// </summary>
    public virtual void OnWound(int val, int hpChangeType)
    {
        m_rdata.rtsData.StatisticData(val, hpChangeType);
        if (hpChangeType == HpChangeType.HpByFreeBullet
            || hpChangeType == HpChangeType.HpByMissile
            || hpChangeType == HpChangeType.HpByGolfBall
            || hpChangeType == HpChangeType.HpTogetherWarning
            || hpChangeType == HpChangeType.HpByServer)
        {
            // Math.Abs turns the negative change into a positive total, so -30 adds 30.
            m_rdata.byAttackTotal += Math.Abs(val);
            if (m_data.progress == (int)ProgressEnum.Progress_RTS)
            {
                if (m_rdata.type != RobotType.WATCHER_ROBOT)
                {
                    // The index is 2 minus GetTeamId's result, so damage to a robot whose team id
                    // is 1 is added to teamInfo[1] and damage to one whose team id is 2 to
                    // teamInfo[0]. Watchers are excluded.
                    m_data.teamInfo[2 - RobotManager.GetTeamId(m_rdata.id)].totalHurt += Math.Abs(val);
                }
            }
        }
    }

    /// <summary>
    /// Builds a base damage from the hit type, scales it by the buffs, applies it, then runs death
    /// handling, recording and the client notification in that order. Dead robots return at once.
    /// </summary>
    public virtual void Proc_OnHit(int hittype,int amornumber, float pressure)
    {
        if (m_rdata.curhp <= 0)
            return;

        int basic_val = 0;
        // The configured hurt values are negated so ChangeBlood subtracts them. A hit type not in
        // this list keeps a base of 0.
        if (hittype == HpChangeType.HpByGolfBall)
            basic_val = -m_rdata.hurtGolf;
        else if (hittype == HpChangeType.HpByMissile)
            basic_val = -m_rdata.hurtMissle;
        else if (hittype == HpChangeType.HpByFreeBullet)
            basic_val = -m_rdata.hurtBullet;
        else if (hittype == HpChangeType.HpByCheck)
            basic_val = -m_rdata.hurtCrash;

        // Each buff writes its effect into the visitor. The shield percentage, the vulnerability
        // factor and whether the attack counts are read back below.
        CalcDamageVisitor visitor = new CalcDamageVisitor();

        //写入BUFF效果
        foreach (BattleRobotBuff buff in buffSlots)
        {
            if (buff != null)
            {
                buff.CalculateDamage(visitor);
            }
        }
        if (visitor.attackValid)
        {
            // Collision and missile damage use only the shield. Example: hurtMissle 100 with
            // shieldPercent 0.5 gives -50.
            if (hittype == HpChangeType.HpByCheck || hittype == HpChangeType.HpByMissile)
            {
                basic_val = (int)Math.Round(basic_val * (1 - visitor.shieldPercent), MidpointRounding.AwayFromZero);//不受防御符影响
            }
            else
            {
                // Other hits also scale by vulnerability. For example, hurtBullet 10,
                // vulnerablePercent 1.5 and shieldPercent 0.5 give -7.5, which rounds away from
                // zero to -8.
                basic_val = (int)Math.Round(basic_val * visitor.vulnerablePercent * (1 - visitor.shieldPercent), MidpointRounding.AwayFromZero);
            }  
        }
        else
        {
            // An invalid attack deals no damage, but it is still logged, recorded and sent to
            // clients below.
            basic_val = 0;
        }

        // The clamped change replaces the computed damage, so the record below holds what was
        // actually lost, not what was requested.
        basic_val = BuckleBloodByHit(basic_val, hittype, amornumber, pressure);

        // Runs after the deduction so it sees the new curhp; it returns true only when this hit
        // caused the death.
        bool bDeath = Proc_OnDeath(hittype);
        Proc_HitRecord(amornumber, basic_val, hittype, bDeath);
        PostClientsHitNotify(amornumber, hittype);

        RFIDManager2020.Instance.islandManager.SubTempEnergy(hittype, m_rdata.id);
    }

    /// <summary>
    /// Server kill: a level-4 warning is counted against the robot's side, all HP is removed
    /// through the path that ignores invincibility, and the robot is put into server death. The
    /// warning is then reported through StudentInterface.
    /// </summary>
    public virtual void Proc_ServerKill()
    {
        //统计警告数
        if (m_rdata.id < 100)
        {
            // Ids below 100 count toward teamInfo[0] and all others toward teamInfo[1].
            DataManager.Instance.teamInfo[0].warning4Count++;
        }
        else
        {
            DataManager.Instance.teamInfo[1].warning4Count++;
        }

        // Deducting the full fixHp always reaches 0 from any HP.
        int basic_val = -m_rdata.fixHp;
        basic_val = BuckleBloodByServer(basic_val);
        // The HpByServer branch of Proc_OnDeath does not check HP, so this always reports a death,
        // even for an already dead robot.
        bool bDeath = Proc_OnDeath(HpChangeType.HpByServer);
        Proc_HitRecord(-1, basic_val, HpChangeType.HpByServer, bDeath);
        PostClientsHitNotify(-1, HpChangeType.HpByServer);

        //将warning信息发给裁判平台
        StudentInterface.SendWarning(
            Utility.RobotIdtoUserTeamId(m_rdata.id),
            (byte)WarningLevel.WARNING_LEVEL_4, (byte)m_rdata.id);
    }

    /// <summary>
    /// Called by CheckRobotOfflineTime after 20 s disconnected. 20 is passed only as the logged
    /// offline time.
    /// </summary>
    public virtual void Proc_WifiOfflineOverTime()
    {
        int basic_val = -m_rdata.fixHp;
        basic_val = BuckleBloodByWIFIOffline(basic_val, 20f);
        bool bDeath = Proc_OnDeath(HpChangeType.HpWIFIOffline);
        Proc_HitRecord(-1, basic_val, HpChangeType.HpWIFIOffline, bDeath);
        PostClientsHitNotify(-1, HpChangeType.HpWIFIOffline);
    }

    /// <summary>
    /// Both values are cast to byte, so in the default unchecked context armor -1 is sent as 255.
    /// </summary>
    public virtual void PostClientsHitNotify(int amornumber, int hitType)
    {
        HitNotify hitNotify = new HitNotify();
        hitNotify.robotId = (byte)m_rdata.userid;
        hitNotify.armorNumber = (byte)amornumber;
        hitNotify.onHitType = (byte)hitType;

        PostProto(ProtoDef.HitNotify, hitNotify, UserID.CLIENTS_ALL);
    }

    /// <summary>
    /// Server deaths are always processed. For any other type, the robot must be at 0 HP and still
    /// marked alive, so a second call for the same death returns false and does nothing.
    /// </summary>
    public virtual bool Proc_OnDeath(int deathType)
    {
        if (deathType == HpChangeType.HpByServer)
        {
            // A server death clears buffs and marks the robot dead without touching its reborn CD.
            RemoveAllBuff();
            m_rdata.m_robotStateMachine.SetRobotSurvivalState(false);
            PostEvent(ServiceID.Game, new LightEffectEvent(m_rdata.userid, LightEffetEnum.DeathByServer, true));
            m_rdata.m_robotStateMachine.SetSubStateInDeath((int)RobotSubStateInDeath.DEATHBYSERVER);
        }
        else
        {
            // Checking SURVIVALSTATE here keeps the death buff, records and events from being sent
            // twice for one death.
            if (m_rdata.curhp > 0 || !m_rdata.m_robotStateMachine.SURVIVALSTATE)
            {
                return false;
            }

            RemoveAllBuff();
            m_rdata.m_robotStateMachine.SetRobotSurvivalState(false);
            // When curRebornCD is not -1, a death buff is requested, with a separate buff name for
            // INFANTRY3_ROBOT. At -1, only the death sub-state is set.
            if (m_rdata.curRebornCD != -1)
            {
                if (m_rdata.type == (int)RobotType.INFANTRY3_ROBOT)
                    RobotManager.Instance.AddBuffInTop(m_rdata.userid, "死亡自动复活符");
                else
                    RobotManager.Instance.AddBuffInTop(m_rdata.userid, "死亡符2020");
                m_rdata.m_robotStateMachine.SetSubStateInDeath((int)RobotSubStateInDeath.DEATHWITHOUTSERVER);
            }
            else if (m_rdata.curRebornCD == -1)
            {
                m_rdata.m_robotStateMachine.SetSubStateInDeath((int)RobotSubStateInDeath.DEATHWITHOUTSERVER);
            }
        }

        // The reason and time are saved for every death path before the RTS record is built from
        // them.
        m_rdata.deadReason = deathType;
        m_rdata.deadTime = m_data.passTime;

        // Outside RTS, no death record is sent, but the RobotDeathEvent below is still posted.
        if (m_data.progress == (int)ProgressEnum.Progress_RTS)
        {
            RobotDeadReqEvent robotdeadreq = new RobotDeadReqEvent(RecordAPIType.Type_Add);
            RobotRobotDeadInfo robotrobotdeadinfo = new RobotRobotDeadInfo();

            robotrobotdeadinfo.gameID = m_data.game_id;
            robotrobotdeadinfo.gametime = m_data.passTime;
            robotrobotdeadinfo.userId = m_rdata.id;
            robotrobotdeadinfo.isFirstBlood = 0;
            robotrobotdeadinfo.deadReason = m_rdata.deadReason;
            robotrobotdeadinfo.byoverspeed = m_rdata.rtsData.detail.byoverspeed;
            robotrobotdeadinfo.byoverfreq = m_rdata.rtsData.detail.byoverfreq;
            robotrobotdeadinfo.byoverpower = m_rdata.rtsData.detail.byoverpower;
            robotrobotdeadinfo.byoverheat = m_rdata.rtsData.detail.byoverheat;
            robotrobotdeadinfo.bymoduleoffline = m_rdata.rtsData.detail.bymoduleoffline;
            robotrobotdeadinfo.bypunish = m_rdata.rtsData.detail.bypunish;
            robotrobotdeadinfo.bykill = m_rdata.rtsData.detail.bykill;
            robotrobotdeadinfo.bycrash = m_rdata.rtsData.detail.bycrash;
            robotrobotdeadinfo.bywifioffline = m_rdata.rtsData.detail.bywifioffline;
            robotrobotdeadinfo.all = m_rdata.rtsData.detail.all;
            robotdeadreq.robotDeadInfoData = robotrobotdeadinfo;

            PostEvent(ServiceID.Game, robotdeadreq);
        }

        // Posted on every processed death, whatever the progress state.
        RobotDeathEvent dataEvent = new RobotDeathEvent(m_rdata.userid);
        PostEvent(ServiceID.Game, dataEvent);

        Shell.LogError_Game(LogType.Log_Robot, m_rdata.id, "R[{0}]死亡,原因：{1}", m_rdata.userid, HpChangeType.HpChangeDescription[deathType]);

        return true;
    }

    /// <summary>
    /// Sends a death or attack record for a single HP change, only during RTS. Heals and deductions
    /// both go through it, with armor -1 when no plate was hit.
    /// </summary>
    public virtual void Proc_HitRecord(int amornumber, int hitVal, int hitType, bool bDeath)
    {
        if (m_data.progress != (int)ProgressEnum.Progress_RTS)
            return;

        HPChangedRecordEvent eventData = null;
        if (bDeath)
        {
            eventData = new RecordDeathEvent(m_rdata.userid);
        }
        else
        {
            eventData = new RecordAttackEvent(m_rdata.userid);
        }

        eventData.gameID = m_data.game_id;
        // The shared counter in DataManager is pre-incremented, so every record across all robots
        // gets its own increasing id. It only advances when a record is actually sent.
        eventData.hpChangeID = ++m_data.damangeSourceID;
        eventData.hpchangeType = hitType;
        eventData.hpchange = hitVal;
        eventData.hpChangeTime = m_data.passTime;
        eventData.dir = amornumber;
        // remainHP is read after the change has been applied, so it is the HP left after this
        // event.
        eventData.remainHP = m_rdata.curhp;

        GPS gps = new GPS();
        gps.x = m_rdata.x;
        gps.y = m_rdata.y;
        gps.z = m_rdata.z;
        gps.yaw = m_rdata.compass;
        eventData.gps = gps;

        SendEvent(eventData);
    }

    //升级系统,军衔等
    public void CheckUpgrade()
    {
        // Grants curExpAddRate once per 12 s of live, unpaused RTS time. A dead robot's
        // accumulator is reset, so the count starts over after revival.
        if (m_data.progress != (int)ProgressEnum.Progress_RTS)
            return;
        if (m_data.isPaused)
            return;

        if (m_rdata.curhp <= 0)
        {
            m_uprgadeTime = 0;
            return;
        }

        m_uprgadeTime += GameService.deltaTime;
        if (m_uprgadeTime > (12.0f))
        {
            // Subtracting rather than zeroing keeps the overshoot. For example, 12.3 s leaves 0.3
            // s toward the next grant.
            m_uprgadeTime -= 12.0f;
            AddExp(m_rdata.curExpAddRate);
        }
    }

    public virtual void AddExp(float _exp)
    {
        // Only robot types 1 and 2 gain experience; for every other type this returns without
        // change.
        if (m_rdata.type != 1 && m_rdata.type != 2)
            return;
        if (!m_rdata.m_robotStateMachine.SURVIVALSTATE || m_rdata.curhp <= 0)
            return; 
        m_rdata.curExp += _exp;
        Proc_OnUpgrade(_exp);
    }

    /// <summary>
    /// Grants the experience that the other robot offers, its expOffer, through the same type and
    /// survival checks.
    /// </summary>
    public void AddExp(Robot robot)
    {
        float _expOffer = 0;
        _expOffer = robot.m_rdata.expOffer;
        AddExp(_expOffer);
    }

    /// <summary>
    /// A negative fixExpUpgradeNeed is treated as max level: experience is zeroed and recorded.
    /// Otherwise, experience below the threshold is only recorded. Reaching it runs the level-up
    /// loop, reapplies shooter cool rates and notifies clients and services.
    /// </summary>
    public void Proc_OnUpgrade(float _addExp)
    {
        if (m_rdata.fixExpUpgradeNeed < 0)
        {
            m_rdata.curExp = 0;
            UpgradeInfoEvent upgradeinfoEvent = new UpgradeInfoEvent(RecordAPIType.Type_Add);
            upgradeinfoEvent.upgradeInfo = new UpgradeInfo();
            upgradeinfoEvent.upgradeInfo.gameID = m_data.game_id;
            upgradeinfoEvent.upgradeInfo.robot_id = m_rdata.id;
            upgradeinfoEvent.upgradeInfo.time = m_data.passTime;
            upgradeinfoEvent.upgradeInfo.current_level = m_rdata.level;
            upgradeinfoEvent.upgradeInfo.current_exp = m_rdata.curExp;
            SendEvent(upgradeinfoEvent);

            Shell.LogSuc_Game(LogType.Log_Robot, m_rdata.userid, "Robot[{0}]获得{1}点经验，当前总经验:{2}，已到达{3}级(满级)", m_rdata.userid, _addExp, m_rdata.curExp, m_rdata.level);
        }
        else
        {
            Shell.LogSuc_Game(LogType.Log_Robot, m_rdata.userid, "Robot[{0}]获得{1}点经验，当前总经验:{2}，当前等级:{3}", m_rdata.userid, _addExp, m_rdata.curExp, m_rdata.level);
           
            // Below the threshold, only a record is sent; no level changes.
            if (m_rdata.curExp < m_rdata.fixExpUpgradeNeed)
            {
                UpgradeInfoEvent upgradeinfoEvent = new UpgradeInfoEvent(RecordAPIType.Type_Add);
                upgradeinfoEvent.upgradeInfo = new UpgradeInfo();
                upgradeinfoEvent.upgradeInfo.gameID = m_data.game_id;
                upgradeinfoEvent.upgradeInfo.robot_id = m_rdata.id;
                upgradeinfoEvent.upgradeInfo.time = m_data.passTime;
                upgradeinfoEvent.upgradeInfo.current_level = m_rdata.level;
                upgradeinfoEvent.upgradeInfo.current_exp = m_rdata.curExp;
                SendEvent(upgradeinfoEvent);
            }
            else
            {
                // The loop can raise several levels in one call and stops once a config returns a
                // need of 0 or less. Example: need 100 with 250 exp goes to level 2 with 150 left.
                // If level 2's upgradeExp is 200, the loop stops there.
                while (m_rdata.curExp >= m_rdata.fixExpUpgradeNeed && m_rdata.fixExpUpgradeNeed > 0)
                {
                    m_rdata.level++;
                    // Performance points are added once when reaching level 2 and once when
                    // reaching level 3.
                    if (m_rdata.level == 2)
                        m_rdata.current_performance_point += PerformanceConfig.Level2Point;
                    if (m_rdata.level == 3)
                        m_rdata.current_performance_point += PerformanceConfig.Level3Point;
                    // The old threshold is subtracted before the config for the new level replaces
                    // fixExpUpgradeNeed.
                    m_rdata.curExp -= m_rdata.fixExpUpgradeNeed;
                    //升级要处理的属性
                    if (m_rdata.type == RobotType.INFANTRY_ROBOT)
                    {
                        // Stats for the new level come from config and the live cool rates of
                        // every shooter are set to match. Types other than infantry and hero only
                        // gain the level and points.
                        RobotDataConfigItem infantryConfig = RobotsConfig.GetInfantaryRobotDataConfig(m_rdata.level);
                        m_rdata.fixExpUpgradeNeed = infantryConfig.upgradeExp;
                        m_rdata.expOffer = infantryConfig.beKilledExp;
                        m_rdata.fixSmallHeatEnergy = (int)infantryConfig.kineticEnergySmallMuzzle;
                        m_rdata.fixSmallHeatEnergyCoolRate = infantryConfig.coolDownSmallMuzzle;
                        m_rdata.fixExpAddRate = infantryConfig.addExpPerMin;
                        m_rdata.fixRebornCD = infantryConfig.resurgenceDuration;
                        m_rdata.fixBigSpeed = infantryConfig.fireSpeedBigMuzzle;
                        m_rdata.fixBigHeatEnergy = (int)infantryConfig.kineticEnergyBigMuzzle;
                        m_rdata.fixBigHeatEnergyCoolRate = infantryConfig.coolDownBigMuzzle;
                        for (int j = 0; j < m_rdata.smallShooters.Length; j++)
                        {
                            m_rdata.smallShooters[j].curSmallHeatEnergyCoolRate = m_rdata.fixSmallHeatEnergyCoolRate;
                        }
                        for (int i = 0; i < m_rdata.bigShooters.Length; i++)
                        {
                            m_rdata.bigShooters[i].curBigHeatEnergyCoolRate = m_rdata.fixBigHeatEnergyCoolRate;
                        }
                    }
                    if (m_rdata.type == RobotType.HEERO_ROBOT)
                    {
                        RobotDataConfigItem heroConfig = RobotsConfig.GetHeroRobotDataConfig(m_rdata.level);
                        m_rdata.fixExpUpgradeNeed = heroConfig.upgradeExp;
                        m_rdata.expOffer = heroConfig.beKilledExp;
                        m_rdata.fixSmallHeatEnergy = (int)heroConfig.kineticEnergySmallMuzzle;
                        m_rdata.fixSmallHeatEnergyCoolRate = heroConfig.coolDownSmallMuzzle;
                        m_rdata.fixBigHeatEnergy = (int)heroConfig.kineticEnergyBigMuzzle;
                        m_rdata.fixBigHeatEnergyCoolRate = heroConfig.coolDownBigMuzzle;
                        m_rdata.fixExpAddRate = heroConfig.addExpPerMin;
                        m_rdata.fixRebornCD = heroConfig.resurgenceDuration;
                        for (int j = 0; j < m_rdata.smallShooters.Length; j++)
                        {
                            m_rdata.smallShooters[j].curSmallHeatEnergyCoolRate = m_rdata.fixSmallHeatEnergyCoolRate;
                        }
                        for (int i = 0; i < m_rdata.bigShooters.Length; i++)
                        {
                            m_rdata.bigShooters[i].curBigHeatEnergyCoolRate = m_rdata.fixBigHeatEnergyCoolRate;
                        }
                    }
                }
               
                // At level 3, leftover experience is dropped.
                if (m_rdata.level == 3)
                {
                    m_rdata.curExp = 0;
                }

                //判断BUFF数值是否存在
                foreach (BattleRobotBuff buff in buffSlots)
                {
                    if (buff == null)
                    {
                        continue;
                    }
                    // When a buff of this type is present, each shooter's live cool rate is set
                    // again to the fixed rate just loaded.
                    if (buff.GetType() == typeof(AccCoolRatePCTBuff))
                    {
                        BuffConfigItem buffConfig = BuffConfig.GetBuffItemByBuffId(buff.buffid);
                        for (int j = 0; j < m_rdata.smallShooters.Length; j++)
                        {
                            m_rdata.smallShooters[j].curSmallHeatEnergyCoolRate = m_rdata.fixSmallHeatEnergyCoolRate;
                        }
                        for (int i = 0; i < m_rdata.bigShooters.Length; i++)
                        {
                            m_rdata.bigShooters[i].curBigHeatEnergyCoolRate = m_rdata.fixBigHeatEnergyCoolRate;
                        }
                    }
                }
                // Clients receive the level after all level-ups in this call, not one message per
                // level.
                RobotUpgradeNotify upgradeNotify = new RobotUpgradeNotify();
                upgradeNotify.robotId = (byte)m_rdata.id;
                upgradeNotify.curLevel = (byte)m_rdata.level;
                PostProto(ProtoDef.RobotUpgradeNotify, upgradeNotify, UserID.CLIENTS_ALL);

                UpgradeInfoEvent upgradeinfoEvent = new UpgradeInfoEvent(RecordAPIType.Type_Add);
                upgradeinfoEvent.upgradeInfo = new UpgradeInfo();
                upgradeinfoEvent.upgradeInfo.gameID = m_data.game_id;
                upgradeinfoEvent.upgradeInfo.robot_id = m_rdata.id;
                upgradeinfoEvent.upgradeInfo.time = m_data.passTime;
                upgradeinfoEvent.upgradeInfo.current_level = m_rdata.level;
                upgradeinfoEvent.upgradeInfo.current_exp = m_rdata.curExp;
                SendEvent(upgradeinfoEvent);

                // After the client notify, the record and this upgrade event, a server base sync
                // is sent.
                SendEvent(new RobotUpgradeEvent(m_rdata.id));

                ServerClientManager.Instance.SendServerBaseSyncData(195 /*195表示发送给客户端*/);

                Shell.LogWarning_Game(LogType.Log_Robot, m_rdata.userid, "Robot[{0}]升至{1}级，当前总经验：{2}", m_rdata.userid, m_rdata.level, m_rdata.curExp);
            }
        }
    }

    /// <summary>
    /// Holds up to the 50 most recent weapon-fire sequence numbers for duplicate detection.
    /// </summary>
    public Queue<int> weapnfire_sq_array;
    /// <summary>
    /// Returns true for a sequence number already in the window without adding it again. A new
    /// number is added, and once 50 are held the oldest is dropped first, so the window never grows
    /// past 50.
    /// </summary>
    public bool HasWeaponFireSeq(ushort seqnum)
    {
        if (weapnfire_sq_array.Contains(seqnum))
        {
            return true;
        }
        if (weapnfire_sq_array.Count >= 50)
        {
            weapnfire_sq_array.Dequeue();
            weapnfire_sq_array.Enqueue(seqnum);
        }
        else
        {
            weapnfire_sq_array.Enqueue(seqnum);
        }
        return false;
    }

    /// <summary>
    /// Same 50-entry duplicate window as HasWeaponFireSeq, kept per armor plate, so one sequence
    /// number can appear once for each plate.
    /// </summary>
    public bool HasAmorSeq(byte armorNumber, ushort seqnum)
    {
        if (seq_list[(int)armorNumber].Contains(seqnum))
        {
            return true;
        }
        else if (seq_list[(int)armorNumber].Count >= 50)
        {
            seq_list[(int)armorNumber].Dequeue();
            seq_list[(int)armorNumber].Enqueue(seqnum);
        }
        else
        {
            seq_list[(int)armorNumber].Enqueue(seqnum);
        }
        return false;
    }

    /// <summary>
    /// Revives a dead robot by building a new Robot for the same id and copying over its lasting
    /// progress. HP is set to 20% of fixHp and the next reborn CD is raised. The robot is moved to
    /// its side's revival point and given invincibility, and then this object is destroyed.
    /// </summary>
    public void Resurgence()
    {
        if (m_rdata.m_robotStateMachine.SURVIVALSTATE)
        {
            return;
        }

        // The team counter is indexed by GetTeamId minus 1, so team 1 uses teamInfo[0].
        ++m_rdata.rebornNum;
        ++m_data.teamInfo[RobotManager.GetTeamId(m_rdata.id) - 1].rebornNum;

        // Robot's constructor runs InitRobotData, which picks up the record already in
        // m_data.robots and zeroes the level fields and byAttackTotal. These values are therefore
        // saved before the new robot is created and written back after.
        float oldExp = m_rdata.curExp;
        int oldhurt = m_rdata.byAttackTotal;
        int oldCredit = m_rdata.warningCredit;
        int level_hp = m_rdata.hpLevel;
        int level_power = m_rdata.chassisPowerLevel;
        int level_speed = m_rdata.shootSpeedLevel;
        int fixHp = m_rdata.fixHp;
        float fixPower = m_rdata.fixPower;
        float fixBigSpeed = m_rdata.fixBigSpeed;
        float fixSmallSpeed = m_rdata.fixSmallSpeed;
        int performance = m_rdata.current_performance_point;

        // From here, RobotManager maps this id to the new robot, and later calls by user id reach
        // it rather than this object.
        m_rbMgr.robots[m_rdata.userid] = RobotFactory.CreateRobot(m_rdata.id, m_rdata.type,m_rdata.level);

       // 保持血量，经验
        Robot newrobot = m_rbMgr.robots[m_rdata.userid];
        newrobot.m_rdata.hpLevel = level_hp;
        newrobot.m_rdata.chassisPowerLevel = level_power;
        newrobot.m_rdata.shootSpeedLevel = level_speed;
        newrobot.m_rdata.fixHp = fixHp;
        newrobot.m_rdata.fixPower = fixPower;
        newrobot.m_rdata.fixBigSpeed = fixBigSpeed;
        newrobot.m_rdata.fixSmallSpeed = fixSmallSpeed;
        // For example, fixHp 150 gives 30 and fixHp 213 gives 42.6, which rounds to 43.
        newrobot.m_rdata.curhp = (int)Math.Round(newrobot.m_rdata.fixHp * 0.2, MidpointRounding.AwayFromZero);
        newrobot.m_rdata.curExp = oldExp;
        newrobot.m_rdata.byAttackTotal = oldhurt;
        newrobot.m_rdata.warningCredit = oldCredit;
        newrobot.m_rdata.current_performance_point = performance;
        //复活时间每次复活加10s
        newrobot.m_rdata.curRebornCD = m_rdata.fixRebornCD + 10 * m_rdata.rebornNum;
        // The reborn CD assigned just above grows 10 s per revival: with fixRebornCD 10, the third
        // revival sets it to 40.
        string str = string.Format("下次复活时间为{0}\t复活次数为{1}\t死亡次数为{2}\t固定复活时间为{3}",newrobot.m_rdata.curRebornCD, m_rdata.rebornNum, m_rdata.deadNum, m_rdata.fixRebornCD);
        Shell.LogSuc_Game(LogType.Log_Robot, m_rdata.id, str);

        //复活后机器人返回对应区域从复活点复活，不再原地复活
        if (BaseLocationManager.GetRobotEffect(m_rdata.userid) == LocEffectEnum.Red)
        {
            // Only robots whose location effect is red or blue are moved to a revival point; any
            // other effect leaves the position as is.
            RFIDManager2020.Instance.RedResurgenceLocMgr0.ResetSomeRobot(m_rdata.userid);
        }
        else if (BaseLocationManager.GetRobotEffect(m_rdata.userid) == LocEffectEnum.Blue)
        {
            RFIDManager2020.Instance.BlueResurgenceLocMgr0.ResetSomeRobot(m_rdata.userid);
        }


        Shell.LogError_Game(LogType.Log_Robot, m_rdata.id, "Robot{0}复活，复活地点GPS:({1},{2},{3})",
            m_rdata.id, m_rdata.x, m_rdata.y, m_rdata.z);

        RobotResurgenceNotify notify;
        notify = new RobotResurgenceNotify();
        notify.robotId = (byte)m_rdata.id;
        // Clients hear of the revival before the server sync and before the invincibility buff is
        // requested.
        PostProto(ProtoDef.RobotResurgenceNotify, notify, UserID.CLIENTS_ALL);

        ServerClientManager.Instance.SendServerBaseSyncData(195 /*195表示发送给客户端*/);

        //增加复活无敌
        m_rbMgr.AddBuffInTop(m_rdata.userid, BuffNames.无敌符);


        //清空旧robot
        RemoveAllBuff();


        // Runs last, after this object's own buff slots have been emptied, because every step
        // above still uses it.
        Destroy(this);
    }

    /// <summary>
    /// An ID conflict flag is cleared automatically once it has stayed set for 2 s.
    /// </summary>
    void CheckIDConflict()
    {
        if (m_rdata.m_robotStateMachine.IDCONFLICT)
        {
            m_idConflictTime += GameService.deltaTime;
            if (m_idConflictTime >= 2.0f)
            {
                m_rdata.m_robotStateMachine.SetRobotIdConflict(false);
                m_idConflictTime = 0.0f;
            }
        }
    }

    /// <summary>
    /// Each check compares one rune aura's presence with its last seen state and adds or removes
    /// the matching buffs when it changes.
    /// </summary>
    void UpdateAura()
    {
        CheckSelfBigRuneAura();
        CheckEmemyBigRuneAura();
        CheckMySmallRuneAura();
        CheckEnemySmallRuneAura();
    }

    /// <summary>
    /// Team 1 reads the red big-rune aura and team 2 the blue one. Team 0 always sees null, so it
    /// never gains these buffs.
    /// </summary>
    void CheckSelfBigRuneAura()
    {
        BaseAura rAura = null;
        if (m_rdata.teamId == 1)
        {
            rAura = m_auraMgr.RedBigRuneAuraInst;
        }
        else if (m_rdata.teamId == 2)
        {
            rAura = m_auraMgr.BlueBigRuneAura;
        }

        // Only a change in aura presence acts. The flag is updated even for the excluded robot
        // types, so they also skip the matching removal later.
        if (bMyBigRuneAchieved != (rAura != null))
        {
            bMyBigRuneAchieved = (rAura != null);
            if (bMyBigRuneAchieved && m_rdata.type != ObserverRobotType && m_rdata.type != RobotType.RADAR_ROBOT)
            {
                m_rbMgr.AddBuffInTop(m_rdata.userid, BuffNames.大能量正符);
                m_rbMgr.AddBuffInTop(m_rdata.userid, BuffNames.能量机关防御符);
                BattleRobotBuff bBuff = FindBuff(BuffNames.大能量正符);
                // The new buff's time is set to the aura's elapsed time, so a robot that joins
                // while the aura is active shares its timing.
                bBuff.CurTime = rAura.PassTime;
            }
            else if (!bMyBigRuneAchieved && m_rdata.type != ObserverRobotType && m_rdata.type != RobotType.RADAR_ROBOT)
            {
                m_rbMgr.RemoveBuffInTop(m_rdata.userid, BuffNames.大能量正符);
                m_rbMgr.RemoveBuffInTop(m_rdata.userid, BuffNames.能量机关防御符);
            }
        }
    }

    /// <summary>
    /// Applies the opposite team's big-rune aura to every robot type, with no exclusions.
    /// </summary>
    void CheckEmemyBigRuneAura()
    {
        BaseAura rAura = null;
        if (m_rdata.teamId == 1)
        {
            rAura = m_auraMgr.BlueBigRuneAura;
        }
        else if (m_rdata.teamId == 2)
        {
            rAura = m_auraMgr.RedBigRuneAuraInst;
        }

        if (bEnemyBigRuneAchieved != (rAura != null))
        {
            bEnemyBigRuneAchieved = (rAura != null);
            if (bEnemyBigRuneAchieved)
            {
                m_rbMgr.AddBuffInTop(m_rdata.userid, BuffNames.大能量反符);
                BattleRobotBuff bBuff = FindBuff(BuffNames.大能量反符);
                bBuff.CurTime = rAura.PassTime;
            }
            else
            {
                m_rbMgr.RemoveBuffInTop(m_rdata.userid, BuffNames.大能量反符);
            }
        }
    }

    /// <summary>
    /// In ICRA mode, a separate small-rune buff is used and its time is not synced with the aura;
    /// in other modes, the buff time follows the aura.
    /// </summary>
    void CheckMySmallRuneAura()
    {
        BaseAura rAura = null;
        if (m_rdata.teamId == 1)
        {
            rAura = m_auraMgr.RedSmallRuneAuraInst;
        }
        else if (m_rdata.teamId == 2)
        {
            rAura = m_auraMgr.BlueSmallRuneAura;
        }

        if (bMySmallRuneAchieved != (rAura != null))
        {
            bMySmallRuneAchieved = (rAura != null);
            if (bMySmallRuneAchieved)
            {   //region为ICRA标识的BUFF
                // Adding and removing both check GameMode at the time, so the buff removed is the
                // one for the current mode.
                if (m_data.GameMode == (int)GameMode.ModeICRA)
                {
                    m_rbMgr.AddBuffInTop(m_rdata.userid, BuffNames.ICRA小能量正符);
                }
                else
                {
                    m_rbMgr.AddBuffInTop(m_rdata.userid, BuffNames.小能量正符);
                    BattleRobotBuff sBuff = FindBuff(BuffNames.小能量正符);
                    sBuff.CurTime = rAura.PassTime;
                }
            }
            else
            {
                if (m_data.GameMode == (int)GameMode.ModeICRA)
                {
                    m_rbMgr.RemoveBuffInTop(m_rdata.userid, BuffNames.ICRA小能量正符);
                }
                else
                {
                    m_rbMgr.RemoveBuffInTop(m_rdata.userid, BuffNames.小能量正符);
                }
            }
        }
    }

    /// <summary>
    /// Mirrors CheckMySmallRuneAura for the opposite team's small-rune aura.
    /// </summary>
    void CheckEnemySmallRuneAura()
    {
        BaseAura rAura = null;
        if (m_rdata.teamId == 1)
        {
            rAura = m_auraMgr.BlueSmallRuneAura;
        }
        else if (m_rdata.teamId == 2)
        {
            rAura = m_auraMgr.RedSmallRuneAuraInst;
        }

        if (bEnemySmallRuneAchieved != (rAura != null))
        {
            bEnemySmallRuneAchieved = (rAura != null);
            if (bEnemySmallRuneAchieved)
            {
                // Only the non-ICRA buff has its time set from the aura's elapsed time.
                if (m_data.GameMode == (int)GameMode.ModeICRA)//region为ICRA标识
                {// icra小能量反符
                    m_rbMgr.AddBuffInTop(m_rdata.userid, BuffNames.ICRA小能量反符);
                }
                else
                {
                    m_rbMgr.AddBuffInTop(m_rdata.userid, BuffNames.小能量反符);
                    BattleRobotBuff sBuff = FindBuff(BuffNames.小能量反符);
                    sBuff.CurTime = rAura.PassTime;
                }
            }
            else
            {
                if (m_data.GameMode == (int)GameMode.ModeICRA)
                {
                    m_rbMgr.RemoveBuffInTop(m_rdata.userid, BuffNames.ICRA小能量反符);
                }
                else
                {
                    m_rbMgr.RemoveBuffInTop(m_rdata.userid, BuffNames.小能量反符);
                }
            }
        }
    }
}
