/*
 * Keeps the match's robots in a 200-slot array indexed by robot id, with red in slots 1–11 and
 * blue in 101–111, and routes robot and game events to those robots and to DataManager records.
 * Start must run first: it builds the robots, caches the other managers and registers every
 * protocol and game-event handler. Game-progress events rebuild the robots, set performance
 * points, buffs and power. Protocol handlers turn status, hit, fire, config, version and
 * capacitance messages into robot state and outgoing notifications. Update runs each frame: it
 * decays kill-streak timers, swaps the RFID module on a mode change, broadcasts HP every 0.1 s and
 * samples the team hurt difference once per second during battle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using OB;
public class RobotManager : GameServiceObject
{
    /// <summary>
    /// Indexed directly by robot id, so blue id 103 is slot 103 and not an offset. InitRobots
    /// allocates 200 slots on its first call. Most loops skip null slots, but several handlers
    /// index fixed slots such as 6, 10, 11, 106 and 110 without a null check, so InitRobots must
    /// have filled them first.
    /// </summary>
    public Robot[] robots;
    /// <summary>
    /// InitRobots leaves the robots at these ids in place, and OnRobotLoginInit logs them in at any
    /// stage without rebuilding them.
    /// </summary>
    public List<int> envDeviceRobotID = new List<int>();   //IO板场地设备的ID
    public string m_最近一次流程系统数据;                    //流程系统最近一次发来的数据, 随倒计时发往redis
    RFIDManager2020 m_rfidMgr;
    public ICRA_RFIDManager IcraRfidMoudle;
    LightEffectManager m_lightEffectMgr;
    AuraManager m_auraMgr;
    DataManager m_data;
    WarningManager warningMar;
    /// <summary>
    /// Last mode applied by CheckGameModeChange. It starts at 0, so the first non-zero
    /// DataManager.GameMode seen in Update triggers a switch.
    /// </summary>
    int m_gameMode;
    /// <summary>
    /// Time collected toward the next HP broadcast in Update. It is reduced by 0.1 rather than
    /// reset, so extra time from a long frame carries into the next period.
    /// </summary>
    float sendRobotHPDeltaTime = 0;

    /// <summary>
    /// OnRobotBuffInfoReq scans eight slots with its own literal 8 instead of reading this
    /// constant, so the two must be changed together.
    /// </summary>
    public const int BuffSlotsSize = 8;

    // 机器人id
    public const int RedGuardRobotId = 7;
    /// <summary>
    /// These ids match the literal indices used in OnNotifyGameProgress (7, 10, 11 and 107, 110,
    /// 111). Each blue id is its red id plus 100, the same offset GetTeamId and the client-index
    /// math rely on.
    /// </summary>
    public const int RedBaseRobotId = 10;
    public const int RedOutPostRobotId = 11;
    public const int BlueGuardRobotId = 107;
    public const int BlueBaseRobotId = 110;
    public const int BlueOutPostRobotId = 111;


    /// <summary>
    /// Created in Start. OnRobotMurdererNotify calls Setter(deathId, 0) on every death it handles
    /// to record the order of deaths.
    /// </summary>
    public FirstDeathMechanism FirstRobotDeathMechanism;
    /// <summary>
    /// Seconds gathered toward the next once-per-second economy sample in Update. It only grows
    /// while progress is GAME_BATTLE.
    /// </summary>
    float m_economy_map = 0;
    float m_queryTime = 0;
    /// <summary>
    /// Length of the kill-streak window, counted down with GameService.deltaTime in Update. Each
    /// kill restarts its team's timer at this value.
    /// </summary>
    private float killTimingTick = 15;
    private int cnt = 0;

    /// <summary>
    /// Copied from RobotModuleVersionConfig.list in Start. VersionCompare reads it in pairs: entry
    /// 2n is the expected app version and entry 2n+1 the expected loader version for module type
    /// n+1.
    /// </summary>
    public List<string> m_list;
    //红蓝方击杀计数
    private float redKillTiming = 0;
    private float blueKillTiming = 0;
    /// <summary>
    /// Kills counted for a team while its streak window is open. Update sets the count back to 0
    /// when the timer runs out, and OnRobotMurdererNotify broadcasts it in KillAchievement.
    /// </summary>
    private int redCurKillNum = 0;
    private int blueCurKillNum = 0;
    /// <summary>
    /// Credits red with a kill and restarts red's 15 s window. Kills at t=0 s and t=10 s give a
    /// count of 2, and the count drops to 0 at t=25 s if no other red kill comes in.
    /// </summary>
    private void RedKillRobot()
    {
        redCurKillNum++;
        redKillTiming = killTimingTick;
    }
    /// <summary>
    /// Same as RedKillRobot for blue. OnRobotMurdererNotify calls it when a red robot dies to a
    /// killer.
    /// </summary>
    private void BlueKillRobot()
    {
        blueCurKillNum++;
        blueKillTiming = killTimingTick;
    }
    private static RobotManager m_instance;
    /// <summary>
    /// Created lazily on first access. The constructor takes no access modifier and is therefore
    /// private, so this property is the only way to get an instance.
    /// </summary>
    public static RobotManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new RobotManager();
            }
            return m_instance;
        }
    }
    RobotManager()
    {
    }
    /// <summary>
    /// InitRobots runs before the manager fields are cached. On the first call robots is still
    /// null, so it skips the reset loop that calls ClearBuffInTop and needs none of those managers.
    /// </summary>
    public override void Start()
    {
        InitRobots();
        m_data = DataManager.Instance;
        m_rfidMgr = RFIDManager2020.Instance;
        warningMar = WarningManager.Instance;
        m_lightEffectMgr = LightEffectManager.Instance;
        m_auraMgr = AuraManager.Instance;
        FirstRobotDeathMechanism = new FirstDeathMechanism();
        // m_list must be filled before any QueryInfoResult arrives, because VersionCompare indexes
        // it without a bounds check.
        m_list = RobotModuleVersionConfig.list;

        //注册事件监听
        AddEvent(ProtoDef.RobotStatusReq, OnRobotStatusReq);
        AddEvent(ProtoDef.CustomDataReq, OnCustomDataReq);
        AddEvent(ProtoDef.WeaponFireReq, OnWeaponFireReq);
        AddEvent(ProtoDef.OnHitReq, OnHitReq);
        AddEvent(ProtoDef.OrderServerReq, OnOrderServerReq);
        AddEvent(ProtoDef.ConfigTabReq, OnConfigTabReq);
        // The handler name differs from the message name: AmorLifeReq messages are handled by
        // OnAmorLifeResult.
        AddEvent(ProtoDef.AmorLifeReq, OnAmorLifeResult);
        AddEvent(ProtoDef.CMD_MoudleLifeReq, OnMoudleLifeReq);
        AddEvent(ProtoDef.QueryInfoResult, OnQueryInfoResult);
        AddEvent(ProtoDef.ClientVersionAck, OnClientVersionAck);
        AddEvent(ProtoDef.CMD_SYCN_TIME_REQUEST, OnRecvSyncTimeRequest);
        AddEvent(ProtoDef.CMD_RobotBuffInfoReq, OnRobotBuffInfoReq);

        //电容事件
        AddEvent(ProtoDef.CAP_MeasureStartRsp, OnMeasureStartRsp);
        AddEvent(ProtoDef.CAP_MeasureStopRsp, OnMeasureStopRsp);
        AddEvent(ProtoDef.CAP_PushCAPInfo, OnPushCAPInfo);
        AddEvent(ProtoDef.CAP_PushCAPRTInfo, OnPushCAPRTInfo);
        AddEvent(ProtoDef.CAP_PushSensorInfo,OnPushSensorInfo);

        AddEvent(EventDef.AttackBuffAchieved, OnAttackBuffAchieved);
        AddEvent(EventDef.BigAttackBuffUnAchieved, OnBigAttackBuffUnAchieved);
        AddEvent(EventDef.RobotLoginInit, OnRobotLoginInit);
        AddEvent(EventDef.RobotMurdererNotify, OnRobotMurdererNotify);
        // NotifyGameProgress has two handlers. OnNotifyGameProgress rebuilds robots, buffs and
        // performance points, while OnGameProgress (registered below) handles power and school
        // names. Neither reads state set by the other.
        AddEvent(EventDef.NotifyGameProgress, OnNotifyGameProgress);
        AddEvent(EventDef.RobotLoginFail, OnRobotLoginFail);
        AddEvent(EventDef.ScheduleRev, OnScheduleRev);
        AddEvent(EventDef.NotifyGameProgress, OnGameProgress);
    }
    private void OnMeasureStartRsp(RecvProtoEvent ev)
    {
        // Only the status is logged. Capacitance results arrive separately through
        // CAP_PushCAPInfo.
        var req = (MeasureStartRsp)ev.proto;
        Shell.LogInfo_Game(LogType.Log_Robot, ev.userid, "收到请求机器人{0}电容测量的ack 状态为{1}", ev.userid, req.status);
    }
    private void OnMeasureStopRsp(RecvProtoEvent ev)
    {
        Shell.LogInfo_Game(LogType.Log_Robot, ev.userid, "收到停止机器人{0}电容测量的ack", ev.userid);
    }
    /// <summary>
    /// Compares the capacitance recorded at check-in with the measured one. A gap under 8 is logged
    /// as not credible and ignored. Otherwise the relative gap diff/check must stay below 10%. With
    /// check 100 and measure 95 the gap is 5, so it is ignored. With check 100 and measure 85 the
    /// ratio is 0.15, so the robot is marked not OK. With check 200 and measure 185 the ratio is
    /// 0.075, so it is accepted.
    /// </summary>
    private void OnPushCAPInfo(RecvProtoEvent ev)
    {
        PushCAPInfo req = (PushCAPInfo)ev.proto;
        if (Math.Abs(req.check_cap- req.measure_cap)<8)
        {
            Shell.LogInfo_Game(LogType.Log_Robot, ev.userid, "机器人{0}电容测量的结果不可信，不做处理", ev.userid);
        }
        else
        {
          // Guards the division by check_cap below. A zero check value skips the relative test
          // entirely.
          if (req.check_cap!=0)
          {

                float tempvalue = Math.Abs(req.check_cap - req.measure_cap);
                var perrange = tempvalue / req.check_cap;
                if (perrange < 0.1)
                {
                    //允许10%误差
                }
                else
                {

                    //测量不正常
                    Shell.LogInfo_Game(LogType.Log_Robot, ev.userid, "机器人{0}电容测量异常，检录值{1}，测量值{2}", ev.userid, req.check_cap, req.measure_cap);
                    //电容同步数据
                    m_data.robots[ev.userid].iscapok = false;
                    // Only this handler sets iscapok to false, and nothing in this class sets it
                    // back. SyncRobotCapStatus then resends the whole table.
                    SyncRobotCapStatus();
                }
          }
        }
    }
    /// <summary>
    /// A sensor push starts a measurement only during battle, and only when voltage is above 22,
    /// output current is at least 1 and status is not 1. Each qualifying push sends its own start
    /// request, so repeated pushes send repeated requests.
    /// </summary>
    private void OnPushSensorInfo(RecvProtoEvent ev)
    {
        //上传传感器正常开始测量电容
        if (m_data.progress != GameProgress.GAME_BATTLE) return;
        PushSensorInfo req = (PushSensorInfo)ev.proto;
        if (req.voltage>22&& req.output_current>=1
            && req.status!=1)
        {
            MeasureStartReq startreq = new MeasureStartReq();
            // The request fields are spelled max_prriod and push_prriod; they carry 30 and 1000 as
            // given, in units this code does not state.
            startreq.max_prriod = 30;
            startreq.push_prriod = 1000;
            SendProtoEvent data = new SendProtoEvent(ProtoDef.CAP_MeasureStartReq, ev.userid);
            data.proto = startreq;
            PostProto(data);
        }
        
    }
    private void OnPushCAPRTInfo(RecvProtoEvent ev)
    {
        // The cast is kept but the payload is ignored, as the comment below explains.
        PushCAPRTInfo req = (PushCAPRTInfo)ev.proto;
        //此协议暂时不用处理，因为测量平均后会有滞后即电容放电过程中的电压值能最终传回主控
    }
    /// <summary>
    /// Called every Update, but it acts only when DataManager.GameMode differs from the cached
    /// value. Mode 2 destroys any existing ICRA_RFIDManager and creates a fresh one. Any other mode
    /// destroys it and leaves the field null. For example, 0→2 creates one, 2→2 does nothing, and
    /// 2→1 removes it.
    /// </summary>
    void CheckGameModeChange()
    {
        if (m_gameMode != m_data.GameMode)
        {
            m_gameMode = m_data.GameMode;
            if (m_gameMode == 2)//打弹模式
            {
                if (IcraRfidMoudle != null)
                {
                    Destroy(IcraRfidMoudle);
                    IcraRfidMoudle = null;
                }
                IcraRfidMoudle = new ICRA_RFIDManager();
            }
            else
            {
                if (IcraRfidMoudle != null)
                {
                    Destroy(IcraRfidMoudle);
                    IcraRfidMoudle = null;
                }
            }
        }
    }
    /// <summary>
    /// At READY, both round ends and BATTLE it clears first blood and rebuilds every robot, then
    /// lets each state machine react to the new progress. BATTLE also adds the opening buffs, cuts
    /// the slot 6/106 shooters and grants starting performance points. Every other progress zeroes
    /// those points.
    /// </summary>
    void OnNotifyGameProgress(NotifyGameProgressEvent ev)
    {
        //重置血量
        if (ev.progress == GameProgress.GAME_READY ||ev.progress == GameProgress.GAME_ROUND_ONE_END 
            ||ev.progress == GameProgress.GAME_ROUND_TWO_END || ev.progress ==GameProgress.GAME_BATTLE)
        {
            m_data.firstBlood = false;
            // InitRobots replaces the robot objects, so the state-machine loop and the buffs below
            // act on the new instances and not on the ones destroyed here.
            InitRobots();
        }
        for (int i = 0; i < robots.Length; i++)
        {
            if (robots[i] == null)
                continue;
            //游戏不同阶段下自动更新状态
            robots[i].m_rdata.m_robotStateMachine.ManualUpdateRtMachineByGameProgress();
        }

        if (ev.progress == GameProgress.GAME_BATTLE)//开始时判断
        {
            //获取红方基地状态机是否在线
            if (robots[10].m_rdata.m_robotStateMachine.JOINSTATE)
            {
                // A base gets the two permanent buffs only when both the base (10/110) and its
                // outpost (11/111) have joined. The guard (7/107) gets the defence buff only when
                // its base has joined, whatever the outpost's state.
                if (robots[11].m_rdata.m_robotStateMachine.JOINSTATE)
                {
                    AddBuffInTop(10, "基地永久无敌符");
                    AddBuffInTop(10, "永久虚拟护盾符");
                }
                if (robots[7].m_rdata.m_robotStateMachine.JOINSTATE)
                {
                    AddBuffInTop(7, "防御符100");
                }
            }
            //获取蓝方基地状态机是否在线
            if (robots[110].m_rdata.m_robotStateMachine.JOINSTATE)
            {
                if (robots[111].m_rdata.m_robotStateMachine.JOINSTATE)
                {
                    AddBuffInTop(110, "基地永久无敌符");
                    AddBuffInTop(110, "永久虚拟护盾符");
                }
                if (robots[107].m_rdata.m_robotStateMachine.JOINSTATE)
                {
                    AddBuffInTop(107, "防御符100");
                }
            }
            // Slots 6 and 106 are checked for type 5, the type OnWeaponFireReq casts to
            // AirplaneRobot. Their shooter power is cut as battle starts.
            if (robots[6].m_rdata.type==5)
            {
                robots[6].controlModule.ShootPowerOff();
            }
            if (robots[106].m_rdata.type==5)
            {
                robots[106].controlModule.ShootPowerOff();
            }

            // Only heroes and infantry in 1–11 and 101–111 get PerformanceConfig.BeginCount. Other
            // types keep their value, which the previous non-battle progress set to 0. These loops
            // do not null-check, so every slot in both ranges must exist.
            for (int i = 1; i < 12; i++)
            {
                if (robots[i].m_rdata.type == RobotDef.ROBOT_TYPE_HERO || robots[i].m_rdata.type == RobotDef.ROBOT_TYPE_INFANTRY)
                {
                    robots[i].m_rdata.current_performance_point = PerformanceConfig.BeginCount;
                }
            }
            for (int i = 101; i < 112; i++)
            {
                if (robots[i].m_rdata.type == RobotDef.ROBOT_TYPE_HERO || robots[i].m_rdata.type == RobotDef.ROBOT_TYPE_INFANTRY)
                {
                    robots[i].m_rdata.current_performance_point = PerformanceConfig.BeginCount;
                }
            }
        }
        else//结束时清理性能点
        {
            // Reached for every progress other than BATTLE, including READY and the round ends.
            // All 22 slots lose their unspent performance points.
            for (int i = 1; i < 12; i++)
            {
                robots[i].m_rdata.current_performance_point = 0;
            }
            for (int i = 101; i < 112; i++)
            {
                robots[i].m_rdata.current_performance_point = 0;
            }
        }

        if (ev.progress == GameProgress.GAME_OVER_PRESENT)
        {
            // Id 191 addresses every robot in both teams. Clearing first means the end-of-game
            // buff is the only buff each robot carries.
            ClearBuffInTop(191);
            AddBuffInTop(191, "持续无敌符");
        }
    }
    /// <summary>
    /// teamID 1 goes to the red aura calls and 2 to the blue ones. runeType 1 adds the big aura and
    /// 0 the small one. Before adding, the other-size aura of the same team is destroyed, so this
    /// handler leaves at most one of the two per team. Any other teamID/runeType pair is only
    /// logged.
    /// </summary>
    public void OnAttackBuffAchieved(AttackAchievedEvent ev)
    {
        if (ev.teamID == 1 && ev.runeType == 1)
        {
            if (m_auraMgr.RedSmallRuneAuraInst != null)
            {
                m_auraMgr.RedSmallRuneAuraInst.DestroySelfCompletely();
            }
            m_auraMgr.AddRedBigRuneAura();
        }
        else if (ev.teamID == 1 && ev.runeType == 0)
        {
            if (m_auraMgr.RedBigRuneAuraInst != null)
            {
                m_auraMgr.RedBigRuneAuraInst.DestroySelfCompletely();
            }
            m_auraMgr.AddRedSmallRuneAura();
        }
        else if (ev.teamID == 2 && ev.runeType == 1)
        {
            if (m_auraMgr.BlueSmallRuneAura != null)
            {
                m_auraMgr.BlueSmallRuneAura.DestroySelfCompletely();
            }
            m_auraMgr.AddBlueBigRuneAura();
        }
        else if (ev.teamID == 2 && ev.runeType == 0)
        {
            if (m_auraMgr.BlueBigRuneAura != null)
            {
                m_auraMgr.BlueBigRuneAura.DestroySelfCompletely();
            }
            m_auraMgr.AddBlueSmallRuneAura();
        }
        else
        {
            Shell.LogError_Game(LogType.Log_GameProc, 0, "大符事件ERROR!");
        }
    }
    /// <summary>
    /// Removes only the aura of the reported size for the reported team, using the same
    /// teamID/runeType mapping as OnAttackBuffAchieved. No aura is added here.
    /// </summary>
    public void OnBigAttackBuffUnAchieved(BigAttackUnAchievedEvent ev)
    {
        if (ev.teamID == 1 && ev.runeType == 1)
        {
            if (m_auraMgr.RedBigRuneAuraInst != null)
            {
                m_auraMgr.RedBigRuneAuraInst.DestroySelfCompletely();
            }
        }
        else if (ev.teamID == 1 && ev.runeType == 0)
        {
            if (m_auraMgr.RedSmallRuneAuraInst != null)
            {
                m_auraMgr.RedSmallRuneAuraInst.DestroySelfCompletely();
            }
        }
        else if (ev.teamID == 2 && ev.runeType == 1)
        {
            if (m_auraMgr.BlueBigRuneAura != null)
            {
                m_auraMgr.BlueBigRuneAura.DestroySelfCompletely();
            }
        }
        else if (ev.teamID == 2 && ev.runeType == 0)
        {
            if (m_auraMgr.BlueSmallRuneAura != null)
            {
                m_auraMgr.BlueSmallRuneAura.DestroySelfCompletely();
            }
        }
        else
        {
            Shell.LogError_Game(LogType.Log_GameProc, 0, "大符事件ERROR!");
        }
    }
    /// <summary>
    /// Handles a robot death in this order: battle stats, wipe-out check, streak counters, first
    /// blood, experience, kill record, the death broadcast, the battle-only kill-achievement
    /// broadcast, and finally the stored killer id. The ace value equals the team whose robots were
    /// all found at zero HP, and 0 means none.
    /// </summary>
    private void OnRobotMurdererNotify(RobotDeathKillerNotifyEvent ev)
    {
        bool isFirstBlood = false;
        byte ace = 0;
        //击杀
        if (m_data.progress == GameProgress.GAME_BATTLE)
        {
            // A finalmurdererId of 0 means no robot gets credit. The death is still counted, but
            // killer stats, streaks and direct experience are skipped. teamInfo is indexed by
            // GetTeamId minus one, so red is 0 and blue is 1.
            if (ev.finalmurdererId != 0)
            {
                robots[ev.finalmurdererId].m_rdata.killNum++;
                m_data.teamInfo[GetTeamId(ev.finalmurdererId) - 1].killNum++;
            }

            m_data.teamInfo[GetTeamId(ev.deathRtId) - 1].deadNum++;
            robots[ev.deathRtId].m_rdata.deadNum++;
            //助攻
            if (ev.assistId != null)
            {
                // Each entry in assistId gets an assist for itself and its team. An id listed
                // twice is counted twice.
                for (int i = 0; i < ev.assistId.Count; i++)
                {
                    robots[ev.assistId[i]].m_rdata.assistNum++;
                    m_data.teamInfo[GetTeamId(ev.assistId[i]) - 1].assistNum++;
                }
            }
        }

        //全灭事件
        if (GetTeamId(ev.deathRtId) == 1)
        {
            // For red, the wipe-out check runs only when the dead robot's type is infantry, hero,
            // 3 or 4. It sums the current HP of joined, non-type-5 robots in slots 1–7
            // (TeamTotalCurHPWithoutSpecialRobot). A total of 0 sets ace to 1.
            if (robots[ev.deathRtId].m_rdata.type == RobotDef.ROBOT_TYPE_INFANTRY
            || robots[ev.deathRtId].m_rdata.type == RobotDef.ROBOT_TYPE_HERO
            || robots[ev.deathRtId].m_rdata.type == 3
            || robots[ev.deathRtId].m_rdata.type == 4)
            {
                //计算红方机器人剩余血量
                int teamHp = Instance.TeamTotalCurHPWithoutSpecialRobot(1);
                if (teamHp == 0)
                {
                    ace = 1;
                }
            }
        }
        else if (GetTeamId(ev.deathRtId) == 2)
        {
            // For blue, the check runs for any dead robot whose type is not 110. It uses slots
            // 101–107, and a zero total sets ace to 2.
            if (robots[ev.deathRtId].m_rdata.type != 110)
            {
                //计算蓝方机器人剩余血量
                int teamHp = Instance.TeamTotalCurHPWithoutSpecialRobot(2);
                if (teamHp == 0)
                {
                    ace= 2;
                }
            }
        }
        //获取双方击杀数目
        if (m_data.progress == GameProgress.GAME_BATTLE)
        {
            // Streaks count only battle kills that have a killer. A red death credits blue, and a
            // blue death credits red.
            if(ev.finalmurdererId != 0)
            {
                if (GetTeamId(ev.deathRtId) == 1)
                    BlueKillRobot();
                if (GetTeamId(ev.deathRtId) == 2)
                    RedKillRobot();
            }
        }

        //一血判定
        if (!m_data.firstBlood)
        {
            // First blood goes to the first death after OnNotifyGameProgress cleared the flag, but
            // only for infantry, hero, type 3 or type 4 robots whose deadReason is not 12. No
            // progress check is made here.
            if (robots[ev.deathRtId].m_rdata.type == RobotDef.ROBOT_TYPE_INFANTRY
                || robots[ev.deathRtId].m_rdata.type == RobotDef.ROBOT_TYPE_HERO
                || robots[ev.deathRtId].m_rdata.type == 3
                || robots[ev.deathRtId].m_rdata.type == 4)
            {
                if ((int)robots[ev.deathRtId].m_rdata.deadReason != 12)
                {
                    m_data.firstBlood = true;
                    isFirstBlood = true;
                }
            }
        }

        //经验判定
        if (ev.finalmurdererId != 0 && robots[ev.finalmurdererId].m_rdata.type != 5)//死亡机器人需击杀操作
        {
            // Example: expOffer 20 with first blood gives the killer 25. Each assister then gets
            // 25 × 0.25 = 6.25, rounded to one decimal away from zero, which is 6.3.
            float killExp = robots[ev.deathRtId].m_rdata.expOffer;
            RobotExpAddData _data = new RobotExpAddData();
            // expArray has 12 entries indexed by a robot's number within its team. Blue ids have
            // 100 subtracted, so robot 103 writes entry 3.
            _data.expArray = new float[12];
            for (int i = 0; i < _data.expArray.Length; i++)
            {
                _data.expArray[i] = 0;
            }
            // The notification carries the killer's team number, 1 below id 100 and 2 otherwise,
            // together with its per-team index.
            _data.finalMurdererID = ev.finalmurdererId > 100 ? ev.finalmurdererId - 100 : ev.finalmurdererId;
            if (ev.finalmurdererId < 100)
            {
                _data.team = 1;
            }
            else
            {
                _data.team = 2;
            }
            if (isFirstBlood)
            {
                killExp += 5;
                robots[ev.finalmurdererId].AddExp(killExp);
            }
            else
            {
                robots[ev.finalmurdererId].AddExp(killExp);
            }
            // Assisters write their own entries next. An assister with the killer's index would
            // overwrite the killer's value in the array, but not the experience already added.
            _data.expArray[_data.finalMurdererID] = killExp;

            if (ev.assistId != null)
            {
                for (int i = 0; i < ev.assistId.Count; i++)
                {
                    // killExp already includes the first-blood bonus, so assists share in it.
                    float assistExp = (float)Math.Round(killExp * 0.25, 1, MidpointRounding.AwayFromZero);
                    robots[ev.assistId[i]].AddExp(assistExp);
                    int robotIndex = ev.assistId[i] > 100 ? ev.assistId[i] - 100 : ev.assistId[i];
                    _data.expArray[robotIndex] = assistExp;
                }
            }

            RobotKillInfoEvent robotKillInfoEvent = new RobotKillInfoEvent(0);
            robotKillInfoEvent.robotKillInfo = new KillInfo();
            robotKillInfoEvent.robotKillInfo.gameID = (long)m_data.game_id;
            robotKillInfoEvent.robotKillInfo.dead_time = robots[ev.deathRtId].m_rdata.deadTime;
            robotKillInfoEvent.robotKillInfo.murder_id = ev.finalmurdererId;
            robotKillInfoEvent.robotKillInfo.dead_id = ev.deathRtId;
            // isFirstBlood in the kill record is set to 0 even when this death was first blood;
            // the death broadcast below carries the real flag.
            robotKillInfoEvent.robotKillInfo.isFirstBlood = 0;
            SendEvent(robotKillInfoEvent);
            // The experience notification goes only to the recipients named by RMAR_ALL. The
            // shared-experience path sends its own from AddAverageExp.
            PostProto(ProtoDef.RobotEXPNotify, _data, UserID.RMAR_ALL);
        }
        else
        {
            if (isFirstBlood)
            {
                // The 5-point first-blood bonus is added before splitting, so it is shared among
                // the surviving opponents rather than given to one robot.
                AddAverageExp(ev.deathRtId, ev.finalmurdererId, 5 + robots[ev.deathRtId].m_rdata.expOffer);//单挑不遵守击杀被杀方
            }
            else
            {
                AddAverageExp(ev.deathRtId, ev.finalmurdererId, robots[ev.deathRtId].m_rdata.expOffer);
            }

            //击杀死亡记录
            RobotKillInfoEvent robotKillInfoEvent = new RobotKillInfoEvent(0);
            robotKillInfoEvent.robotKillInfo = new KillInfo();
            robotKillInfoEvent.robotKillInfo.gameID = (long)m_data.game_id;
            robotKillInfoEvent.robotKillInfo.dead_time = robots[ev.deathRtId].m_rdata.deadTime;
            robotKillInfoEvent.robotKillInfo.murder_id = ev.finalmurdererId;
            robotKillInfoEvent.robotKillInfo.dead_id = ev.deathRtId;
            robotKillInfoEvent.robotKillInfo.isFirstBlood = 0;
            SendEvent(robotKillInfoEvent);
        }

        RobotDeathNotify data = new RobotDeathNotify();
        // Every death is recorded with the second argument 0, whatever the stage or killer.
        FirstRobotDeathMechanism.Setter(ev.deathRtId, 0);//标记死亡顺序
        data.bFirstBlood = isFirstBlood;
        data.robotid_death = (byte)ev.deathRtId;
        // The killer field uses originMurderId, while the stats, experience and stored murderId
        // below use finalmurdererId; the two can differ. Ids are cast to byte, which fits the
        // 1–111 range.
        data.robotid_killer = (byte)ev.originMurderId;
        data.deathReason = (byte)robots[ev.deathRtId].m_rdata.deadReason;
        //发送广播
        PostProto(ProtoDef.RobotDeathNotify, data, UserID.CLIENTS_ALL);

        if (m_data.progress == GameProgress.GAME_BATTLE)
        {
            // The message carries the dead robot's team and the streak counter named for that same
            // team, so a red death sends redCurKillNum. Only this message carries the ace value.
            if (GetTeamId(ev.deathRtId) == 1)//广播击杀数时也能广播全灭成就
            {
                KillAchievementData p = new KillAchievementData();
                p.team = (byte)GetTeamId(ev.deathRtId);
                p.killnum = (byte)redCurKillNum;
                p.isace = ace;
                PostProto(ProtoDef.KillAchievement, p, UserID.CLIENTS_ALL);
                //死亡机器人属于红方
            }
            else if (GetTeamId(ev.deathRtId) == 2)
            {
                KillAchievementData p = new KillAchievementData();
                p.team = (byte)GetTeamId(ev.deathRtId);
                p.killnum = (byte)blueCurKillNum;
                p.isace = ace;
                PostProto(ProtoDef.KillAchievement, p, UserID.CLIENTS_ALL);
                //死亡机器人属于蓝方
            }
        }

        //记录杀死自己的人=================================

        robots[ev.deathRtId].m_rdata.murderId = (byte)ev.finalmurdererId;


        Shell.LogError_Game(LogType.Log_Robot, (int)data.robotid_death, "R[{0}]死亡,是否一血：{1}, 凶手：{2}"
            , data.robotid_death, data.bFirstBlood, data.robotid_killer);
    }
    /// <summary>
    /// Used when no robot gets direct credit. The experience is split evenly across surviving
    /// heroes and infantry on the opposing team, and finalMurdererID -1 marks the split. With exp
    /// 25 and 3 survivors each gets 8.333, rounded to 8.3. With no survivors nobody gains, but the
    /// notification still goes out with all zeros.
    /// </summary>
    void AddAverageExp(int deathRtId, int murderid, float exp)
    {
        RobotExpAddData _data = new RobotExpAddData();
        _data.expArray = new float[12];
        for (int i = 0; i < _data.expArray.Length; i++)
        {
            _data.expArray[i] = 0;
        }
        _data.finalMurdererID = -1;
        // The team field names the receiving side: a dead robot below id 100 (red) means blue (2)
        // receives.
        if (deathRtId < 100)
        {
            _data.team = 2;
        }
        else
        {
            _data.team = 1;
        }
        if (GetTeamId(deathRtId) == 1)
        {
            int teamAliveCount = 0;
            for (int i = 101; i < 112; i++)
            {
                if (robots[i] == null)
                {

                }
                else
                {
                    if (robots[i].m_rdata.m_robotStateMachine.SURVIVALSTATE)
                    {
                        if (robots[i].m_rdata.type == RobotDef.ROBOT_TYPE_INFANTRY
                            || robots[i].m_rdata.type == RobotDef.ROBOT_TYPE_HERO)
                        {
                            teamAliveCount++;
                        }
                    }
                }
            }
            if (teamAliveCount > 0)
            {
                // Rounding to one decimal away from zero means the shares can add up to slightly
                // more or less than exp, for example 3 × 8.3 = 24.9 from 25.
                float averageExp = (float)Math.Round(exp / teamAliveCount, 1, MidpointRounding.AwayFromZero);
                for (int i = 101; i < 112; i++)
                {
                    if (robots[i] == null)
                    {

                    }

                    else
                    {
                        if (robots[i].m_rdata.m_robotStateMachine.SURVIVALSTATE)
                        {
                            if (robots[i].m_rdata.type == RobotDef.ROBOT_TYPE_INFANTRY
                            || robots[i].m_rdata.type == RobotDef.ROBOT_TYPE_HERO)
                            {
                                robots[i].AddExp(averageExp);
                                // Blue receivers are stored at i − 100 to fit the 12-entry array.
                                // Red receivers below use i unchanged.
                                _data.expArray[i - 100] = averageExp;
                            }
                        }
                    }
                }
            }
        }
        else
        if (GetTeamId(deathRtId) == 2)
        {
            int teamAliveCount = 0;
            for (int i = 1; i < 12; i++)
            {
                if (robots[i] == null)
                {

                }
                else
                {
                    if (robots[i].m_rdata.m_robotStateMachine.SURVIVALSTATE)
                    {
                        if (robots[i].m_rdata.type == RobotDef.ROBOT_TYPE_INFANTRY
                            || robots[i].m_rdata.type == RobotDef.ROBOT_TYPE_HERO)
                        {
                            teamAliveCount++;
                        }
                    }
                }
            }
            if (teamAliveCount > 0)
            {
                float averageExp = (float)Math.Round(exp / teamAliveCount, 1, MidpointRounding.AwayFromZero);
                for (int i = 1; i < 12; i++)
                {
                    if (robots[i] == null)
                    {

                    }

                    else
                    {
                        if (robots[i].m_rdata.m_robotStateMachine.SURVIVALSTATE)
                        {
                            if (robots[i].m_rdata.type == RobotDef.ROBOT_TYPE_INFANTRY
                            || robots[i].m_rdata.type == RobotDef.ROBOT_TYPE_HERO)
                            {
                                robots[i].AddExp(averageExp);
                                _data.expArray[i] = averageExp;
                            }
                        }
                    }
                }
            }
        }

        //经验广播
        PostProto(ProtoDef.RobotEXPNotify, _data, UserID.RMAR_ALL);
    }
    /// <summary>
    /// A conflict is flagged only when the failing login's cpuID differs from the one stored for
    /// this id and the stored one is not 0. UpdateRobotUploadData fills the stored value from hwID.
    /// If no status has been received yet the stored value is 0, so no conflict is raised.
    /// </summary>
    void OnRobotLoginFail(RobotLoginFailEvent ev)
    {
        int id = ev.userid;
        if (ev.cpuID == m_data.robots[id].cpuID)
        {
            return;
        }
        if (m_data.robots[id].cpuID == UInt32.MinValue)
        {
            return;
        }
        robots[id].m_rdata.m_robotStateMachine.SetRobotIdConflict(true);
        Shell.LogError_Game(LogType.Log_GameProc, 0, "CPU ID冲突  冲突ID：{0:x} , 以前ID:{1:x}", ev.cpuID, m_data.robots[id].cpuID);
    }
    private void OnScheduleRev(ScheduleEvent ev)
    {
        GameScheduleResponse data = ev.scheduleData;

        // A failed request or a GameId of 0 falls through to local defaults. Both branches clear
        // the records list, so stale records from a previous schedule never remain.
        if (ev.success && (data.GameId != 0))
        {
            m_data.stage = data.Stage;
            m_data.webID = data.GameId;
            m_data.currentRound = data.Round;
            m_data.totalRound = data.TotalRound;
            m_data.teamInfo[0].score = data.RedScore;
            m_data.teamInfo[1].score = data.BlueScore;
            m_data.records.Clear();

            for (int i = 0; i < data.Records.Count; i++)
                m_data.records.Add(data.Records[i]);

            m_data.teamInfo[0].college_logo = data.RedTeam.CollegeLogo;
            m_data.teamInfo[0].college_name = data.RedTeam.CollegeName;
            m_data.teamInfo[0].team_draw = data.RedTeam.Draw;
            m_data.teamInfo[0].emblem = data.RedTeam.Emblem;
            m_data.teamInfo[0].team_web_id = data.RedTeam.Id;
            m_data.teamInfo[0].team_name = data.RedTeam.Name;
            m_data.teamInfo[0].college_name_il8n = data.RedTeam.CollegeNameI18N;
            m_data.teamInfo[0].name_i18n = data.RedTeam.NameI18N;
            m_data.teamInfo[0].history_rank_remark_i18n = data.RedTeam.HistoryRankRemarkI18N;

            m_data.teamInfo[1].college_logo = data.BlueTeam.CollegeLogo;
            m_data.teamInfo[1].college_name = data.BlueTeam.CollegeName;
            m_data.teamInfo[1].team_draw = data.BlueTeam.Draw;
            m_data.teamInfo[1].emblem = data.BlueTeam.Emblem;
            m_data.teamInfo[1].team_web_id = data.BlueTeam.Id;
            m_data.teamInfo[1].team_name = data.BlueTeam.Name;
            m_data.teamInfo[1].college_name_il8n = data.BlueTeam.CollegeNameI18N;
            m_data.teamInfo[1].name_i18n = data.BlueTeam.NameI18N;
            m_data.teamInfo[1].history_rank_remark_i18n = data.BlueTeam.HistoryRankRemarkI18N;
        }
        else
        {
            // Local defaults are round 1 of 3, zero scores, team web ids 1 and 2, the placeholder
            // names 红队/蓝队, and null i18n fields.
            m_data.stage = "Local";
            m_data.webID = 0;
            m_data.currentRound = 1;
            m_data.totalRound = 3;
            m_data.teamInfo[0].score = 0;
            m_data.teamInfo[1].score = 0;
            m_data.records.Clear();

            m_data.teamInfo[0].college_logo = "";
            m_data.teamInfo[0].college_name = "红队";
            m_data.teamInfo[0].team_draw = "";
            m_data.teamInfo[0].emblem = "";
            m_data.teamInfo[0].team_web_id = 1;
            m_data.teamInfo[0].team_name = "红队";
            m_data.teamInfo[0].college_name_il8n = null;
            m_data.teamInfo[0].name_i18n = null;
            m_data.teamInfo[0].history_rank_remark_i18n = null;

            m_data.teamInfo[1].college_logo = "";
            m_data.teamInfo[1].college_name = "蓝队";
            m_data.teamInfo[1].team_draw = "";
            m_data.teamInfo[1].emblem = "";
            m_data.teamInfo[1].team_web_id = 2;
            m_data.teamInfo[1].team_name = "蓝队";
            m_data.teamInfo[1].college_name_il8n = null;
            m_data.teamInfo[1].name_i18n = null;
            m_data.teamInfo[1].history_rank_remark_i18n = null;
        }

    }
    /// <summary>
    /// Every progress change clears all power buffers. All progress values except GAME_OVER_PRESENT
    /// then power up slots 1–9 and 101–109, because SetPowerEnable's upper bound is exclusive.
    /// Slots 10, 11, 110 and 111 are not powered here.
    /// </summary>
    void OnGameProgress(NotifyGameProgressEvent ev)
    {
        if (ev.progress == GameProgress.GAME_READY || ev.progress == GameProgress.GAME_BATTLE)
        {
            // School names are pushed at READY and again at BATTLE, read from teamInfo as
            // OnScheduleRev last set it.
            SendSchoolNameToLog(m_data.teamInfo[0].college_name, m_data.teamInfo[1].college_name);
        }

        ClearAllRobotPower();
        if (ev.progress != GameProgress.GAME_OVER_PRESENT)
        {
            SetPowerEnable(1, 10, true);
            SetPowerEnable(101, 110, true);
        }

        if (ev.progress == GameProgress.GAME_READY 
            || ev.progress == GameProgress.GAME_BATTLE||
             ev.progress== GameProgress.GAME_OVER_PRESENT)
        {
            // This runs after the power-up above, so at these stages robots 6 and 106 have their
            // shooters turned off again even though SetPowerEnable just turned them on.
            robots[6].controlModule.ShootPowerOff();
            robots[106].controlModule.ShootPowerOff();
        }
    }
    /// <summary>
    /// Covers ids from min up to max − 1, skipping null slots. Power-up and power-off act on the
    /// same three modules in the same order: shooter, gimbal, main.
    /// </summary>
    void SetPowerEnable(int min, int max, bool enable)
    {
        for (int i = min; i < max; ++i)
        {
            if (robots[i]!=null)
            {
                if (enable)
                {
                    robots[i].controlModule.ShootPowerUp();
                    robots[i].controlModule.GimbalPowerUp();
                    robots[i].controlModule.PowerUp();
                }
                else
                {
                    robots[i].controlModule.ShootPowerOff();
                    robots[i].controlModule.GimbalPowerOff();
                    robots[i].controlModule.PowerOff();
                }
            }
        }
    }
    void SendSchoolNameToLog(string schoolName1,string schoolName2)
    {
        // Each name is encoded as UTF-8 and copied into a 256-byte buffer, with the unused bytes
        // left zero. If either name exceeds 256 bytes nothing is sent to anyone.
        byte[] nameByte1= System.Text.Encoding.UTF8.GetBytes(schoolName1);
        byte[] nameByte2 = System.Text.Encoding.UTF8.GetBytes(schoolName2);
        if (nameByte1.Length > 256 || nameByte2.Length > 256) {
            return;
        }
        byte[] username1=new byte[256];
        byte[] username2=new byte[256];

        Array.Copy(nameByte1, 0, username1, 0, nameByte1.Length);
        Array.Copy(nameByte2, 0, username2, 0, nameByte2.Length);

        SchoolNameTolog proto=new SchoolNameTolog();
        proto.schNameRed = username1;
        proto.schNameBlue = username2;
        //设置学校名称 （防止保存日志叠加）
        PostProto(ProtoDef.SchoolNameToLog, proto, UserID.ServerLog);

        SchoolNameToScreenCap proto2 = new SchoolNameToScreenCap();
        proto2.schNameRed = username1;
        proto2.schNameBlue = username2;

        PostProto(ProtoDef.ScreenHeartTick, proto2, UserID.ScreenVideoClient1);//这里老协议，红方

        PostProto(ProtoDef.ScreenHeartTick, proto2, UserID.ScreenVideoClient12);//这里老协议，蓝方


        // Besides the two named screen clients, the same payload goes to ids 180 through 189
        // inclusive.
        for(int i = 180; i <= 189; i++)
        {
            PostProto(ProtoDef.ScreenHeartTick, proto2, i);
        }
    }
    /// <summary>
    /// Rebuilds only a robot that already exists, reusing its userid and type. Its buffs are
    /// cleared before it is destroyed. Types 3, 4, 5, 8 and 128 are created with the last argument
    /// 0 and all others with 1. The new robot's reborn and death counts, power buffer and talent
    /// data are then reset, and the base sync is sent.
    /// </summary>
    public void InitRobotByID(int id)
    {
        int userid = -1;
        int type = -1;
        if (robots[id] != null)
        {
            userid = robots[id].m_rdata.userid;
            type = robots[id].m_rdata.type;
            ClearBuffInTop(robots[id].m_rdata.userid);
            Destroy(robots[id]);
            robots[id] = null;
        }
        // An empty slot leaves userid and type at -1, so nothing is created and no sync is sent.
        if (userid == -1 || type == -1)
            return;
        if (type == 3 || type == 4 || type == 5 || type == 8 || type == 128)
            robots[id] = RobotFactory.CreateRobot(userid, type, 0);
        else
            robots[id] = RobotFactory.CreateRobot(userid, type, 1);
        robots[id].m_rdata.rebornNum = 0;
        robots[id].m_rdata.deadNum = 0;

        robots[id].controlModule.ClearPowerBuffer();
        性能体系_管理器.Instance.ResetTalentData(id);
        ServerClientManager.Instance.SendServerBaseSyncData(195);
    }
    /// <summary>
    /// Records each existing robot's type by userid, clears its buffs and destroys it, then creates
    /// all 22 fixed slots again. The map is passed by ref to RobotFactory.CreateRobot, which
    /// receives each id's previous type. Slots in envDeviceRobotID are neither destroyed nor
    /// recorded.
    /// </summary>
    public void InitRobots()
    {
        Dictionary<int, byte> rtForceSetTypeDic = new Dictionary<int, byte>();
        //重置已创建机器人
        if (robots != null)
        {
            for (int i = 0; i < robots.Length; i++)
            {
                //IO板场地设备(兑换站)由它的管理器创建, 不重置
                if (robots[i] != null && !envDeviceRobotID.Contains(i))
                {
                    ClearBuffInTop(robots[i].m_rdata.userid);
                    rtForceSetTypeDic[robots[i].m_rdata.userid] = (byte)robots[i].m_rdata.type;
                    Destroy(robots[i]);
                }

            }
        }
        else
        {
            // 200 slots cover every id used here, up to the 191–198 group and message targets.
            robots = new Robot[200];
        }
        //创建机器人 红
        robots[1] = RobotFactory.CreateRobot(1, ref rtForceSetTypeDic, 1);
        robots[2] = RobotFactory.CreateRobot(2, ref rtForceSetTypeDic, 1);
        robots[3] = RobotFactory.CreateRobot(3, ref rtForceSetTypeDic, 1);
        robots[4] = RobotFactory.CreateRobot(4, ref rtForceSetTypeDic, 1);
        robots[5] = RobotFactory.CreateRobot(5, ref rtForceSetTypeDic, 1);

        robots[6] = RobotFactory.CreateRobot(6, ref rtForceSetTypeDic, 1);
        robots[7] = RobotFactory.CreateRobot(7, ref rtForceSetTypeDic, 1);
        robots[8] = RobotFactory.CreateRobot(8, ref rtForceSetTypeDic, 1);
        robots[9] = RobotFactory.CreateRobot(9, ref rtForceSetTypeDic, 1);
        robots[10] = RobotFactory.CreateRobot(10, ref rtForceSetTypeDic, 1);
        robots[11] = RobotFactory.CreateRobot(11, ref rtForceSetTypeDic, 1);

        //创建机器人 蓝
        robots[101] = RobotFactory.CreateRobot(101, ref rtForceSetTypeDic, 1);
        robots[102] = RobotFactory.CreateRobot(102, ref rtForceSetTypeDic, 1);
        robots[103] = RobotFactory.CreateRobot(103, ref rtForceSetTypeDic, 1);
        robots[104] = RobotFactory.CreateRobot(104, ref rtForceSetTypeDic, 1);
        robots[105] = RobotFactory.CreateRobot(105, ref rtForceSetTypeDic, 1);

        robots[106] = RobotFactory.CreateRobot(106, ref rtForceSetTypeDic, 1);
        robots[107] = RobotFactory.CreateRobot(107, ref rtForceSetTypeDic, 1);
        robots[108] = RobotFactory.CreateRobot(108, ref rtForceSetTypeDic, 1);
        robots[109] = RobotFactory.CreateRobot(109, ref rtForceSetTypeDic, 1);
        robots[110] = RobotFactory.CreateRobot(110, ref rtForceSetTypeDic, 1);
        robots[111] = RobotFactory.CreateRobot(111, ref rtForceSetTypeDic, 1);

        ServerClientManager.Instance.SendServerBaseSyncData(195);
    }
    /// <summary>
    /// Id 192 blinks red slots 1–9 and 193 blinks blue 101–109. Id 191 covers the wider 1–11 and
    /// 101–111 ranges. Any other id blinks that single robot if its slot is filled.
    /// </summary>
    public void FindRobot(int id)
    {
        if (id == 192)
        {
            for (int i = 1; i < 10; i++)
            {
                if (robots[i] == null)
                    continue;
                robots[i].controlModule.LightBlink();
            }
        }
        else if (id == 193)
        {
            for (int i = 101; i < 110; i++)
            {
                if (robots[i] == null)
                    continue;
                robots[i].controlModule.LightBlink();
            }
        }
        else if (id == 191)
        {
            for (int i = 1; i < 12; i++)
            {
                if (robots[i] == null)
                    continue;
                robots[i].controlModule.LightBlink();
            }
            for (int i = 101; i < 112; i++)
            {
                if (robots[i] == null)
                    continue;
                robots[i].controlModule.LightBlink();
            }
        }
        else
        {
            if (id < 1 || id > 200) return;
            if (robots[id] == null) return;
            robots[id].controlModule.LightBlink();
        }
    }
    /// <summary>
    /// Id 191 kicks every robot in both ranges. Any other id kicks one robot after the range and
    /// null checks.
    /// </summary>
    public void KickRobot(int id)
    {
        if (id == 191)
        {
            for (int i = 1; i < 12; i++)
            {
                if (robots[i] == null)
                    continue;
                robots[i].Kick();
            }
            for (int i = 101; i < 112; i++)
            {
                if (robots[i] == null)
                    continue;
                robots[i].Kick();
            }
        }
        else
        {
            if (id < 1 || id > 200) return;
            if (robots[id] == null) return;
            robots[id].Kick();
        }
    }
    /// <summary>
    /// Client session ids are 40 plus the robot number. A blue robot r maps to 40 + r − 90 = r −
    /// 50, so red 3 becomes 43 and blue 103 becomes 53. Id 191 removes sessions 41–46 and 51–56,
    /// the same numbering OnClientVersionAck reads back.
    /// </summary>
    public void KickClient(int _robotIndex)
    {
        if (_robotIndex == 191)
        {
            for(int i = 41; i <= 46; i++)
            {
                RemoveSessionEvent proto = new RemoveSessionEvent(i);
                PostEvent(ServiceID.Gate,proto);
            }
            for (int i = 51; i <= 56; i++)
            {
                RemoveSessionEvent proto = new RemoveSessionEvent(i);
                PostEvent(ServiceID.Gate, proto);
            }
        }
        else
        {
            int whiteBoardIndex = 0;
            if (_robotIndex > 100)
            {
                whiteBoardIndex = 40 + _robotIndex - 90;
            }
            else
            {
                whiteBoardIndex = 40 + _robotIndex;
            }
            RemoveSessionEvent proto = new RemoveSessionEvent(whiteBoardIndex);
            PostEvent(ServiceID.Gate, proto);
        }
    }
    void KickSingleClient(int _clientIndex)
    {
        // Adds 40 without the blue adjustment, so the argument is a session offset and not a blue
        // robot id.
        int whiteBoardIndex = 40 + _clientIndex;
        RemoveSessionEvent proto = new RemoveSessionEvent(whiteBoardIndex);
        PostEvent(ServiceID.Gate, proto);
    }
    public override void Update()
    {
        // A timer of 0 means no streak is running. Once it reaches or passes 0 it is set back to
        // exactly 0 and the count is cleared.
        if (redKillTiming != 0)
        {
            redKillTiming -= GameService.deltaTime;
            if (redKillTiming <= 0)
            {
                redCurKillNum = 0;
                redKillTiming = 0;
            }
        }
        if (blueKillTiming != 0)
        {
            blueKillTiming -= GameService.deltaTime;
            if (blueKillTiming <= 0)
            {
                blueCurKillNum = 0;
                blueKillTiming = 0;
            }
        }
        // Runs every frame, but CheckGameModeChange acts only on a change.
        CheckGameModeChange();
        sendRobotHPDeltaTime += GameService.deltaTime;
        // Current HP and full HP sums for each team are stored in teamInfo and every robot's data
        // is broadcast. Both sums include only joined, non-type-5 robots in 1–11 and 101–111.
        if (sendRobotHPDeltaTime > 0.1f)
        {
            int redTotalHP = 0;
            int redCurrentHP = 0;
            int blueTotalHP = 0;
            int blueCurrentHP = 0;

            redTotalHP = TeamTotalFixHP(1);

            redCurrentHP = TeamTotalCurHP(1);

            blueTotalHP = TeamTotalFixHP(2);

           blueCurrentHP = TeamTotalCurHP(2);
            m_data.teamInfo[0].totalHP = redTotalHP;
            m_data.teamInfo[0].currentHP = redCurrentHP;
            m_data.teamInfo[1].totalHP = blueTotalHP;
            m_data.teamInfo[1].currentHP = blueCurrentHP;


            OnSendHPData();
            // Subtracting instead of zeroing keeps the 0.1 s cadence. After one long frame the
            // total might be 0.35; this leaves 0.25, so the next frame broadcasts again.
            sendRobotHPDeltaTime -= 0.1f;
        }
        if (m_data.progress == GameProgress.GAME_BATTLE)
        {
            m_economy_map += GameService.deltaTime;
            // Each sample appends red totalHurt minus blue totalHurt. For example 300 − 120
            // appends 180, and a negative value means blue has dealt more.
            if (m_economy_map > 1)
            {
                m_data.economyMap.Add(m_data.teamInfo[0].totalHurt - m_data.teamInfo[1].totalHurt);
                m_economy_map -= 1;
            }
        }
    }

    void OnOrderServerReq(RecvProtoEvent ev)
    {
        order_server_event_t proto = (order_server_event_t)ev.proto;
        int robotIndex = ev.userid;
        // The buff change applies to the sending robot (ev.userid). Order types other than these
        // three are ignored.
        switch ((OrderServerType)proto.orderServerType)
        {
            case OrderServerType.AddBuff:
                AddBuffInTop(robotIndex, proto.buffid);
                break;
            case OrderServerType.RemoveBuff:
                RemoveBuffInTop(robotIndex, proto.buffid);
                break;
            case OrderServerType.RemoveAllBuff:
                ClearBuffInTop(robotIndex);
                break;
        }
    }
    void OnHitReq(RecvProtoEvent ev)
    {
        on_hit_event_t proto = (on_hit_event_t)ev.proto;
        ProtoV1Header header = ev.header as ProtoV1Header;
        int robotIndex = ev.userid;
        // Repeated armor/sequence pairs are dropped. When HasAmorSeq reports the pair the hit is
        // ignored; otherwise Proc_OnHit applies it with the hit type, armor number and press
        // value.
        if (robots[robotIndex].HasAmorSeq(proto.armorNumber, header.seqnum))
        { }
        else
        {
            robots[robotIndex].Proc_OnHit(proto.onHitType, proto.armorNumber, proto.press);
        }
    }
    void OnRobotStatusReq(RecvProtoEvent ev)
    {
        pkg_robot_status_t proto = (pkg_robot_status_t)ev.proto;

        int robotIndex = ev.userid;
        // The uploaded status goes into DataManager first. The module-error report then reads
        // counts from the robot and the extra-shooter flag from the DataManager record.
        UpdateRobotUploadData(ev.userid, proto.status);
        //错误数据通知给web，为后台提供查询使用
        RobotModuleErrorInfo data = new RobotModuleErrorInfo();
        data.robotId = robotIndex;
        data.armorNum = robots[robotIndex].m_rdata.amorNum;
        // The reported small-shooter count adds one for an extra shooter, so 2 built-in shooters
        // plus an extra report 3.
        data.smallShooterNum = (byte)(robots[robotIndex].m_rdata.smallShooterNum + ((m_data.robots[robotIndex].isHasExtShooter) ? 1 : 0));
        data.bigShooterNum = robots[robotIndex].m_rdata.bigShooterNum;
        data.rfidNum = robots[robotIndex].m_rdata.rfidNum;
        data.cameraTxNum = robots[robotIndex].m_rdata.cameraTxNum;
        data.ledbarNum = robots[robotIndex].m_rdata.ledbarNum;
        data.uwbNum = robots[robotIndex].m_rdata.uwbNum;
        data.capNum = robots[robotIndex].m_rdata.capNum;
        data.info = proto.status.status;
        PostProto(ProtoDef.SyncRobotModuleErrorInfo, data, UserID.ServerUI);
    }
    void OnCustomDataReq(RecvProtoEvent ev)
    {
        student_custom proto = (student_custom)ev.proto;
        // The three custom values and the mask overwrite the previous ones each time. Nothing here
        // checks them.
        robots[ev.userid].m_rdata.customData1 = proto.data_0;
        robots[ev.userid].m_rdata.customData2 = proto.data_1;
        robots[ev.userid].m_rdata.customData3 = proto.data_2;
        robots[ev.userid].m_rdata.mask = proto.mask;
    }
    void OnWeaponFireReq(RecvProtoEvent ev)
    {
        weapon_fire_event_t proto = (weapon_fire_event_t)ev.proto;
        ProtoV1Header header = ev.header as ProtoV1Header;
        int robotIndex = ev.userid;
        // Repeated sequence numbers are dropped the same way as in OnHitReq. A shot not yet seen
        // updates the shooter readings and counters, records the shot during battle, and reaches
        // the overlimit module at any stage.
        if (robots[robotIndex].HasWeaponFireSeq(header.seqnum))
        { }
        else
        {
            //record shooter info
            if ((BULLET_TYPE)proto.bullet_type == BULLET_TYPE.BULLET_17mm)
            {
                // For 17 mm, shooter 1 feeds smallShooters[0] and shooter 3 feeds
                // smallShooters[1]. Other shooter ids still count the shot but update no shooter
                // reading.
                if (proto.shooterID == SHOOTER_ID.SHOOTER_1_ID)
                {
                    robots[ev.userid].m_rdata.smallShooters[0].curSmallFreq = proto.frequency;
                    robots[ev.userid].m_rdata.smallShooters[0].curSmallSpeed = proto.speed;
                }
                else if (proto.shooterID == SHOOTER_ID.SHOOTER_3_ID)
                {
                    robots[ev.userid].m_rdata.smallShooters[1].curSmallFreq = proto.frequency;
                    robots[ev.userid].m_rdata.smallShooters[1].curSmallSpeed = proto.speed;
                }
                robots[ev.userid].m_rdata.bulletSum++;//暂时记录小弹个数
                int teamid = GetTeamId(ev.userid) - 1;
                m_data.teamInfo[teamid].shootNum++;
                m_data.teamInfo[teamid].smallNum++;

                // Only type 4 robots during battle are checked. Once bulletSum reaches 500 the
                // shooter is cut and the state machine told. The check repeats on every later
                // shot, so each extra shot cuts power, logs and messages again; the message goes
                // to 197 for robot 7 and 198 for robot 107.
                if (robots[ev.userid].m_rdata.bulletSum >= 500 && m_data.progress== GameProgress.GAME_BATTLE && robots[ev.userid].m_rdata.type==4)
                {
                    //哨兵发弹超过500颗 弹药耗尽
                    //发射口断电
                    robots[ev.userid].controlModule.ShootPowerOff();
                    //如果发射开始需要手动更改状态机
                    robots[ev.userid].m_rdata.m_robotStateMachine.SetShootPowerUpState(false);
                    Shell.LogInfo_Game(LogType.Log_Robot, ev.userid,"哨兵R{0}发射机构已断电",ev.userid);
                    if (ev.userid == 7)
                        MessageManager.SendRed("我方哨兵弹药耗尽", 197);
                    if(ev.userid == 107)
                        MessageManager.SendRed("我方哨兵弹药耗尽", 198);
                }
                // Type 5 robots are cast to AirplaneRobot, so a type-5 robot created as another
                // class would fail this cast.
                if (robots[ev.userid].m_rdata.type == 5)
                {
                    ((AirplaneRobot)robots[ev.userid]).fireModule.AirplaneWeaponEvent(proto);
                }
            }
            else if ((BULLET_TYPE)proto.bullet_type == BULLET_TYPE.BULLET_42mm)
            {
                // For 42 mm only shooter 2 updates bigShooters[0]. Every 42 mm shot counts toward
                // golfSum and the team's bigNum.
                if (proto.shooterID == SHOOTER_ID.SHOOTER_2_ID)
                {
                    robots[ev.userid].m_rdata.bigShooters[0].curBigFreq = proto.frequency;
                    robots[ev.userid].m_rdata.bigShooters[0].curBigSpeed = proto.speed;
                }
                robots[ev.userid].m_rdata.golfSum++;//t暂时记录大弹个数
                int teamid = GetTeamId(ev.userid) - 1;
                m_data.teamInfo[teamid].shootNum++;
                m_data.teamInfo[teamid].bigNum++;
            }
            // Only battle shots reach the record service. The overlimit check below runs at every
            // stage.
            if (m_data.progress == GameProgress.GAME_BATTLE)
            {
                SendFireEvToRecordServive(ev.userid, proto);
            }
            if (robots[ev.userid].overlimitModule != null)
                robots[ev.userid].overlimitModule.OnFire(proto);
            Shell.LogSuc_Debug(LogType.Log_Robot, ev.userid, "机器人:{0} 射速模块ID:{1} 子弹类型:{2} 射速:{3} 射频:{4}", ev.userid,
                proto.shooterID, proto.bullet_type, proto.speed, proto.frequency);
        }
    }
    /// <summary>
    /// Builds an attack record for the shot. The attack id is pre-incremented, so the first record
    /// of a game id sequence is 1. Its flag is set to false in RecordManager before sending.
    /// Position comes from the last uploaded DataManager values, not from the shot message.
    /// </summary>
    public void SendFireEvToRecordServive(int robotIndex, weapon_fire_event_t proto)//主控保存射速, 非裁判系统
    {
        AttackSrcDataReqEvent ev = new AttackSrcDataReqEvent(robotIndex);
        ev.attackSrcData.gameID = (long)m_data.game_id;
        ev.attackSrcData.attackID = ++m_data.weapfireID;
        RecordManager.Instance.m_recordData.attackIdFlag[ev.attackSrcData.attackID] = false;
        ev.attackSrcData.gametime = m_data.passTime;
        ev.attackSrcData.userId = robotIndex;
        ev.attackSrcData.x = m_data.robots[robotIndex].x;
        ev.attackSrcData.y = m_data.robots[robotIndex].y;
        ev.attackSrcData.z = m_data.robots[robotIndex].z;
        ev.attackSrcData.gunYaw = proto.yaw;
        ev.attackSrcData.gunPitch = proto.pitch;
        ev.attackSrcData.hitType = proto.bullet_type;
        ev.attackSrcData.speed = proto.speed;
        ev.attackSrcData.freq = proto.frequency;
        SendEvent(ev);
    }
    void OnConfigTabReq(RecvProtoEvent ev)
    {

        RobotInitCfgTabReq proto = (RobotInitCfgTabReq)ev.proto;
        int robotIndex = ev.userid;
        int robotType = robots[robotIndex].GetRobotType();

        // Only infantry, hero and type 3 robots take the extra-shooter flag. A value of 1 sets it,
        // 0 clears it, and any other value leaves the previous setting. Every type still gets its
        // config table.
        if (robots[robotIndex].GetRobotType() == RobotDef.ROBOT_TYPE_INFANTRY || robots[robotIndex].GetRobotType() == 3 || robots[robotIndex].GetRobotType() == RobotDef.ROBOT_TYPE_HERO)
        {
            if (proto.ext_17mm_speed == 1)
            {
                robots[robotIndex].m_rdata.isHasExtShooter = true;
            }
            else if (proto.ext_17mm_speed == 0)
            {
                robots[robotIndex].m_rdata.isHasExtShooter = false;
            }
        }
        SendConfigTab(robotIndex, robotType);
    }
    void OnAmorLifeResult(RecvProtoEvent ev)
    {
        AmorLife proto = (AmorLife)ev.proto;
        // amor_life is logged multiplied by 100 as a percentage. The UI notification forwards the
        // raw fraction and the counts, but not sum_check.
        Shell.LogSuc_Game(LogType.Log_Robot, ev.userid, "机器人:{0}, 装甲ID:{1}, 寿命:{2:0.00}%, 受小子弹击打次数{3}, 受高尔夫击打次数{4}, 受撞击次数{5},总计次数{6}", ev.userid, proto.amorId, proto.amor_life * 100, proto.bullet_count, proto.golf_count, proto.collision_count, proto.sum_check);
        AmorLifeNotify notify = new AmorLifeNotify
        {
            amorId = proto.amorId,
            amor_life = proto.amor_life,
            bullet_count = proto.bullet_count,
            golf_count = proto.golf_count,
            collision_count = proto.collision_count,
        };
        PostProto(ProtoDef.AmorLifeNotify, notify, UserID.ServerUI);
    }
    void OnMoudleLifeReq(RecvProtoEvent ev)
    {
        RobotMoudleLife info = (RobotMoudleLife)ev.proto;
        // The raw bytes are decoded with Encoding.Default and NUL characters are trimmed from both
        // ends. Header types other than V1 and V3 are not logged.
        string msg = System.Text.Encoding.Default.GetString(info.data);
        msg = msg.Trim('\0');
        if (ev.headerType == DecoderSelecType.V1_Decoder)
        {
            ProtoV1Header header = (ProtoV1Header)ev.header;
            Shell.LogSuc_Game(LogType.Log_Robot, ev.userid, "寿命查询 机器人:{0}, 模块类型:{1},模块ID:{2} ,信息:{3}", ev.userid, header.sender.type, header.sender.id, msg);
        }
        else if(ev.headerType == DecoderSelecType.V3_Decoder)
        {
            ProtoV3Header header = (ProtoV3Header)ev.header;
            Shell.LogSuc_Game(LogType.Log_Robot, ev.userid, "寿命查询 机器人:{0}, 模块类型:{1},模块ID:{2} ,信息:{3}", ev.userid, header.sender.type, header.sender.id, msg);
        }
    }
    /// <summary>
    /// 机器人各模块对-query的版本回复: 发送方模块类型(DeviceType)是版本配置里的第几个模块
    /// </summary>
    void OnQueryInfoResult(RecvProtoEvent ev)
    {
        QueryRobotInfoResult ack = (QueryRobotInfoResult)ev.proto;
        // Any header that is not V1 is cast as V3.
        module_propert_t sender = ev.headerType == DecoderSelecType.V1_Decoder ? ((ProtoV1Header)ev.header).sender : ((ProtoV3Header)ev.header).sender;
        // Sender type 1 maps to names[0] and to version entries m_list[0] and m_list[1]. Type 3
        // maps to n=2 and entries 4 and 5. Type 0, or a type beyond the names list, is dropped
        // without logging.
        int n = sender.type - 1;
        if (n < 0 || n >= RobotModuleVersionConfig.names.Count)
            return;
        string moduleName = RobotModuleVersionConfig.names[n];
        LogRobotInfo(string.Format("Robot{0} {1}号{2}", ev.userid, sender.id, moduleName), ack);
        VersionCompare(ack, n * 2, ev.userid, sender.id, moduleName);
    }
    public void OnSendHPData()
    {
        // Sends each robot its own sync packet, built from its DataManager record, with shared
        // time-left, progress and timestamp fields.
        foreach (var itor in DataManager.Instance.GetRobotDataIterator())
        {
            robots_data_sync data = new robots_data_sync();
            data.robot = new robot_data_sync();
            data.time_remain = (ushort)m_data.leftTime;
            data.progress = (byte)m_data.progress;
            // ToFileTimeUtc counts 100 ns ticks since 1601 in UTC. The uint cast keeps only its
            // low 32 bits.
            data.utc = (uint)DateTime.Now.ToFileTimeUtc();


            data.robot.level = (byte)itor.level;
            data.robot.curhp = itor.curhp;
            data.robot.maxhp = itor.fixHp;

            data.robot.lightEffectMask = itor.lightEffectMask;

            // All three shooter arrays use the same slot order: 0 is small shooter 1, 1 is the big
            // shooter, 2 is small shooter 2. Both small slots share fixSmallHeatEnergy as their
            // limit.
            data.robot.shooter_heat = new float[3];
            data.robot.shooter_heat[0] = itor.smallShooters[0].curSmallHeatEnergy;
            data.robot.shooter_heat[1] = itor.bigShooters[0].curBigHeatEnergy;
            data.robot.shooter_heat[2] = itor.smallShooters[1].curSmallHeatEnergy;

            data.robot.shooterHeatThres = new float[3];
            data.robot.shooterHeatThres[0] = itor.fixSmallHeatEnergy;
            data.robot.shooterHeatThres[1] = itor.fixBigHeatEnergy;
            data.robot.shooterHeatThres[2] = itor.fixSmallHeatEnergy;

            data.robot.curHeatCool = new float[3];
            data.robot.curHeatCool[0] = itor.smallShooters[0].curSmallHeatEnergyCoolRate;
            data.robot.curHeatCool[1] = itor.bigShooters[0].curBigHeatEnergyCoolRate;
            data.robot.curHeatCool[2] = itor.smallShooters[1].curSmallHeatEnergyCoolRate;

            data.robot.fixpower = (ushort)itor.fixPower;
            data.robot.fixSamllShootSpeed1 = (ushort)itor.fixSmallSpeed;
            data.robot.fixBigShootSpeed = (ushort)itor.fixBigSpeed;
            data.robot.fixSamllShootSpeed2 = (ushort)itor.fixSmallSpeed;

            // Types 8 and 128 are sent through a SendProtoEvent with module_type 255. Every other
            // type uses the plain PostProto overload.
            if (itor.type == 8 || itor.type == 128)
            {
                SendProtoEvent ev = new SendProtoEvent(ProtoDef.RobotDataSyncAck, itor.id);
                ev.proto = data;
                ev.module_type = 255;
                PostProto(ev);
            }
            else
            {
                PostProto(ProtoDef.RobotDataSyncAck, data, itor.id);
            }
        }
    }

    public void UpdateRobotUploadData(int robotIndex, robot_status_t robotUploadData)
    {
        // Zeroing these timers on every status message keeps the robot counted as online.
        robots[robotIndex].m_sessionTime = 0; 
        robots[robotIndex].robotOfflineTime = 0;
        m_data.robots[robotIndex].voltage = robotUploadData.voltage;
        m_data.robots[robotIndex].current = robotUploadData.current;
        m_data.robots[robotIndex].rssi = robotUploadData.rssi;
        m_data.robots[robotIndex].cpuID = robotUploadData.hwID;
        m_data.robots[robotIndex].curPower = robotUploadData.chassisPower;
        m_data.robots[robotIndex].cachePower = robotUploadData.powerBuffer;
        // For power, RFID, blood, UWB, camera and capacitor a status byte of 255 means absent. Any
        // other value means present.
        m_data.robots[robotIndex].powerModule = robotUploadData.status.power == 255 ? false : true;   // cut power or unpower
        m_data.robots[robotIndex].rfid0 = robotUploadData.status.rfid0 == 255 ? false : true;
        m_data.robots[robotIndex].rfid1 = robotUploadData.status.rfid1 == 255 ? false : true;

        m_data.robots[robotIndex].blood0 = robotUploadData.status.blood0 == 255 ? false : true;       // all is the same
        m_data.robots[robotIndex].blood1 = robotUploadData.status.blood1 == 255 ? false : true;
        // Shooters and armors use their own checks: 0 is online, and only the specific codes in
        // CheckShooterOnline and CheckAmorsOnline mean offline.
        m_data.robots[robotIndex].shooterDetect0 = CheckShooterOnline(robotUploadData.status.shooterDetect0);
        m_data.robots[robotIndex].shooterDetect1 = CheckShooterOnline(robotUploadData.status.shooterDetect1);
        m_data.robots[robotIndex].shooterDetect2 = CheckShooterOnline(robotUploadData.status.shooterDetect2);
        m_data.robots[robotIndex].uwb = robotUploadData.status.uwb == 255 ? false : true;      // all is the same 
        m_data.robots[robotIndex].strike0 = CheckAmorsOnline(robotUploadData.status.armor0) ? true : false;
        m_data.robots[robotIndex].strike1 = CheckAmorsOnline(robotUploadData.status.armor1) ? true : false;
        m_data.robots[robotIndex].strike2 = CheckAmorsOnline(robotUploadData.status.armor2) ? true : false;
        m_data.robots[robotIndex].strike3 = CheckAmorsOnline(robotUploadData.status.armor3) ? true : false;
        m_data.robots[robotIndex].strike4 = CheckAmorsOnline(robotUploadData.status.armor4) ? true : false;
        m_data.robots[robotIndex].strike5 = CheckAmorsOnline(robotUploadData.status.armor5) ? true : false;
        m_data.robots[robotIndex].strike6 = CheckAmorsOnline(robotUploadData.status.armor6) ? true : false;
        m_data.robots[robotIndex].strike7 = CheckAmorsOnline(robotUploadData.status.armor7) ? true : false;
        m_data.robots[robotIndex].strike8 = CheckAmorsOnline(robotUploadData.status.armor8) ? true : false;
        m_data.robots[robotIndex].strike9 = CheckAmorsOnline(robotUploadData.status.armor9) ? true : false;
        m_data.robots[robotIndex].camera = robotUploadData.status.camera == 255 ? false : true;      // all is the same
        m_data.robots[robotIndex].cap = robotUploadData.status.cap == 255 ? false : true;


        // The summary flags below copy the per-module flags just set: main control follows the
        // power module, and amorOnline[k] follows strike k.
        m_data.robots[robotIndex].mainControlOnline = m_data.robots[robotIndex].powerModule;

        m_data.robots[robotIndex].amorOnline[0] = m_data.robots[robotIndex].strike0;
        m_data.robots[robotIndex].amorOnline[1] = m_data.robots[robotIndex].strike1;
        m_data.robots[robotIndex].amorOnline[2] = m_data.robots[robotIndex].strike2;
        m_data.robots[robotIndex].amorOnline[3] = m_data.robots[robotIndex].strike3;
        m_data.robots[robotIndex].amorOnline[4] = m_data.robots[robotIndex].strike4;
        m_data.robots[robotIndex].amorOnline[5] = m_data.robots[robotIndex].strike5;
        m_data.robots[robotIndex].amorOnline[6] = m_data.robots[robotIndex].strike6;
        m_data.robots[robotIndex].amorOnline[7] = m_data.robots[robotIndex].strike7;
        m_data.robots[robotIndex].amorOnline[8] = m_data.robots[robotIndex].strike8;
        m_data.robots[robotIndex].amorOnline[9] = m_data.robots[robotIndex].strike9;


        // Shooter detect 0 maps to small shooter 1, detect 2 to small shooter 2, and detect 1 to
        // the big shooter. This matches the shooter order in OnWeaponFireReq.
        m_data.robots[robotIndex].smallShooterOnline1 = m_data.robots[robotIndex].shooterDetect0;
        m_data.robots[robotIndex].smallShooterOnline2 = m_data.robots[robotIndex].shooterDetect2;
        m_data.robots[robotIndex].bigShooterOnline = m_data.robots[robotIndex].shooterDetect1;

        m_data.robots[robotIndex].x = CheckFloatRange(robotUploadData.gps.x);
        m_data.robots[robotIndex].y = CheckFloatRange(robotUploadData.gps.y);
        m_data.robots[robotIndex].z = CheckFloatRange(robotUploadData.gps.z);
        // The court yaw offset is added before the range check, so an offset plus reading beyond
        // ±100000 is stored as 0.
        m_data.robots[robotIndex].compass = CheckFloatRange(m_data.CourtYawOffset + robotUploadData.gps.compass);
        m_data.robots[robotIndex].anchor_mask = robotUploadData.gps.anchor_mask;
        m_data.robots[robotIndex].wifi_en = robotUploadData.gps.wifi_en;
        m_data.robots[robotIndex].chassis_power = robotUploadData.powerState.chassis;
        m_data.robots[robotIndex].gimbal_power = robotUploadData.powerState.gimbal;
        m_data.robots[robotIndex].shooters_power = robotUploadData.powerState.shooter;

        //临时放在这里！！！！！

        if (robotIndex == 10)
        {
            // For bases 10 and 110 the uploaded x and y are replaced with fixed coordinates. Their
            // z and all other fields still come from the upload.
            m_data.robots[robotIndex].x = 2.3f;
            m_data.robots[robotIndex].y = 2.08f;
        }
        else if(robotIndex==110)
        {
            m_data.robots[robotIndex].x = 25.7f;
            m_data.robots[robotIndex].y = 12.92f;
        }

        // The record service is called on every status message but writes only during battle.
        SendRobotStatusToRecordServive(robotIndex);
    }

    /// <summary>
    /// Returns true for 0 and for any code except 80, 81, 82 and 255. For example 81 gives false
    /// and 83 gives true.
    /// </summary>
    public bool CheckAmorsOnline(byte amor_value)
    {
        if (amor_value == 0) {
            return true; 
        }
        else { 
            switch (amor_value)
            {
                case 80:
                case 81:
                case 82: 
                case 255: 
                    return false; 
            }
            return true; 
        }
    }

    /// <summary>
    /// Returns false only for 112 and 255. Every other code, including 0, counts as online.
    /// </summary>
    public bool CheckShooterOnline(byte shooter_value )
    {

        if(shooter_value == 0) {
            return true; 
        } else if (shooter_value == 112 
            || shooter_value == 255) {
            return false; 
        }
        return true; 
    }

    public void SendRobotStatusToRecordServive(int robotIndex)
    {
        // Outside battle the status stays in DataManager only and no record event is sent.
        if(m_data.progress != GameProgress.GAME_BATTLE)
        {
            //放到内存中,不向盘里写
            return;
        }
        RobotStatusReqEvent ev = new RobotStatusReqEvent(m_data.robots[robotIndex].userid);
        ev.robotStatusData.gameID = (long)m_data.game_id;
        ev.robotStatusData.gametime = m_data.passTime;
        ev.robotStatusData.userId = m_data.robots[robotIndex].userid;
        ev.robotStatusData.x = m_data.robots[robotIndex].x;
        ev.robotStatusData.y = m_data.robots[robotIndex].y;
        ev.robotStatusData.z = m_data.robots[robotIndex].z;
        ev.robotStatusData.yaw = m_data.robots[robotIndex].compass;
        ev.robotStatusData.power = m_data.robots[robotIndex].curPower;
        ev.robotStatusData.small_shooter_heat1 = m_data.robots[robotIndex].smallShooters[0].curSmallHeatEnergy;
        ev.robotStatusData.small_shooter_heat2 = m_data.robots[robotIndex].smallShooters[1].curSmallHeatEnergy;
        ev.robotStatusData.big_shooter_heat = m_data.robots[robotIndex].bigShooters[0].curBigHeatEnergy;
        ev.robotStatusData.curEXP = m_data.robots[robotIndex].curExp;
        SendEvent(ev);
    }
    /// <summary>
    /// 性能体系改了机器人的装甲数(changed为1)后, 重发配置表, 小装甲数按机器人当前的装甲总数
    /// </summary>
    public void SendConfigTabChangeXingneng(int robotId, int changed)
    {
        // With changed equal to 1, the small-armor count becomes the robot's current armor total
        // minus the table's big-armor count. For example, 5 armors and 1 big armor give 4. Any
        // other value sends the table as read.
        RobotInitCfgTab data = RobotInitTableConfig.GetRobotInitTable(robots[robotId].m_rdata.type).robotInitCfgTab;
        if (changed == 1)
            data.moudleNum.smallStrikeNum = (byte)(robots[robotId].m_rdata.amorNum - data.moudleNum.bigStrikeNum);
        PostUDPReliableProto(ProtoDef.ConfigTabAck, data, robotId);
    }

    public bool IsRobotConnected(int robotId)
    {
        // A missing robot counts as not connected, so any id below 200 can be passed without a
        // null check.
        return robots[robotId] != null && robots[robotId].m_rdata.m_robotStateMachine.CONNCETSTATE;
    }

    /// <summary>
    /// 补充17mm弹丸; shootPowerUp为true时发射机构上电
    /// </summary>
    public void AddRobotSmallBulletNum(int robotId, int count, bool shootPowerUp)
    {
        // count is added with no upper bound, and a negative count lowers the stock. Shooter power
        // is turned on only when asked.
        robots[robotId].m_rdata.availableSmallBulletNum += count;
        if (shootPowerUp)
            robots[robotId].controlModule.ShootPowerUp();
    }

    void SendConfigTab(int robotId, int robotType)
    {
        string info = string.Format("Robot{0}{1}登录回复配置表", robotId, Utility.GetRobotNameByRobotID(robotType));
        Shell.LogSuc_Game(LogType.Log_Robot, robotId, info);

        // The extra shooter is added to smallShootNum for the send and taken off again afterwards.
        // Once this method ends, the object returned by GetRobotInitTable holds its original count
        // again.
        RobotInitCfgTab data = RobotInitTableConfig.GetRobotInitTable(robotType).robotInitCfgTab;
        if (robots[robotId].m_rdata.isHasExtShooter)
        {
            data.moudleNum.smallShootNum += 1;
        }
        PostUDPReliableProto(ProtoDef.ConfigTabAck, data, robotId);
        if (robots[robotId].m_rdata.isHasExtShooter)
        {
            data.moudleNum.smallShootNum -= 1;
        }
    }
    //Event
    void OnRobotLoginInit(RobotLoginInitEvent ev)
    {
        string info = string.Format("Robot{0}{1}请求登录", ev.userid, Utility.GetRobotNameByRobotID(ev.type));
        Shell.LogSuc_Game(LogType.Log_Robot, ev.userid, info);

        //IO板场地设备(兑换站)不是参赛机器人: 哪个阶段都可登录, 对象由它的管理器创建, 登录不重建
        if (envDeviceRobotID.Contains(ev.userid))
        {
            OnLoginSuccess(ev);
            return;
        }

        //比赛阶段
        if ((m_data.progress == GameProgress.GAME_BATTLE || m_data.progress == GameProgress.GAME_OVER_PRESENT)
                && robots[ev.userid] != null && robots[ev.userid].m_rdata.m_robotStateMachine.JOINSTATE)
        {
            OnLoginSuccess(ev);
            return;
        }
        else if ((m_data.progress == GameProgress.GAME_BATTLE || m_data.progress == GameProgress.GAME_OVER_PRESENT)
                && robots[ev.userid] != null && !robots[ev.userid].m_rdata.m_robotStateMachine.JOINSTATE)
        {
            OnLoginFaied(ev);
            return;
        }
        
        // An empty slot at these stages reaches OnLoginFaied, which returns at once for a null
        // slot. Such a login therefore gets no reply and creates no robot.
        if ((m_data.progress == GameProgress.GAME_BATTLE || m_data.progress == GameProgress.GAME_OVER_PRESENT) && robots[ev.userid]==null)
        {
            OnLoginFaied(ev);
        }

        //非比赛阶段
        if (m_data.progress != GameProgress.GAME_BATTLE && m_data.progress != GameProgress.GAME_OVER_PRESENT)
        {
            //重置机器人
            if (robots[ev.userid] != null)
            {
                Destroy(robots[ev.userid]);
                robots[ev.userid] = null;
            }

            if (ev.type != RobotDef.ROBOT_TYPE_INFANTRY && ev.type != RobotDef.ROBOT_TYPE_HERO)
            {
                robots[ev.userid] = RobotFactory.CreateRobot(ev.userid, ev.type, 0);
            }
            else
            {
                robots[ev.userid] = RobotFactory.CreateRobot(ev.userid, ev.type, 1);
            }
            OnLoginSuccess(ev);
        }
        else
        {
            //NotifyGameProgress 中第一个if完成比赛阶段登录
            //不开始比赛已登录机器人会发送请求登录
            //不开始比赛后台强制登录机器人，会进入该分支 暂时不做任何处理
        }
    }
    void OnLoginSuccess(RobotLoginInitEvent ev)
    {
        Shell.LogSuc_Game(LogType.Log_Robot, ev.userid, "Robot[{0}] 登录成功", ev.userid);

        // Resetting the timers and setting the connection state happen before the gate is told, so
        // the gate's login-complete event sees an online robot.
        robots[ev.userid].m_sessionTime = 0;
        robots[ev.userid].robotOfflineTime = 0;
        robots[ev.userid].m_rdata.m_robotStateMachine.SetConnectionState(true);    //_robotStateMachine 连接状态设置
        RobotLoginCompleteEvent evt = new RobotLoginCompleteEvent(ev.userid);
        PostEvent(ServiceID.Gate, evt);

        ServerClientManager.Instance.SendServerBaseSyncData(195);
    }
    void OnLoginFaied(RobotLoginInitEvent ev)
    {
        if (robots[ev.userid] == null)
            return;
        robots[ev.userid].m_sessionTime = 0;
        robots[ev.userid].robotOfflineTime = 0;
        robots[ev.userid].Kick();

        //比赛阶段没有创建的机器人强制登录提示错误
    }
    /// <summary>
    /// Valid ids are 1–199 with a filled slot. Credit is subtracted and, at or below 0, clamped to
    /// 0 and the robot is removed by the server. For example 10 − 12 = −2 becomes 0 and the robot
    /// is removed. A later call on a robot already at 0 goes below 0 again and repeats the removal.
    /// </summary>
    public void SubCredit(int robotid, int subCredit)
    {
        if (robotid <= 0 || robotid >= 200) return;
        if (robots[robotid] == null) return;
        robots[robotid].m_rdata.warningCredit -= subCredit;
        string info = string.Format("对Robot{0}{1}扣了{2}分 剩余分数为{3}"
            , robotid, Utility.GetRobotNameByRobotID(robots[robotid].m_rdata.type), subCredit, robots[robotid].m_rdata.warningCredit);
        Shell.LogWarning_Game(LogType.Log_Robot, robotid, info);

        if (robots[robotid].m_rdata.warningCredit <= 0)
        {
            robots[robotid].m_rdata.warningCredit = 0;
            robots[robotid].Proc_ServerKill();
            string str = string.Format("Robot{0}{1}因驾照分为0，已自动被罚下"
            , robotid, Utility.GetRobotNameByRobotID(robots[robotid].m_rdata.type));
            Shell.LogWarning_Game(LogType.Log_Robot, robotid, str);
        }
    }
    public void Warning_Level1(string _team, string robotid)
    {
        int teamid = 0;
        int beginIndex = 0;
        int endIndex = 0;

        // Any team string other than "red" is treated as blue. The robotid argument is not read at
        // this level.
        if (_team == "red")
        {
            teamid = 1;
            beginIndex = 1;
            // The end index is exclusive, so level 1 covers robots 1–6 or 101–106. The notify
            // objects built in the loop are not passed on; the team-wide WarningEvent with robot
            // id 0 is what gets sent.
            endIndex = 7;
            m_data.teamInfo[0].warning1Count++;
        }
        else
        {
            teamid = 2;
            beginIndex = 101;
            endIndex = 107;
            m_data.teamInfo[1].warning1Count++;
        }
        for (int i = beginIndex; i < endIndex; i++)
        {
            if (robots[i] == null)
                continue;
            RobotWarningNotify wn = new RobotWarningNotify(robots[i].m_rdata.userid, 3.0f, 1);
        }
        WarningEvent(teamid, 0, 1);
        string info = string.Format("对{0}发起一次1级警告", _team);
        Shell.LogWarning_Game(LogType.Log_Robot, 0, info, "");
    }
    public void Warning_Level2(string _team, string robotid)
    {
        int teamid = 0;
        // int.Parse throws FormatException for non-numeric text. A non-red team adds 100, so "3"
        // for blue means robot 103.
        int rtIndex = int.Parse(robotid);
        if (_team != "red")
            rtIndex += 100;
        if (rtIndex < 0 || rtIndex > 200) return;
        if (robots[rtIndex] == null) return;
        int beginIndex = 0;
        int endIndex = 0;
        if (_team == "red")
        {
            teamid = 1;
            beginIndex = 1;
            endIndex = 10;
            m_data.teamInfo[0].warning2Count++;
        }
        else
        {
            teamid = 2;
            beginIndex = 101;
            endIndex = 110;
            m_data.teamInfo[1].warning2Count++;
        }
        // Level 2 covers 1–9 or 101–109 and indexes every slot in that range without a null check.
        for (int i = beginIndex; i < endIndex; i++)
        {
            RobotWarningNotify wn = new RobotWarningNotify(robots[i].m_rdata.userid, 5.0f, 2);
        }
        WarningEvent(teamid, 0, 2);
        // rejectID 0 excludes nobody, so the warned robot also takes the team-wide 5% loss before
        // its own deduction.
        WarningOtherRobotSubHP(beginIndex, endIndex, 0);
        SubCredit(rtIndex, WarningConfig.Level2DeductCredit);

        if (m_data.robots[rtIndex].curhp <= 0)
        {
            return;
        }

        // The warned robot loses the Level3DeductHp fraction of its full HP, capped at curhp − 1
        // so it keeps at least 1 HP. With fixHp 500, a factor of 0.2 and curhp 80, the 100 becomes
        // 79.
        int deltahp = (int)Math.Round(WarningConfig.Level3DeductHp * robots[rtIndex].m_rdata.fixHp, MidpointRounding.AwayFromZero);
        if (deltahp >= robots[rtIndex].m_rdata.curhp)
        {
            deltahp = (robots[rtIndex].m_rdata.curhp - 1);
        }
        deltahp = robots[rtIndex].BuckleBloodByWarning(-deltahp);
        bool isDeath = robots[rtIndex].Proc_OnDeath(HpChangeType.WARNING);
        robots[rtIndex].Proc_HitRecord(-1, deltahp, 5, isDeath);
        string info = string.Format("对{0} {1}发起一次2级警告", _team, robotid);
        Shell.LogWarning_Game(LogType.Log_Robot, 0, info, "");
    }
    public void Warning_Level3(string _team, string robotid)
    {
        int teamid = 0;
        int beginIndex = 0;
        int endIndex = 0;
        // Unlike level 2, no 100 is added, so robotid is read as the full index (for example "103"
        // for a blue robot). Valid values are 1–200 with a filled slot.
        int rtIndex = int.Parse(robotid);
        if (rtIndex <= 0 || rtIndex > 200) return;
        if (robots[rtIndex] == null) return;
        m_data.robots[rtIndex].warning3++;
        if (_team == "red")
        {
            teamid = 1;
            beginIndex = 1;
            endIndex = 10;
            m_data.teamInfo[0].warning3Count++;
        }
        else
        {
            teamid = 2;
            beginIndex = 101;
            endIndex = 110;
            m_data.teamInfo[1].warning3Count++;
        }
        for (int i = beginIndex; i < endIndex; i++)
        {
            // The warned robot's notify uses 10 s and its teammates' 5 s. As with level 1 and 2,
            // these objects are only constructed here.
            if (i == rtIndex)
            {
                RobotWarningNotify wn = new RobotWarningNotify(robots[i].m_rdata.userid, 10.0f, 3);
            }
            else
            {
                RobotWarningNotify wn = new RobotWarningNotify(robots[i].m_rdata.userid, 5.0f, 3);
            }
        }
        WarningEvent(teamid, rtIndex, 3);

        //对所有机器人和基地扣5%总血量
        WarningOtherRobotSubHP(beginIndex, endIndex, rtIndex);
        SubCredit(rtIndex, WarningConfig.Level3DeductCredit);

        //对被警告方扣血
        if (m_data.robots[rtIndex].curhp <= 0)
        {
            return;
        }

        // Unlike level 2, this deduction has no curhp − 1 cap, so the warned robot can die here
        // and Proc_OnDeath runs with HpChangeType.WARNING.
        int deltahp = (int)Math.Round(WarningConfig.Level3DeductHp * robots[rtIndex].m_rdata.fixHp, MidpointRounding.AwayFromZero);
        deltahp = robots[rtIndex].BuckleBloodByWarning(-deltahp);
        bool isDeath = robots[rtIndex].Proc_OnDeath(HpChangeType.WARNING);
        robots[rtIndex].Proc_HitRecord(-1, deltahp, 5, isDeath);
        string info = string.Format("对{0} {1}发起一次3级警告", _team, robotid);
        Shell.LogWarning_Game(LogType.Log_Robot, 0, info, "");
    }
    /// <summary>
    /// Each filled, living robot in [min, max), except rejectID, loses 5% of its full HP rounded
    /// half away from zero, capped so at least 1 HP remains. With fixHp 200 the loss is 10; at
    /// curhp 6 it becomes 5 and leaves 1 HP. The change is recorded with source -1 and type 5.
    /// </summary>
    void WarningOtherRobotSubHP(int min, int max, int rejectID)
    {
        for (int i = min; i < max; i++)
        {
            if (i == rejectID)
            {

            }
            else
            {
                if (robots[i] == null)
                    continue;
                if (robots[i].m_rdata.curhp <= 0)
                    continue;
                int deltahp = (int)Math.Round(0.05f * robots[i].m_rdata.fixHp, MidpointRounding.AwayFromZero);
                if (deltahp >= robots[i].m_rdata.curhp)
                {
                    deltahp = (robots[i].m_rdata.curhp - 1);
                }
                deltahp = robots[i].BuckleBloodByWarning(-deltahp);
                bool isDeath = robots[i].Proc_OnDeath(HpChangeType.WARNING);
                robots[i].Proc_HitRecord(-1, deltahp, 5, isDeath);
            }
        }
    }
    void WarningEvent(int teamID,int robotid,int warningLevel)
    {
        WarningNotify data=new WarningNotify();

        {
            data.robotID = (byte)robotid;
            data.type = (byte)warningLevel;
            // The team field is combined with teamID by XOR rather than plain assignment.
            data.team ^= (byte)teamID;
        }
        PostProto(ProtoDef.WarningAck, data, UserID.CLIENTS_ALL);

        // Besides the client broadcast, the warning goes to the record service with game time,
        // level, team and robot id. Level 1 passes robot id 0.
        WarningNotifyRecordEvent ev = new WarningNotifyRecordEvent(0);
        ev.warningNotify = new WarningNotifyRecord();
        ev.warningNotify.gameID = (long)m_data.game_id;
        ev.warningNotify.gameTime = m_data.passTime;
        ev.warningNotify.punishType = warningLevel;
        ev.warningNotify.teamID = teamID;
        ev.warningNotify.robotID = robotid;
        SendEvent(ev);
    }

    public void SendJudgeMsg(int id, string msg)
    {
        // Two limits apply: more than 256 characters is rejected first, then more than 256 UTF-8
        // bytes. A 100-character Chinese message is about 300 bytes and is dropped. Accepted text
        // is zero-padded to 256 bytes.
        if (msg.Length > 256) return;
        JudgeMessage data = new JudgeMessage();
        byte[] message = new byte[256];
        byte[] msgArray = System.Text.Encoding.UTF8.GetBytes(msg);
        if (msgArray.Length > message.Length) return;
        Array.Copy(msgArray, 0, message, 0, msgArray.Length);
        data.message = message;

        if (id == 191)
        {
            PostProto(ProtoDef.JudgeMessage, data, UserID.PLAYER_CLIENTS_ALL);
        }
        else if (id == 192)
        {
            PostProto(ProtoDef.JudgeMessage, data, UserID.PLAYER_CLIENTS_RED_ALL);
        }
        else if (id == 193)
        {
            PostProto(ProtoDef.JudgeMessage, data, UserID.PLAYER_CLIENTS_BLUE_ALL);
        }
        else
        {
            // Other ids go to session 40 + id with no blue adjustment, unlike KickClient, which
            // maps robot 103 to session 53.
            int whiteBoardIndex = id + 40;
            PostProto(ProtoDef.JudgeMessage, data, whiteBoardIndex);
        }
    }
    /// <summary>
    /// 给某机器人的顶部添加BUFF
    /// </summary>
    /// <param name="robotId"></param>
    /// <param name="buffKey"></param>
    public void AddBuffInTop(int robotId, string buffKey)
    {
        // Id 191 covers both teams' 1–11 and 101–111, 192 red and 193 blue. A new buff object is
        // created for each robot, so robots never share one instance. Any other id goes straight
        // to that slot without a null check. The as-cast gives null when the factory returns
        // something other than a BattleRobotBuff.
        BattleRobotBuff buff = null;
        if (robotId == 191)
        {
            for (int i = 1; i < 12; i++)
            {
                if (robots[i] == null)
                    continue;
                buff = BuffFactory.CreateBuffByKey(buffKey, robots[i]) as BattleRobotBuff;
                robots[i].AddBuff(buff);
            }
            for (int i = 101; i < 112; i++)
            {
                if (robots[i] == null)
                    continue;
                buff = BuffFactory.CreateBuffByKey(buffKey, robots[i]) as BattleRobotBuff;
                robots[i].AddBuff(buff);
            }
        }
        else if (robotId == 192)
        {
            for (int i = 1; i < 12; i++)
            {
                if (robots[i] == null)
                    continue;
                buff = BuffFactory.CreateBuffByKey(buffKey, robots[i]) as BattleRobotBuff;
                robots[i].AddBuff(buff);
            }
        }
        else if (robotId == 193)
        {
            for (int i = 101; i < 112; i++)
            {
                if (robots[i] == null)
                    continue;
                buff = BuffFactory.CreateBuffByKey(buffKey, robots[i]) as BattleRobotBuff;
                robots[i].AddBuff(buff);
            }
        }
        else
        {
            buff = BuffFactory.CreateBuffByKey(buffKey, robots[robotId]) as BattleRobotBuff;
            robots[robotId].AddBuff(buff);
        }
    }
    /// <summary>
    /// 给某机器人的顶部添加BUFF
    /// </summary>
    /// <param name="robotId"></param>
    /// <param name="buffId"></param>
    public void AddBuffInTop(int robotId, int buffId)
    {
        // The numeric id is turned into its key through BuffConfig, so both overloads add the same
        // buff.
        string buffKey = BuffConfig.GetBuffItemByBuffId(buffId).buffKey;
        AddBuffInTop(robotId, buffKey);
    }
    /// <summary>
    /// 给某机器人的顶部添加BUFF
    /// </summary>
    /// <param name="robot"></param>
    /// <param name="buffKey"></param>
    public void AddBuffInRobotFactory(Robot robot,string buffKey)
    {
        // Works on a robot object directly, so it can be used before the robot is stored in the
        // robots array.
        BattleRobotBuff buff = BuffFactory.CreateBuffByKey(buffKey, robot) as BattleRobotBuff;
        robot.AddBuff(buff);
    }
    /// <summary>
    /// 给某机器人的顶部移去BUFF
    /// </summary>
    /// <param name="robotId"></param>
    /// <param name="buffKey"></param>
    public void RemoveBuffInTop(int robotId, string buffKey)
    {
        // Only 192 and 193 are handled as groups. There is no 191 branch here, so 191 is used as a
        // slot index like any single id.
        if (robotId == 192)
        {
            for (int i = 1; i < 12; i++)
            {
                if (robots[i] == null)
                    continue;
                robots[i].RemoveBuffByKey(buffKey);
            }
        }
        else if (robotId == 193)
        {
            for (int i = 101; i < 112; i++)
            {
                if (robots[i] == null)
                    continue;
                robots[i].RemoveBuffByKey(buffKey);
            }
        }
        else
        {
            robots[robotId].RemoveBuffByKey(buffKey);
        }
    }
    /// <summary>
    /// 给某机器人的顶部移去BUFF
    /// </summary>
    /// <param name="robotId"></param>
    /// <param name="buffId"></param>
    public void RemoveBuffInTop(int robotId, int buffId)
    {
        // Like the add overload, the id is turned into a key first. Every buff with that key is
        // then removed by RemoveBuffByKey.
        string buffKey = BuffConfig.GetBuffItemByBuffId(buffId).buffKey;
        RemoveBuffInTop(robotId, buffKey);
    }
    /// <summary>
    /// 给某机器人的顶部移去BUFF
    /// </summary>
    /// <param name="robotid"></param>
    /// <param name="buff"></param>
    public void RemoveBuffInTop(int robotid, BattleRobotBuff buff)
    {
        // Removes one given buff object. Since AddBuffInTop builds a separate instance for each
        // robot, the group branches only affect robots that hold this exact object.
        if (robotid == 192)
        {
            for (int i = 1; i < 12; i++)
            {
                if (robots[i] == null)
                    continue;
                robots[i].RemoveBuff(buff);
            }
        }
        else if (robotid == 193)
        {
            for (int i = 101; i < 112; i++)
            {
                if (robots[i] == null)
                    continue;
                robots[i].RemoveBuff(buff);
            }
        }
        else
        {
            robots[robotid].RemoveBuff(buff);
        }
    }
    /// <summary>
    /// 给某机器人的顶部清除BUFF
    /// </summary>
    /// <param name="robotid"></param>
    public void ClearBuffInTop(int robotid)
    {
        // Same grouping as AddBuffInTop: 191 for both teams, 192 for red, 193 for blue, and
        // otherwise one slot without a null check.
        if (robotid == 191)
        {
            for (int i = 1; i < 12; i++)
            {
                if (robots[i] == null)
                    continue;
                robots[i].RemoveAllBuff();
            }
            for (int i = 101; i < 112; i++)
            {
                if (robots[i] == null)
                    continue;
                robots[i].RemoveAllBuff();
            }
        }
        else if (robotid == 192)
        {
            for (int i = 1; i < 12; i++)
            {
                if (robots[i] == null)
                    continue;
                robots[i].RemoveAllBuff();
            }
        }
        else if (robotid == 193)
        {
            for (int i = 101; i < 112; i++)
            {
                if (robots[i] == null)
                    continue;
                robots[i].RemoveAllBuff();
            }
        }
        else
        {
            robots[robotid].RemoveAllBuff();
        }
    }
    public void OnQueryRobotInfo(int robotid)
    {
        if (robotid == 191)
        {
            // 191 is passed straight through as the target without checking any slot. Module type
            // and id 255 are used for every query.
            SendProtoEvent data = new SendProtoEvent(ProtoDef.QueryInfo, 191);
            data.proto = null;
            data.module_type = 255;
            data.module_id = 255;
            PostProto(data);
        }
        else
        {
            if (robots[robotid] == null)
                return;
            SendProtoEvent data = new SendProtoEvent(ProtoDef.QueryInfo, robotid);
            data.proto = null;
            data.module_type = 255;
            data.module_id = 255;
            PostProto(data);
        }
    }
    void VersionCompare(QueryRobotInfoResult ack,int n,int robotId,int moduleId,string moduleName)
    {
        byte[] loader_version = BitConverter.GetBytes(ack.loader_version);
        byte[] app_version = BitConverter.GetBytes(ack.app_version);

        string app = app_version[3] + "." + app_version[2] + "." + app_version[1] + "." + app_version[0];
        string loader = loader_version[3] + "." + loader_version[2] + "." + loader_version[1] + "." + loader_version[0];

        // Armor and speed-measurement modules include the module number in the warning because a
        // robot can have several; other modules omit it.
        if (app != m_list[n])
        {
            if (moduleName == "装甲")
            {
                Shell.LogWarning_Debug(LogType.Log_Other, robotId, "Robot{0} 号机器人{1}号{2}模块APP版本不是最新,当前版本号为 {3}", robotId, moduleId, moduleName, app);
            }
            else if (moduleName == "测速")
            {
                Shell.LogWarning_Debug(LogType.Log_Other, robotId, "Robot{0} 号机器人{1}号{2}模块APP版本不是最新,当前版本号为 {3}", robotId, moduleId, moduleName, app);
            }
            else
            {
                Shell.LogWarning_Debug(LogType.Log_Other, robotId, "Robot{0} 号机器人{1}模块APP版本不是最新,当前版本号为 {2}", robotId, moduleName, app);
            }
        }
        if (loader != m_list[n + 1])
        {
            if (moduleName == "装甲")
            {
                Shell.LogWarning_Debug(LogType.Log_Other, robotId, "Robot{0} 号机器人{1}号{2}模块Loader版本不是最新,当前版本号为 {3}", robotId, moduleId, moduleName, loader);
            }
            else if (moduleName == "测速")
            {
                Shell.LogWarning_Debug(LogType.Log_Other, robotId, "Robot{0} 号机器人{1}号{2}模块Loader版本不是最新,当前版本号为 {3}", robotId, moduleId, moduleName, loader);
            }
            else
            {
                Shell.LogWarning_Debug(LogType.Log_Other, robotId, "Robot{0} 号机器人{1}模块Loader版本不是最新,当前版本号为 {2}", robotId, moduleName, loader);
            }
        }
    }
    /// <summary>
    /// Formats both versions with the same byte order as VersionCompare, so the logged text matches
    /// what was compared.
    /// </summary>
    void LogRobotInfo(string str,QueryRobotInfoResult ack)
    {
        byte[] loader_version = BitConverter.GetBytes(ack.loader_version);
        byte[] app_version = BitConverter.GetBytes(ack.app_version);

        Shell.LogInfo_Game(LogType.Log_Other, 0, "Loader Version:{0} {1:D}.{2:D}.{3:D}.{4:D}", str, loader_version[3], loader_version[2], loader_version[1], loader_version[0]);
        Shell.LogInfo_Game(LogType.Log_Other, 0, "Ack App Version:{0:D}.{1:D}.{2:D}.{3:D}", app_version[3], app_version[2], app_version[1], app_version[0]);
    }
    public void OnQueryAmorLife(int robotid)
    {
        // Module type and id 255 are used, and robotid is sent as given without a slot check.
        SendProtoEvent info = new SendProtoEvent(ProtoDef.CMD_MoudleLifeReq, robotid);
        info.module_id = 255;
        info.module_type = 255;
        PostProto(info);
    }
    public void OnRestartBaseAmor(int robotid)
    {
        SendProtoEvent info = new SendProtoEvent(ProtoDef.BaseAmorRestart, robotid);
        info.module_id = 255;
        // Unlike the other queries this one sets module_type 2, with module id 255.
        info.module_type = 2;
        PostProto(info);
    }
    /// <summary>
    /// Returns 1 for 1–11, 2 for 101–111 and 0 otherwise. For example 107 gives 2, while 12 and 191
    /// give 0. Callers subtract 1 to index teamInfo, so they pass only match robot ids.
    /// </summary>
    public static int GetTeamId(int robotId)
    {
        int retId = 0;
        if (robotId >= 1 && robotId < 12)
            retId = 1;
        else if (robotId >= 101 && robotId < 112)
            retId = 2;

        return retId;
    }

    public void OnClientVersionAck(RecvProtoEvent ev)
    {
        ClientVersion info = (ClientVersion)ev.proto;
        string version = "";
        // Joins the version numbers with dots and drops the final dot, so {1,2,3} becomes "1.2.3".
        // An empty array stays "".
        for (int i = 0; i < info.version.Length; i++)
        {
            version += info.version[i] + ".";
        }
        if (version.Length > 0)
            version = version.Remove(version.Length - 1);
        // Sessions above 50 are blue client number userid − 50, and others are red number userid −
        // 40. This matches the 41–46 and 51–56 ranges KickClient removes.
        if (ev.userid > 50)
        {
            Shell.LogInfo_Game(LogType.Log_Other, 0, "蓝方{0}号客户端, 客户端版本:{1}", ev.userid - 50, version);
        }
        else
        {
            Shell.LogInfo_Game(LogType.Log_Other, 0, "红方{0}号客户端, 客户端版本:{1}", ev.userid - 40, version);
        }
    }

    public void OnRecvSyncTimeRequest(RecvProtoEvent ev)
    {
        syncTimeInfo pack;
        pack = new syncTimeInfo();

        // A tick is 100 ns, so dividing the ticks since the Unix epoch by 10000 gives
        // milliseconds. Receive and transmit times carry the same value because the reply is built
        // at once.
        long Ms = (DateTime.UtcNow.Ticks - Jan1st1970Ticks) / 10000;
        pack.recv_timestamp = (ulong)Ms;
        pack.trans_timestamp = (ulong)Ms;

        SendProtoEvent tSendProtoEvent = new SendProtoEvent(ProtoDef.CMD_SYCN_TIME_INFO, ev.userid);
        tSendProtoEvent.proto = pack;
        PostProto(tSendProtoEvent);
    }

    static long Jan1st1970Ticks = (new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).Ticks;

    void OnRobotBuffInfoReq(RecvProtoEvent ev)
    {
        Shell.LogInfo_Game(LogType.Log_Robot, ev.userid, "收到机器人{0}buff请求", ev.userid);
        RobotBuffInfoReq rec = (RobotBuffInfoReq)ev.proto;
        int robotIndex = ev.userid;
        // language 1 replies with Chinese labels, 0 with English ones, and any other value gets no
        // reply. Each kind of buff found in the eight slots is listed once, and buff_num counts
        // the distinct labels.
        if (rec.language == 1)
        {
            RobotBuffInfoAck proto;
            proto = new RobotBuffInfoAck();
            proto.buff_info = new byte[128];
            for (int i = 0; i < 128; i++)
            {
                proto.buff_info[i] = 0;
            }
            List<string> list = new List<string>();
            int slotsNum = 8;
            for (int i = 0; i < slotsNum; i++)
            {
                if (robots[robotIndex].buffSlots[i] == null)
                    continue;
                if (robots[robotIndex].buffSlots[i].buffKey.Contains("回血符"))
                {
                    if (!list.Contains("回血符"))
                    {
                        proto.buff_num++;
                        list.Add("回血符");
                    }
                }
                if (robots[robotIndex].buffSlots[i].buffKey.Contains("冷却符"))
                {
                    if (!list.Contains("冷却符"))
                    {
                        proto.buff_num++;
                        list.Add("冷却符");
                    }
                }
                if (robots[robotIndex].buffSlots[i].buffKey.Contains("防御符"))
                {
                    if (!list.Contains("防御符"))
                    {
                        proto.buff_num += 1;
                        list.Add("防御符");
                    }
                }
                if (robots[robotIndex].buffSlots[i].buffKey.Contains("防御符"))
                {
                    if (!list.Contains("防御符"))
                    {
                        proto.buff_num += 1;
                        list.Add("防御符");
                    }
                }
                // Keys containing 小能量正符 are reported under the shorter label 小能量符, and 大能量正符 under
                // 大能量符.
                if (robots[robotIndex].buffSlots[i].buffKey.Contains("小能量正符"))
                {
                    if (!list.Contains("小能量符"))
                    {
                        proto.buff_num++;
                        list.Add("小能量符");
                    }
                }
                if (robots[robotIndex].buffSlots[i].buffKey.ToString().Contains("大能量正符"))
                {
                    if (!list.Contains("大能量符"))
                    {
                        proto.buff_num++;
                        list.Add("大能量符");
                    }
                }
            }
            for (int i = 0; i < list.Count; i++)
            {
                // Label i is GB2312-encoded at byte 16 × i of the 128-byte field, so eight labels
                // fit. Each Chinese label is a few characters, far under 16 bytes.
                byte[] tempArr = System.Text.Encoding.GetEncoding("gb2312").GetBytes(list[i]);
                Array.Copy(tempArr, 0, proto.buff_info, i * 16, tempArr.Length);
            }
            SendProtoEvent sendevent = new SendProtoEvent(ProtoDef.CMD_RobotBuffInfoAck, ev.userid);
            sendevent.proto = proto;
            PostProto(sendevent);
        }
        else if (rec.language == 0)
        {
            RobotBuffInfoAck proto;
            proto = new RobotBuffInfoAck();
            proto.buff_info = new byte[128];
            List<string> list = new List<string>();
            int slotsNum = 8;
            for (int i = 0; i < slotsNum; i++)
            {
                if (robots[robotIndex].buffSlots[i] == null)
                    continue;
                if (robots[robotIndex].buffSlots[i].buffKey.Contains("回血符"))
                {
                    if (!list.Contains("RecoverBuff"))
                    {
                        proto.buff_num++;
                        list.Add("RecoverBuff");
                    }
                }
                if (robots[robotIndex].buffSlots[i].buffKey.Contains("冷却符"))
                {
                    if (!list.Contains("CoolDownBuff"))
                    {
                        proto.buff_num++;
                        list.Add("CoolDownBuff");
                    }
                }
                if (robots[robotIndex].buffSlots[i].buffKey.Contains("防御符"))
                {
                    if (!list.Contains("DefenderBuff"))
                    {
                        proto.buff_num++;
                        list.Add("DefenderBuff");
                    }
                }
                if (robots[robotIndex].buffSlots[i].buffKey.Contains("小能量正符"))
                {
                    if (!list.Contains("SmallAttackBuff"))
                    {
                        proto.buff_num++;
                        list.Add("SmallAttackBuff");
                    }
                }
                if (robots[robotIndex].buffSlots[i].buffKey.Contains("大能量正符"))
                {
                    if (!list.Contains("BigAttackBuff"))
                    {
                        proto.buff_num++;
                        list.Add("BigAttackBuff");
                    }
                }
            }
            for (int i = 0; i < list.Count; i++)
            {
                // The English labels use the same 16-byte layout. The longest, "SmallAttackBuff",
                // is 15 bytes and still fits.
                byte[] tempArr = System.Text.Encoding.GetEncoding("gb2312").GetBytes(list[i]);
                Array.Copy(tempArr, 0, proto.buff_info, i * 16, tempArr.Length);
            }
            SendProtoEvent sendevent = new SendProtoEvent(ProtoDef.CMD_RobotBuffInfoAck, ev.userid);
            sendevent.proto = proto;
            PostProto(sendevent);
        }
    }

    public void InitializeRobotLightEffect()//比赛开始时给机器人关灯
    {
        for(int i = 1;i < 12; i++)
        {
            // For every slot in both ranges the warning level and first-blood flag are cleared,
            // then FitEffectToMask is called so the lights reflect the cleared values.
            LightEffectManager.Instance.lightEffectItemArray[i].m_warning = 0;
            LightEffectManager.Instance.lightEffectItemArray[i].m_firstBlood = false;
            LightEffectManager.Instance.lightEffectItemArray[i].FitEffectToMask();
        }
        for (int i = 101; i < 112; i++)
        {
            LightEffectManager.Instance.lightEffectItemArray[i].m_warning = 0;
            LightEffectManager.Instance.lightEffectItemArray[i].m_firstBlood = false;
            LightEffectManager.Instance.lightEffectItemArray[i].FitEffectToMask();
        }
    }
    /// <summary>
    /// 总血量计算（统计当前的血量），用于广播
    /// </summary>
    /// <param name="team"></param>
    /// <returns></returns>
    public int TeamTotalCurHP(int team)
    {
        int curhp = 0;
        // Sums current HP from the DataManager records of joined robots in 1–11 or 101–111,
        // leaving out type 5. Any other team number returns 0.
        if (team == 1)
        {
            for (int i = 1; i < 12; i++)
            {
                if (m_data.robots[i].type != 5)
                {
                    if(m_data.robots[i].m_robotStateMachine.JOINSTATE)
                        curhp += m_data.robots[i].curhp;
                }
            }
        }
        else if (team == 2)
        {
            for (int i = 101; i < 112; i++)
            {
                if (m_data.robots[i].type != 5)
                {
                    if (m_data.robots[i].m_robotStateMachine.JOINSTATE)
                        curhp += m_data.robots[i].curhp;
                }
            }
        }
        return curhp;
    }
    /// <summary>
    /// 不计算基地的血量，用于判断是否飞机碾压炸穿
    /// </summary>
    /// <param name="team"></param>
    /// <returns></returns>
    public int TeamTotalCurHPWithoutBase(int team)
    {
        int curhp = 0;
        if (team == 1)
        {
            // Stops at slot 9 or 109 so slots 10, 11, 110 and 111 are left out. It uses the same
            // joined and non-type-5 filter.
            for (int i = 1; i < 10; i++)
            {
                if (m_data.robots[i].type != 5)
                {
                    if (m_data.robots[i].m_robotStateMachine.JOINSTATE)
                        curhp += m_data.robots[i].curhp;
                }
            }
        }
        else if (team == 2)
        {
            for (int i = 101; i < 110; i++)
            {
                if (m_data.robots[i].type != 5)
                {
                    if (m_data.robots[i].m_robotStateMachine.JOINSTATE)
                        curhp += m_data.robots[i].curhp;
                }
            }
        }
        return curhp;
    }
    /// <summary>
    /// 不计算基地和前哨站的血量，用于判断是否飞机碾压炸穿
    /// </summary>
    /// <param name="team"></param>
    /// <returns></returns>
    public int TeamTotalCurHPWithoutSpecialRobot(int team)
    {
        int curhp = 0;
        if (team == 1)
        {
            // The bound is inclusive, so slots 1–7 or 101–107 are summed. OnRobotMurdererNotify
            // treats a total of 0 as a wipe-out.
            for (int i = 1; i <=7; i++)
            {
                if (m_data.robots[i].type != 5)
                {
                    if (m_data.robots[i].m_robotStateMachine.JOINSTATE)
                        curhp += m_data.robots[i].curhp;
                }
            }
        }
        else if (team == 2)
        {
            for (int i = 101; i <=107; i++)
            {
                if (m_data.robots[i].type != 5)
                {
                    if (m_data.robots[i].m_robotStateMachine.JOINSTATE)
                        curhp += m_data.robots[i].curhp;
                }
            }
        }
        return curhp;
    }
    /// <summary>
    /// 满血量计算（统计满血的血量），用于广播
    /// </summary>
    /// <param name="team"></param>
    /// <returns></returns>
    public int TeamTotalFixHP(int team)
    {
        int _totalhp = 0;
        // Uses the same joined and non-type-5 filter as TeamTotalCurHP, so the two totals Update
        // stores describe the same set of robots.
        if (team == 1)
        {
            for (int i = 1; i < 12; i++)
            {
                if (m_data.robots[i].type != 5)
                {
                    if (m_data.robots[i].m_robotStateMachine.JOINSTATE)
                        _totalhp += m_data.robots[i].fixHp;
                }
            }
        }
        else if (team == 2)
        {
            for (int i = 101; i < 112; i++)
            {
                if (m_data.robots[i].type != 5)
                {
                    if (m_data.robots[i].m_robotStateMachine.JOINSTATE)
                        _totalhp += m_data.robots[i].fixHp;
                }
            }
        }
        return _totalhp;
    }

    public void ClearAllRobotPower()
    {
        // Only the power buffer is reset here. Power state changes are made separately by
        // SetPowerEnable.
        for (int i = 1; i < 12; i++)
        {
            if (robots[i] != null)
            {
                robots[i].controlModule.ClearPowerBuffer();
            }
        }
        for (int i = 101; i < 112; i++)
        {
            if (robots[i] != null)
            {
                robots[i].controlModule.ClearPowerBuffer();
            }
        }
    }

    /// <summary>
    /// Yields lazily and reads each slot when it is reached, so a rebuild during enumeration yields
    /// the new robot objects.
    /// </summary>
    public IEnumerable<Robot> GetRobotIterator()
    {
        for (int i = 1; i < 12; i++)
        {
            if (robots[i] != null)
            {
                yield return robots[i];
            }
        }
        for (int i = 101; i < 112; i++)
        {
            if (robots[i] != null)
            {
                yield return robots[i];
            }
        }
    }

    /// <summary>
    /// 比赛机器人
    /// 步兵，英雄，哨兵，飞机
    /// </summary>
    /// <returns></returns>
    public IEnumerable<int> GetRobotIDIterator()
    {
        // Yields all 22 ids even when a slot is empty, so callers must check the slot themselves.
        for (int i = 1; i < 12; i++)
        {
            yield return i;
        }
        for (int i = 101; i < 112; i++)
        {
            yield return i;
        }
    }

    public void UpPerformance(int robotid,int type)
    {
        if (robotid < 0 || robotid > robots.Length)
            return;
        // Only a zero point balance is refused. The cost is taken later inside the level methods,
        // without comparing it to the balance.
        if (robots[robotid].m_rdata.current_performance_point == 0)
        {
            Shell.LogWarning_Game(LogType.Log_Robot, robotid, "该机器人性能点为0，无法升级性能");
            return;
        }
        string logstr = string.Empty;
        // Each of the three kinds stops at level 3. An upgrade raises the level first and then
        // applies the table entry for the new level. Unknown types do nothing.
        switch (type)
        {
            case PerformanceConfig.UP_TYPE_HP:
                if (robots[robotid].m_rdata.hpLevel == 3)
                {
                    Shell.LogError_Game(LogType.Log_Robot, robotid, "该机器人血量等级已满级，无法进行升级");
                    break;
                }
                logstr = "血量";
                robots[robotid].m_rdata.hpLevel++;
                AddFixedHPByPerformanceLevel(robotid);
                Shell.LogSuc_Game(LogType.Log_Robot, robotid, "性能提升 robotid:{0} type:{1} level:{2}",robotid,logstr,robots[robotid].m_rdata.hpLevel);
                break;
            case PerformanceConfig.UP_TYPE_POWER:
                if (robots[robotid].m_rdata.chassisPowerLevel == 3)
                {
                    Shell.LogError_Game(LogType.Log_Robot, robotid, "该机器人功率等级已满级，无法进行升级");
                    break;
                }
                logstr = "底盘";
                robots[robotid].m_rdata.chassisPowerLevel++;
                ChangeFixedByPerformanceLevel(robotid, type);
                Shell.LogSuc_Game(LogType.Log_Robot, robotid, "性能提升 robotid:{0} type:{1} level:{2}", robotid, logstr, robots[robotid].m_rdata.chassisPowerLevel);
                break;
            case PerformanceConfig.UP_TYPE_SHOOTSPEED:
                if (robots[robotid].m_rdata.shootSpeedLevel == 3)
                {
                    Shell.LogError_Game(LogType.Log_Robot, robotid, "该机器人射速等级已满级，无法进行升级");
                    break;
                }
                logstr = "射速";
                robots[robotid].m_rdata.shootSpeedLevel++;
                ChangeFixedByPerformanceLevel(robotid, type);
                Shell.LogSuc_Game(LogType.Log_Robot, robotid, "性能提升 robotid:{0} type:{1} level:{2}", robotid, logstr, robots[robotid].m_rdata.shootSpeedLevel);
                break;
        }
    }
    public void AddFixedHPByPerformanceLevel(int robotid)
    {
        if (robots[robotid].m_rdata.type == RobotDef.ROBOT_TYPE_INFANTRY)
        {
            // The HP already lost is kept the same across the upgrade: fixHp 200 with curhp 150
            // means 50 lost, so a new fixHp of 250 gives curhp 200. A robot not alive stays at 0.
            int addedlost= robots[robotid].m_rdata.fixHp - robots[robotid].m_rdata.curhp;
            robots[robotid].m_rdata.fixHp = PerformanceConfig.Infantry[robots[robotid].m_rdata.hpLevel].hp;
            if (robots[robotid].m_rdata.m_robotStateMachine.SURVIVALSTATE)
            {
                robots[robotid].m_rdata.curhp = robots[robotid].m_rdata.fixHp - addedlost;
            }
            else
            {
                robots[robotid].m_rdata.curhp = 0;
            }
            // The cost is read from the new level's entry. Types other than infantry and hero
            // change nothing but still trigger the sync.
            robots[robotid].m_rdata.current_performance_point -= PerformanceConfig.Infantry[robots[robotid].m_rdata.hpLevel].subPoint;

        }
        else if (robots[robotid].m_rdata.type == RobotDef.ROBOT_TYPE_HERO)
        {
            int addedlost = robots[robotid].m_rdata.fixHp - robots[robotid].m_rdata.curhp;
            robots[robotid].m_rdata.fixHp = PerformanceConfig.Hero[robots[robotid].m_rdata.hpLevel].hp;
            if (robots[robotid].m_rdata.m_robotStateMachine.SURVIVALSTATE)
            {
                robots[robotid].m_rdata.curhp = robots[robotid].m_rdata.fixHp - addedlost;
            }
            else
            {
                robots[robotid].m_rdata.curhp = 0;
            }
            robots[robotid].m_rdata.current_performance_point -= PerformanceConfig.Hero[robots[robotid].m_rdata.hpLevel].subPoint;

        }
        ServerClientManager.Instance.SendServerBaseSyncData(195);
    }
    public void ChangeFixedByPerformanceLevel(int robotid,int type)
    {
        if(robots[robotid].m_rdata.type==RobotDef.ROBOT_TYPE_HERO)
        {
            if (type == PerformanceConfig.UP_TYPE_POWER)
            {
                robots[robotid].m_rdata.fixPower = PerformanceConfig.Hero[robots[robotid].m_rdata.chassisPowerLevel].fixPower;

                robots[robotid].m_rdata.current_performance_point -= PerformanceConfig.Hero[robots[robotid].m_rdata.chassisPowerLevel].subPoint;
            }
            if (type == PerformanceConfig.UP_TYPE_SHOOTSPEED)
            {
                // A hero's shoot-speed upgrade sets both speeds: big speed from the Hero table and
                // small speed from the Infantry table at the same level. The cost comes from the
                // Hero table.
                robots[robotid].m_rdata.fixBigSpeed = PerformanceConfig.Hero[robots[robotid].m_rdata.shootSpeedLevel].shootSpeed;
                robots[robotid].m_rdata.fixSmallSpeed = PerformanceConfig.Infantry[robots[robotid].m_rdata.shootSpeedLevel].shootSpeed;
                robots[robotid].m_rdata.current_performance_point -= PerformanceConfig.Hero[robots[robotid].m_rdata.shootSpeedLevel].subPoint;
            }
        }
        else
        {
            if (type == PerformanceConfig.UP_TYPE_POWER)
            {
                // Every non-hero type, not only infantry, reads the Infantry table here.
                robots[robotid].m_rdata.fixPower = PerformanceConfig.Infantry[robots[robotid].m_rdata.chassisPowerLevel].fixPower;
                robots[robotid].m_rdata.current_performance_point -= PerformanceConfig.Infantry[robots[robotid].m_rdata.chassisPowerLevel].subPoint;
            }
            if (type == PerformanceConfig.UP_TYPE_SHOOTSPEED)
            {
                robots[robotid].m_rdata.fixSmallSpeed = PerformanceConfig.Infantry[robots[robotid].m_rdata.shootSpeedLevel].shootSpeed;
                robots[robotid].m_rdata.current_performance_point -= PerformanceConfig.Infantry[robots[robotid].m_rdata.shootSpeedLevel].subPoint;
            }
        }
        ServerClientManager.Instance.SendServerBaseSyncData(195);
    }

    public float CheckFloatRange(float input)
    {
        // Values beyond ±100000 become 0, so 150000 is stored as 0. NaN fails both comparisons and
        // is returned unchanged.
        if (input > 100000 || input < -100000)
        {
            return 0;
        }
        else
        {
            return input;
        }
    }
    /// <summary>
    /// 机器人电容状态包，向网页端
    /// </summary>
    public void SyncRobotCapStatus()
    {
        ExceptionCapData data=new ExceptionCapData();
        // The 22-byte table is indexed by UserIDConvertor.GetRobotIndexByID. A byte of 0 means the
        // capacitor is fine and 1 means it is not, and the table is sent to target 60.
        data.robotcapex=new byte[22];
        foreach (var itor in DataManager.Instance.GetRobotDataIterator())
        {
            int id = UserIDConvertor.GetRobotIndexByID(itor.id);
            data.robotcapex[id] = (byte)(itor.iscapok ? 0 : 1);
        }
        var proto = new SendProtoEvent(ProtoDef.CapException, 60);
        proto.proto = data;
        PostProto(proto);
    }


}
