/*
 * Tracks the arena's field devices (two energy runes, two base armor devices, silos, motor doors,
 * airports, magazines, supply and safety units) through a lazily created singleton. Start
 * registers the network and game-progress handlers and creates every device object, so it must run
 * before Update or any handler. Handlers copy incoming reports into those objects, and login and
 * heartbeat events feed two shared per-user-ID tables: env_session_time (time since the last
 * heartbeat) and EnvStatusData (1 online, 0 offline). Each Update marks devices offline after a
 * heartbeat timeout, then posts status snapshots to the server UI, each on its own timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

//场地设备管理
public class EnvManager : GameServiceObject
{
    /// <summary>
    /// Backing field for Instance; the first read of Instance creates it, and every later read
    /// returns that same object.
    /// </summary>
    static EnvManager m_instance;
    public static EnvManager Instance
    {
        get
        {
            if(m_instance == null)
            {
                m_instance = new EnvManager();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// The handlers and Update use the device fields assigned below, so they depend on Start having
    /// run first.
    /// </summary>
    public override void Start()
    {
        // Kept so SyncBaseRobotDevStatus can read the connection state of robots 10 and 110.
        m_data = DataManager.Instance;

        //初始化事件
        AddEvent(ProtoDef.BaseRobotDevReq, OnBaseRobotDevReq);
        AddEvent(ProtoDef.Energy2019StateReport, OnEnergyStateReport);
        AddEvent(ProtoDef.RuneControl, OnRuneGMCtrl);
        AddEvent(EventDef.NotifyGameProgress, OnNotifyGameProgress);
        AddEvent(ProtoDef.Energy2019ArmorHitUpload, OnEnergyArmorHitUpload);
        AddEvent(ProtoDef.Energy2020SetArmRotateAck, OnEnergy2020SetArmRotateAck);
        AddEvent(ProtoDef.BaseRobotDevCtlCmdAck, OnBaseRobotDevCtlCmdAck);
        AddEvent(ProtoDef.BaseLightEffectAck, OnBaseLightEffectAck);
        AddEvent(ProtoDef.SiloDoorCtelCMDACK, OnSiloDoorCtelCMDACK);
        AddEvent(ProtoDef.FaShaJiaStatusAck, OnFaShaJiaStatusAck);

        // Heartbeats and login events drive env_session_time and EnvStatusData, which Update uses
        // to detect devices that go offline.
        AddEvent(ProtoDef.EnvHeartBeatReq, OnEnvHeartBeatReq);
        AddEvent(EventDef.EnvLoginInit, OnEnvLoginInit);

        // Creates the runes with user IDs 22 and 23, the same IDs that the hit and state-report
        // handlers dispatch on.
        InitAttackRune();

        //增加补给区对象
        supplyMgr = SupplyManager.Instance;
        
        //增加安全对象
        safetyMgr = SafetyManager.Instance;
       
        //资源岛升降机
        elevatorEnv = new ElevatorEnv(0, (int)Env_Dev_Type_Code.Env_code_resource_elevator, "资源岛升降机");

        //停机坪
        airPort1 = new AirPortEnv(1, (int)Env_Dev_Type_Code.Env_code_redairport, "红方停机坪");
        airPort2 = new AirPortEnv(2, (int)Env_Dev_Type_Code.Env_code_blueairport, "蓝方停机坪");

        // IDs 10 and 110 match the user IDs checked in OnBaseRobotDevReq and the robots indexed in
        // SyncBaseRobotDevStatus.
        baseRoboDev1 = new BaseRobotDevice(10);//基地装甲设备
        baseRoboDev2 = new BaseRobotDevice(110);//基地装甲设备

        //发射井
        silo1 = new SiloEnv(1, (int)Env_Dev_Type_Code.Env_code_redsilo, "红方发射井");
        silo2 = new SiloEnv(2, (int)Env_Dev_Type_Code.Env_code_bluesilo, "蓝方发射井");

        //弹仓, 用户ID 26、27
        magazine1 = new MagazineEnv(26);
        // Each MagazineEnv subscribes to game-progress events in its own constructor.
        magazine2 = new MagazineEnv(27);

        //电动门
        motodoor1 = new MotoDoorEnv(1, (int)Env_Dev_Type_Code.Env_code_redMotodoor, "红方电动门");
        motodoor2 = new MotoDoorEnv(2, (int)Env_Dev_Type_Code.Env_code_blueMotodoor, "蓝方电动门");
        //初始化屏录制
        recorder = new ScreenRecorder();
       
        // One retransmission queue per rune: index 0 for rune 22 and index 1 for rune 23, matching
        // userid - 22 in OnEnergyArmorHitUpload.
        for (int i = 0; i < 2; i++)
        {
            rune_sq_list[i] = new Queue<int>();
        }
        //
        //初始化场地设备状态为离线
        //
        for (int i = 18; i < 39; i++)
        {
            // The Sync methods read EnvStatusData with the indexer, which throws on a missing key,
            // so IDs 18 to 38 start as offline entries until their devices log in.
            EnvStatusData[i] = 0;
        }

    }

    /// <summary>
    /// Maps each device type code to the BaseEnv that SetEnvStatus updates. It is built on first
    /// use, after Start has created the supply and safety managers and the local devices.
    /// Dictionary.Add throws on a repeated key, so every code must be distinct. Only supplyArr
    /// slots 1 to 4 are registered.
    /// </summary>
    void InitEnvDic()
    {
        envDic = new Dictionary<int, BaseEnv>();
        envDic.Add((int)Env_Dev_Type_Code.Env_code_supply1, supplyMgr.supplyArr[1]);
        envDic.Add((int)Env_Dev_Type_Code.Env_code_supply2, supplyMgr.supplyArr[2]);
        envDic.Add((int)Env_Dev_Type_Code.Env_code_supply3, supplyMgr.supplyArr[3]);
        envDic.Add((int)Env_Dev_Type_Code.Env_code_supply4, supplyMgr.supplyArr[4]);
        envDic.Add((int)Env_Dev_Type_Code.Env_code_redSafetyCat, safetyMgr.redcat);
        envDic.Add((int)Env_Dev_Type_Code.Env_code_blueSafetyCat, safetyMgr.bluecat);
        envDic.Add((int)Env_Dev_Type_Code.Env_code_redSafetyLift1, safetyMgr.redlift1);
        envDic.Add((int)Env_Dev_Type_Code.Env_code_redSafetyLift2, safetyMgr.redlift2);
        envDic.Add((int)Env_Dev_Type_Code.Env_code_blueSafetyLift1, safetyMgr.bluelift1);
        envDic.Add((int)Env_Dev_Type_Code.Env_code_blueSafetyLift2, safetyMgr.bluelift2);
        envDic.Add((int)Env_Dev_Type_Code.Env_code_redairport, airPort1);
        envDic.Add((int)Env_Dev_Type_Code.Env_code_blueairport, airPort2);
        envDic.Add((int)Env_Dev_Type_Code.Env_code_redsilo, silo1);
        envDic.Add((int)Env_Dev_Type_Code.Env_code_bluesilo, silo2);
        envDic.Add((int)Env_Dev_Type_Code.Env_code_redMotodoor, motodoor1);
        envDic.Add((int)Env_Dev_Type_Code.Env_code_blueMotodoor, motodoor2);
        envDic.Add((int)Env_Dev_Type_Code.Env_code_resource_elevator, elevatorEnv);
    }
    /// <summary>
    /// The gate posts EnvLoginInit after a device logs in; the handler only logs it and then runs
    /// the shared login steps.
    /// </summary>
    private void OnEnvLoginInit(EnvLoginInitEvent ev)
    {
        OnLoginSuccess(ev);
    }
    private void OnLoginSuccess(EnvLoginInitEvent ev)
    {

        byte temTeamid = 0;
        byte temrobotid = 0;
        // Splits the user ID into team and robot parts; the log line uses the device name from
        // ev.type and the robot part.
        UserIDConvertor.GetRobotTypeAndID(ev.userid, ref temTeamid, ref temrobotid);
        Shell.LogSuc_Game(LogType.Log_Robot, ev.userid, "场地设备 {0}{1} 登录成功", Utility.GetEnvNameByType(ev.type), temrobotid);
        ProcLoginSucess(ev.userid);
    }
    /// <summary>
    /// Sets the session timer to 0. This also inserts the key, which is what makes Update start
    /// checking this ID. It then marks the device online in both EnvStatusData and its BaseEnv, and
    /// tells the gate that login is complete.
    /// </summary>
    void ProcLoginSucess(int userid)
    {
        env_session_time[userid] = 0;
        EnvStatusData[userid] = 1;
        SetEnvStatus(userid, 1);
        EnvLoginCompleteEvent sendev = new EnvLoginCompleteEvent(userid);
        PostEvent(ServiceID.Gate, sendev);
        
    }
    /// <summary>
    /// An ID missing from envDic is logged and skipped rather than thrown, so an unregistered
    /// device still counts as online or offline in EnvStatusData.
    /// </summary>
    void SetEnvStatus(int userid, int isonline)
    {
        if (envDic == null) InitEnvDic();
        if (envDic.ContainsKey(userid))
        {
            envDic[userid].SetEnvConnection(isonline);
        }
        else
        {
            Shell.LogError_Debug(LogType.Log_Env, userid, "设置场地设备登录状态失败，请先注册该场地设备");
        }
    }
    /// <summary>
    /// 处理比赛进度改变通知
    /// </summary>
    /// <param name="ev"></param>
    private void OnNotifyGameProgress(NotifyGameProgressEvent ev)
    {
        // BattleStart picks the rune rotation direction for the match. Waiting passes 0 to both
        // motor doors, and Ready or LockReady passes 1.
        if (ev.progress == (int)BattleProgress.BattleStart)//战斗开始，能量机关轮询
        {
            Round();
        }
        else if (ev.progress == (int)BattleProgress.BattleWaitting)//战斗准备
        {
            motodoor1.OpenMotoDoor(0);
            motodoor2.OpenMotoDoor(0);
        }
        else if (ev.progress == (int)BattleProgress.BattleReady || ev.progress == (int)BattleProgress.BattleLockReady)//战斗就绪
        {
            motodoor1.OpenMotoDoor(1);
            motodoor2.OpenMotoDoor(1);
        }
    }
    /// <summary>
    /// 激活打击小符实例
    /// </summary>
    private void InitAttackRune()
    {

        // Rounds start at 0 and are reported as bytes in SyncRuneStatus.
        AttackEnergyRune1 = new EnergyRune(22);
        AttackEnergyRune2 = new EnergyRune(23);
        AttackEnergyRune1.round = 0;
        AttackEnergyRune2.round = 0;
    }
    /// <summary>
    /// 环境设备离线判断，并发送事件到服务器线程
    /// 同步能量机关状态信息到UI
    /// 时间驱动
    /// </summary>
    public override void Update()
    {
        //登录场地设备
        List<int> IDList = new List<int>(env_session_time.Keys);
        // Walks a copy of the keys so the loop can write timer values while iterating.
        for (int i = 0; i < env_session_time.Count; i++)
        {
            // Only online devices age. Once a device times out, its timer stays at 0 until a new
            // login sets its status back to 1.
            if (EnvStatusData.ContainsKey(IDList[i]) && EnvStatusData[IDList[i]] == 1)
            {
                env_session_time[IDList[i]] += GameService.deltaTime;
            }

            // When the accumulated deltaTime since the last heartbeat passes 4, the device is
            // dropped. OnEnvHeartBeatReq resets the timer to 0 on every heartbeat.
            if (env_session_time[IDList[i]] > 4)
            {
                // Resetting the timer, together with the status change below, makes the timeout
                // fire once per disconnect.
                env_session_time[IDList[i]] = 0;
                RemoveSessionEvent revent = new RemoveSessionEvent(IDList[i]);
                PostEvent(ServiceID.Gate, revent);


                // Offline order: the gate drops the session, the status table and the BaseEnv are
                // set to 0, and then an EnvOfflineEvent goes through SendEvent instead of being
                // posted to the gate.
                EnvStatusData[IDList[i]] = 0;
                SetEnvStatus(IDList[i], 0);
                //增加场地设备离线事件
                EnvOfflineEvent ev = new EnvOfflineEvent(IDList[i]);
                SendEvent(ev);
                byte temTeamid = 0;
                byte temrobotid = 0;
                UserIDConvertor.GetRobotTypeAndID(IDList[i], ref temTeamid, ref temrobotid);
                // The offline log names the device by the team part of the ID, while the login log
                // uses ev.type.
                Shell.LogSuc_Game(LogType.Log_Env, revent.userid, "场地设备 {0}{1} 离线", Utility.GetEnvNameByType(temTeamid), temrobotid);
            }
        }


        // Each sync keeps its own timer: runes every 0.1, supply screens every 0.5, and base
        // devices, silos and doors every 1 deltaTime unit.
        SyncRuneStatus();

        SyncBaseRobotDevStatus();

        SyncSupplyScreen();

        SyncDataToServerUI();

        //同步门禁状态
        SyncMotoDoorToServerUI();
    }
    /// <summary>
    /// 能量机轮询
    /// </summary>
    private void Round()
    {
        // Next(1, 3) returns 1 or 2, so each direction has even odds. LogicArmDirect is the
        // inverse of the bRound choice when RuneDirection > 0. For example, with RuneDirection 1 a
        // roll of 1 gives bRound true and LogicArmDirect 0, and a roll of 2 gives false and 1. A
        // RuneDirection of 0 or less flips both mappings.
        Random rd = new Random(DateTime.Now.GetHashCode());
        if (rd.Next(1, 3) == 1)
        {
            bRound = true;
            LogicArmDirect = (byte)(AttackRuneConfig.RuneDirection > 0 ? 0 : 1);
            Shell.LogError_Debug(LogType.Log_Env, 0, "能量机关正转");
        }
        else
        {
            bRound = false;
            LogicArmDirect = (byte)(AttackRuneConfig.RuneDirection > 0 ? 1 : 0);
            Shell.LogError_Debug(LogType.Log_Env, 0, "能量机关反转");
        }


    }
    public void SyncRuneStatus()
    {
        // Subtracting 0.1 instead of zeroing keeps the leftover time. For example, a timer at 0.09
        // plus a delta of 0.03 reaches 0.12, so a packet is sent and the timer keeps 0.02. At most
        // one packet goes out per frame.
        runeTimer += GameService.deltaTime;
        if (runeTimer > 0.1f)
        {
            runeTimer -= 0.1f;
            //同步能量机关状态到UI
            AttackRuneStatusSyncData runestatus = new AttackRuneStatusSyncData();
            runestatus.attackRuneStatus = new AttackRuneStatus[2];
            runestatus.attackRuneStatus[0] = new AttackRuneStatus();
            runestatus.attackRuneStatus[0].status = AttackEnergyRune1.curState.logicState;
            // The indexer needs the rune's key to exist, either filled in by Start or added at
            // login.
            runestatus.attackRuneStatus[0].online = (byte)(EnvStatusData[(int)Env_Dev_Type_Code.Env_code_RuneID_One]);
            runestatus.attackRuneStatus[0].teamid = (byte)AttackEnergyRune1.belongToTeamID;
            runestatus.attackRuneStatus[0].round = (byte)AttackEnergyRune1.round;
            // Index 0 reads the red auras and index 1 the blue ones. The int result is narrowed to
            // ushort.
            runestatus.attackRuneStatus[0].remainTime = (ushort)GetRuneRemindTime(0);

            runestatus.attackRuneStatus[1] = new AttackRuneStatus();
            runestatus.attackRuneStatus[1].status = AttackEnergyRune2.curState.logicState;
            runestatus.attackRuneStatus[1].online = (byte)(EnvStatusData[(int)Env_Dev_Type_Code.Env_code_RuneID_Two]);
            runestatus.attackRuneStatus[1].teamid = (byte)AttackEnergyRune2.belongToTeamID;
            runestatus.attackRuneStatus[1].round = (byte)AttackEnergyRune2.round;
            runestatus.attackRuneStatus[1].remainTime = (ushort)GetRuneRemindTime(1);

            // Entry 0 is rune 22 and entry 1 is rune 23, sent as one message to the server.
            PostProto(ProtoDef.RuneSyncAck, runestatus, RobotIDDefine.server);
        }

    }
   
    

    /// <summary>
    /// Despite the general name, this sends only the two silo snapshots, red in entry 0 and blue in
    /// entry 1, once per accumulated unit of deltaTime.
    /// </summary>
    private void SyncDataToServerUI()
    {
        syncSiloTimer += GameService.deltaTime;
        if (syncSiloTimer > 1)
        {
            syncSiloTimer -= 1;
            //同步发射井状态到UI
            SiloDevStatusSyncData silostatus = new SiloDevStatusSyncData();
            silostatus.silotDevStatus = new SiloDevStatus[2];
            silostatus.silotDevStatus[0] = new SiloDevStatus();
            silostatus.silotDevStatus[0].online = (byte)(EnvStatusData[(int)Env_Dev_Type_Code.Env_code_redsilo]);
            silostatus.silotDevStatus[0].door_status = silo1.m_silo_status.door_status;
            silostatus.silotDevStatus[0].floor_status = silo1.m_silo_status.floor_status;
            silostatus.silotDevStatus[0].speed = silo1.m_mislle_data.speed;
            silostatus.silotDevStatus[0].angle = silo1.m_mislle_data.angle;
            silostatus.silotDevStatus[0].countdown_time = silo1.countdown_time;
            silostatus.silotDevStatus[0].shoot_check_countdown_time = silo1.shoot_check_countdown_time;
            silostatus.silotDevStatus[0].opened_time_count = silo1.opened_time_count;
            silostatus.silotDevStatus[0].is_detection_windows = silo1.is_detection_windows;
            silostatus.silotDevStatus[0].missileCount = silo1.mislleCount;
            silostatus.silotDevStatus[0].is_can_open = silo1.is_can_open;
            silostatus.silotDevStatus[0].silo_cooldown = silo1.active_countdown_time;
            silostatus.silotDevStatus[0].silo_error_code = silo1.m_silo_status.errorcode;
            // The byte cast keeps only the low 8 bits of the hit count.
            silostatus.silotDevStatus[0].missile_hit_count = (byte)(silo1.mislleHittingCount);


            silostatus.silotDevStatus[1] = new SiloDevStatus();
            silostatus.silotDevStatus[1].online = (byte)(EnvStatusData[(int)Env_Dev_Type_Code.Env_code_bluesilo]);
            silostatus.silotDevStatus[1].door_status = silo2.m_silo_status.door_status;
            silostatus.silotDevStatus[1].floor_status = silo2.m_silo_status.floor_status;
            silostatus.silotDevStatus[1].speed = silo2.m_mislle_data.speed;
            silostatus.silotDevStatus[1].angle = silo2.m_mislle_data.angle;
            silostatus.silotDevStatus[1].countdown_time = silo2.countdown_time;
            silostatus.silotDevStatus[1].shoot_check_countdown_time = silo2.shoot_check_countdown_time;
            silostatus.silotDevStatus[1].opened_time_count = silo2.opened_time_count;
            silostatus.silotDevStatus[1].is_detection_windows = silo2.is_detection_windows;
            silostatus.silotDevStatus[1].missileCount = silo2.mislleCount;
            silostatus.silotDevStatus[1].is_can_open = silo2.is_can_open;
            silostatus.silotDevStatus[1].silo_cooldown = silo2.active_countdown_time;
            silostatus.silotDevStatus[1].silo_error_code = silo2.m_silo_status.errorcode;
            silostatus.silotDevStatus[1].missile_hit_count = (byte)(silo2.mislleHittingCount);


            PostProto(ProtoDef.SiloSyncAck, silostatus, RobotIDDefine.server);
        }
       }

    /// <summary>
    /// Sends the red and blue motor door states (online, open, auto, error) to the server each time
    /// the door timer passes 1.
    /// </summary>
    private void SyncMotoDoorToServerUI()
    {
        syncDoorTimer += GameService.deltaTime;
        if (syncDoorTimer > 1)
        {
            syncDoorTimer -= 1;
            //同步电动门状态到UI
            MotoDoorDevStatusSyncData silostatus = new MotoDoorDevStatusSyncData();
            silostatus.silotDevStatus = new MotoDoorStatus[2];
            silostatus.silotDevStatus[0] = new MotoDoorStatus();
            silostatus.silotDevStatus[0].online = (byte)(EnvStatusData[(int)Env_Dev_Type_Code.Env_code_redMotodoor]);
            silostatus.silotDevStatus[0].door_is_open = motodoor1.door_is_open;
            silostatus.silotDevStatus[0].door_is_auto = motodoor1.door_is_auto;
            silostatus.silotDevStatus[0].error = motodoor1.error;

            silostatus.silotDevStatus[1] = new MotoDoorStatus();
            silostatus.silotDevStatus[1].online = (byte)(EnvStatusData[(int)Env_Dev_Type_Code.Env_code_blueMotodoor]);
            silostatus.silotDevStatus[1].door_is_open = motodoor2.door_is_open;
            silostatus.silotDevStatus[1].door_is_auto = motodoor2.door_is_auto;
            silostatus.silotDevStatus[1].error = motodoor2.error;
            PostProto(ProtoDef.MotoDoorSyncAck, silostatus, RobotIDDefine.server);
        }
    }

    /// <summary>
    /// Unlike the other snapshots, the online flag here comes from the robots' connection state in
    /// DataManager, not from EnvStatusData. robots must contain keys 10 and 110.
    /// </summary>
    void SyncBaseRobotDevStatus()
    {
        baseRobotDevTimer += GameService.deltaTime;
        if (baseRobotDevTimer > 1)
        {
            baseRobotDevTimer -= 1;
            BaseRobotDevStatusSyncData syncData = new BaseRobotDevStatusSyncData();
            syncData.baseRobotDevStatus = new BaseRobotDevStatus[2];
            syncData.baseRobotDevStatus[0] = new BaseRobotDevStatus();
            syncData.baseRobotDevStatus[0].status = baseRoboDev1.baseRobotUpStatus;
            syncData.baseRobotDevStatus[0].online = m_data.robots[10].m_robotStateMachine.CONNCETSTATE ? (byte)1 : (byte)0;
            syncData.baseRobotDevStatus[0].base_moto_one_status = baseRoboDev1.base_moto_one_status;
            syncData.baseRobotDevStatus[0].base_moto_one_block_status = baseRoboDev1.base_moto_one_block_status;
            syncData.baseRobotDevStatus[0].base_moto_one_online_status = baseRoboDev1.base_moto_one_online_status;
            syncData.baseRobotDevStatus[0].base_moto_two_status = baseRoboDev1.base_moto_two_status;
            syncData.baseRobotDevStatus[0].base_moto_two_block_status = baseRoboDev1.base_moto_two_block_status;
            syncData.baseRobotDevStatus[0].base_moto_two_online_status = baseRoboDev1.base_moto_two_online_status;
            syncData.baseRobotDevStatus[0].base_moto_three_status = baseRoboDev1.base_moto_three_status;
            syncData.baseRobotDevStatus[0].base_moto_three_block_status = baseRoboDev1.base_moto_three_block_status;
            syncData.baseRobotDevStatus[0].base_moto_three_online_status = baseRoboDev1.base_moto_three_online_status;

            syncData.baseRobotDevStatus[1] = new BaseRobotDevStatus();
            syncData.baseRobotDevStatus[1].status = baseRoboDev2.baseRobotUpStatus;
            syncData.baseRobotDevStatus[1].online = m_data.robots[110].m_robotStateMachine.CONNCETSTATE ? (byte)1 : (byte)0;
            syncData.baseRobotDevStatus[1].base_moto_one_status = baseRoboDev2.base_moto_one_status;
            syncData.baseRobotDevStatus[1].base_moto_one_block_status = baseRoboDev2.base_moto_one_block_status;
            syncData.baseRobotDevStatus[1].base_moto_one_online_status = baseRoboDev2.base_moto_one_online_status;
            syncData.baseRobotDevStatus[1].base_moto_two_status = baseRoboDev2.base_moto_two_status;
            syncData.baseRobotDevStatus[1].base_moto_two_block_status = baseRoboDev2.base_moto_two_block_status;
            syncData.baseRobotDevStatus[1].base_moto_two_online_status = baseRoboDev2.base_moto_two_online_status;
            syncData.baseRobotDevStatus[1].base_moto_three_status = baseRoboDev2.base_moto_three_status;
            syncData.baseRobotDevStatus[1].base_moto_three_block_status = baseRoboDev2.base_moto_three_block_status;
            syncData.baseRobotDevStatus[1].base_moto_three_online_status = baseRoboDev2.base_moto_three_online_status;

            PostProto(ProtoDef.BaseRobotDevSyncAck, syncData, RobotIDDefine.server);
        }
    }

    /// <summary>
    /// The leftover time carries over, as in SyncRuneStatus, to keep an average of two screen
    /// updates per unit of deltaTime.
    /// </summary>
    private void SyncSupplyScreen()
    {
        supplyScreenTimer += GameService.deltaTime;
        if (supplyScreenTimer > 0.5)//屏幕更新频率为500ms / 次
        {
            supplyScreenTimer -= 0.5f;
            SendSupplydataToSupplyScreen();
        }
    }

    /// <summary>
    /// Also public, so a caller can push an update outside the 0.5 cycle. The same red and blue
    /// remaining-bullet counts go to both supply screens.
    /// </summary>
    public void SendSupplydataToSupplyScreen()
    {
        SupplyBulletData data = new SupplyBulletData();
        data.red_bullet = (uint)Instance.supplyMgr.redLeftBullets;
        data.blue_bullet = (uint)Instance.supplyMgr.blueLeftBullets;
        PostProto(ProtoDef.SupplyBulletDataSync, data, RobotIDDefine.supply1);
        PostProto(ProtoDef.SupplyBulletDataSync, data, RobotIDDefine.supply2);
    }

    /// <summary>
    /// Turns the primary and secondary loader status codes into a single "primary / secondary"
    /// text. A code outside the known cases is printed as its raw value.
    /// </summary>
    string GetMagazineLog(tMagazineUpStatus proto, RecvProtoEvent ev)
    {
        string log1 = "";
        switch (proto.priManazineStatus)
        {
            case (int)MagazineStatus.magz_code_normal: log1 = string.Format("主加弹机构[{0}]正常", ev.userid); break;
            case (int)MagazineStatus.mag_code_no_prj: log1 = string.Format("主加弹机构[{0}]空", ev.userid); break;
            case (int)MagazineStatus.mag_code_motor_stall: log1 = string.Format("主加弹机构[{0}]电机堵转", ev.userid); break;
            case (int)MagazineStatus.mag_code_motor_error: log1 = string.Format("主加弹机构[{0}]电机ERROR", ev.userid); break;
            case (int)MagazineStatus.mag_code_rate_stall: log1 = string.Format("主加弹机构[{0}]测速堵塞", ev.userid); break;
            case (int)MagazineStatus.mag_code_rate_error: log1 = string.Format("主加弹机构[{0}]测速ERROR", ev.userid); break;
            default: log1 = string.Format("主加弹机构[{0}]其它Error：{1}", ev.userid, proto.priManazineStatus); break;
        }
        string log2 = "";
        switch (proto.subManazineStatus)
        {
            case (int)MagazineStatus.magz_code_normal: log2 = string.Format("副加弹机构[{0}]正常", ev.userid); break;
            case (int)MagazineStatus.mag_code_no_prj: log2 = string.Format("副加弹机构[{0}]空", ev.userid); break;
            case (int)MagazineStatus.mag_code_motor_stall: log2 = string.Format("副加弹机构[{0}]电机堵转", ev.userid); break;
            case (int)MagazineStatus.mag_code_motor_error: log2 = string.Format("副加弹机构[{0}]电机ERROR", ev.userid); break;
            case (int)MagazineStatus.mag_code_rate_stall: log2 = string.Format("副加弹机构[{0}]测速堵塞", ev.userid); break;
            case (int)MagazineStatus.mag_code_rate_error: log2 = string.Format("副加弹机构[{0}]测速ERROR", ev.userid); break;
            default: log2 = string.Format("副加弹机构[{0}]其它Error：{1}", ev.userid, proto.subManazineStatus); break;
        }

        return log1 + " / " +log2;
    }

    /// <summary>
    /// 能量机关打击上报
    /// </summary>
    /// <param name="ev"></param>
    public void OnEnergyArmorHitUpload(RecvProtoEvent ev)
    {
        // Maps user ID 22 to queue 0 and 23 to queue 1. Any other ID falls outside the two-element
        // rune_sq_list.
        ProtoV1Header protoheader = ev.header as ProtoV1Header;
        int index = ev.userid - 22;
        // The check also records the sequence number. A repeat is therefore dropped before
        // parsing, and a packet that is later rejected for its hit type still counts as seen.
        if (HasRuneSeq(index, protoheader.seqnum))
        {
            Shell.LogError_Debug(LogType.Log_Other, 0, "能量机关{0}受到打击,但是为重传包", ev.userid);
            return;
        }
        energy_armor_hit_upload_t data = (energy_armor_hit_upload_t)ev.proto;
        Shell.LogError_Debug(LogType.Log_Other, 0, "能量机关{0}受到打击,受机打类型为{1}", ev.userid, data.hit_type);
        // Only hit types 1 and 2 reach a rune; any other type is logged and ignored.
        if (data.hit_type != 2 && data.hit_type != 1)
        {
            return;
        }
        if (ev.userid == 22)
        {
            AttackEnergyRune1.OnHit(data.armor_id, data.hit_type);
        }
        else if (ev.userid == 23)
        {
            AttackEnergyRune2.OnHit(data.armor_id, data.hit_type);
        }

    }

    /// <summary>
    /// 能量机关设置转速ack
    /// </summary>
    /// <param name="ev"></param>
    public void OnEnergy2020SetArmRotateAck(RecvProtoEvent ev)
    {
        // The reply is only logged; it changes no rune state.
        energy_set_rotate_ack data = (energy_set_rotate_ack)ev.proto;
        Shell.LogError_Debug(LogType.Log_Env, ev.userid, "能量机关{0}控制命令回复:{1}", ev.userid, data);
    }

    /// <summary>
    /// 基地 君主装甲轴旋转ack
    /// </summary>
    /// <param name="ev"></param>
    private void OnBaseRobotDevCtlCmdAck(RecvProtoEvent ev)
    {
        // Unboxing needs ev.proto to hold exactly a boxed byte, or the cast throws
        // InvalidCastException. The same applies to the other ack handlers below.
        byte result = (byte)ev.proto;
        Shell.LogError_Debug(LogType.Log_Env, ev.userid, "基地设备{0}装甲打开控制命令回复:{1}", ev.userid, result);

    }

    /// <summary>
    /// 基地 君主装甲灯ack
    /// </summary>
    /// <param name="ev"></param>
    private void OnBaseLightEffectAck(RecvProtoEvent ev)
    {
        byte result = (byte)ev.proto;
        Shell.LogError_Debug(LogType.Log_Env, ev.userid, "基地设备{0}装甲灯效控制命令回复:{1}", ev.userid, result);
    }

    /// <summary>
    /// 发射井 开关控制请求 ack
    /// </summary>
    /// <param name="ev"></param>
    private void OnSiloDoorCtelCMDACK(RecvProtoEvent ev)
    {
        byte result = (byte)ev.proto;
        Shell.LogError_Debug(LogType.Log_Env, ev.userid, "发射井设备{0}开关控制控制命令回复:{1}", ev.userid, result);
    }

    /// <summary>
    /// 发射架状态 控制请求 ack
    /// </summary>
    private void OnFaShaJiaStatusAck(RecvProtoEvent ev)
    {
        byte result = (byte)ev.proto;
        Shell.LogError_Debug(LogType.Log_Env, ev.userid, "发射井设备{0}发射架状态命令回复:{1}", ev.userid, result);
    }

    /// <summary>
    /// 能量机关状态上报
    /// </summary>
    /// <param name="ev"></param>
    public void OnEnergyStateReport(RecvProtoEvent ev)
    {
        // State reports act as the rune's heartbeat. User IDs other than 22 and 23 are ignored.
        energy_state_upload_t data = (energy_state_upload_t)ev.proto;
        if (ev.userid == 22)
        {
            AttackEnergyRune1.OnHearBeat(data);
        }
        else if (ev.userid == 23)
        {
            AttackEnergyRune2.OnHearBeat(data);
        }
    }
    /// <summary>
    /// 处理GM命令
    /// </summary>
    /// <param name="ev"></param>
    private void OnRuneGMCtrl(RecvProtoEvent ev)
    {
        // runeId 1 selects rune 22 and runeId 2 selects rune 23. Any other ID is logged and
        // rejected, and a control type not listed below is silently ignored.
        RuneControl proto = ev.proto as RuneControl;
        EnergyRune envItem = null;
        if (proto.runeId == 1)
        {
            envItem = AttackEnergyRune1;
        }
        else if (proto.runeId == 2)
        {
            envItem = AttackEnergyRune2;
        }
        else
        {
            Shell.LogError_Debug(LogType.Log_Other, 0, "能量机关收到异常GM命令: targId = {0}, targCmd = {1}", proto.runeId, proto.controlType);
            return;
        }
        if (proto.controlType == RuneStateType.CemeraSetRune)//设置能量机打击小符在该状态使用
        {
            envItem.SetStateById(RuneStateType.CemeraSetRune);
        }
        else if (proto.controlType == RuneStateType.CemeraCheckSelf)//能量机打击小符
        {
            // parm 0 forces bRound to true and parm 1 to false. Any other value leaves the
            // direction chosen by Round in place.
            if (proto.parm == 0)
            {
                bRound = true;
            }
            else if (proto.parm == 1)
            {
                bRound = false;
            }

            envItem.SetStateById(RuneStateType.CemeraCheckSelf);
        }
        else if (proto.controlType == RuneStateType.Reset)//能量机打击小符
        {
            envItem.SetStateById(RuneStateType.Reset);
        }
        else if (proto.controlType == RuneStateType.Light_Set_Single_Rune)//能量机打击小符,点亮单个
        {
            envItem.SetStateById(RuneStateType.Light_Set_Single_Rune);
        }
        else if (proto.controlType == RuneStateType.Light_Sub_Single_Rune)//能量机打击小符 ,扣除大符中心位置单个
        {
            envItem.SetStateById(RuneStateType.Light_Sub_Single_Rune);
        }
    }


    /// <summary>
    /// 处理场地设备心跳
    /// </summary>
    /// <param name="ev"></param>
    private void OnEnvHeartBeatReq(RecvProtoEvent ev)
    {
        // Resets the timeout counter. If no entry exists yet this also creates one, but the timer
        // only advances once EnvStatusData marks the ID online.
        env_session_time[ev.userid] = 0;
        Env_Heart_Beat_Ack ack = new Env_Heart_Beat_Ack();
        // ToFileTimeUtc returns a 64-bit tick count, and the uint cast keeps its low 32 bits.
        ack.time = (uint)DateTime.Now.ToFileTimeUtc();
        PostProto(ProtoDef.EnvHeartBeatAck, ack, ev.userid);
        byte temTeamid = 0;
        byte temrobotid = 0;
        UserIDConvertor.GetRobotTypeAndID(ev.userid, ref temTeamid, ref temrobotid);
    }

    /// <summary>
    /// 处理基地数据
    /// </summary>
    /// <param name="ev"></param>
    public void OnBaseRobotDevReq(RecvProtoEvent ev)
    {
        // Copies the report field by field into device 10 or 110. The values are only published
        // later by SyncBaseRobotDevStatus, and other user IDs are ignored.
        baseShellStatus shellStatus = (baseShellStatus)ev.proto;
        if (ev.userid == 10)
        {
            baseRoboDev1.baseRobotUpStatus = shellStatus.base_status;
            baseRoboDev1.base_moto_one_status = shellStatus.base_moto_one_status;
            baseRoboDev1.base_moto_one_block_status = shellStatus.base_moto_one_block_status;
            baseRoboDev1.base_moto_one_online_status = shellStatus.base_moto_one_online_status;
            baseRoboDev1.base_moto_two_status = shellStatus.base_moto_two_status;
            baseRoboDev1.base_moto_two_block_status = shellStatus.base_moto_two_block_status;
            baseRoboDev1.base_moto_two_online_status = shellStatus.base_moto_two_online_status;
            baseRoboDev1.base_moto_three_status = shellStatus.base_moto_three_status;
            baseRoboDev1.base_moto_three_block_status = shellStatus.base_moto_three_block_status;
            baseRoboDev1.base_moto_three_online_status = shellStatus.base_moto_three_online_status;
        }
        else if (ev.userid == 110)
        {
            baseRoboDev2.baseRobotUpStatus = shellStatus.base_status;
            baseRoboDev2.base_moto_one_status = shellStatus.base_moto_one_status;
            baseRoboDev2.base_moto_one_block_status = shellStatus.base_moto_one_block_status;
            baseRoboDev2.base_moto_one_online_status = shellStatus.base_moto_one_online_status;
            baseRoboDev2.base_moto_two_status = shellStatus.base_moto_two_status;
            baseRoboDev2.base_moto_two_block_status = shellStatus.base_moto_two_block_status;
            baseRoboDev2.base_moto_two_online_status = shellStatus.base_moto_two_online_status;
            baseRoboDev2.base_moto_three_status = shellStatus.base_moto_three_status;
            baseRoboDev2.base_moto_three_block_status = shellStatus.base_moto_three_block_status;
            baseRoboDev2.base_moto_three_online_status = shellStatus.base_moto_three_online_status;
        }
    }
    /// <summary>
    /// Returns remainTime minus PassTime for that side's active aura, rounded up. For example, 30 -
    /// 12.3 = 17.7 gives 18. The small-rune aura is checked before the big one. If neither aura
    /// exists, or runeid is not 0 or 1, the result is 0, and a negative difference stays negative.
    /// </summary>
    public int GetRuneRemindTime(int runeid)
    {
        var instance = AuraManager.Instance;
        int remindTime = 0;
        if (runeid == 0)//红方
        {
            if (instance.RedSmallRuneAuraInst != null)
            {
                remindTime = (int)Math.Ceiling(instance.RedSmallRuneAuraInst.remainTime - instance.RedSmallRuneAuraInst.PassTime);
            }
            else if (instance.RedBigRuneAuraInst != null)
            {
                remindTime = (int)Math.Ceiling(instance.RedBigRuneAuraInst.remainTime - instance.RedBigRuneAuraInst.PassTime);
            }
        }
        else if (runeid == 1)
        {
            if (instance.BlueSmallRuneAura != null)
            {
                remindTime = (int)Math.Ceiling(instance.BlueSmallRuneAura.remainTime - instance.BlueSmallRuneAura.PassTime);
            }
            else if (instance.BlueBigRuneAura != null)
            {
                remindTime = (int)Math.Ceiling(instance.BlueBigRuneAura.remainTime - instance.BlueBigRuneAura.PassTime);
            }
        }
        return remindTime;
    }


    public float syncSiloTimer = 0;
    public float syncDoorTimer = 0;
    /// <summary>
    /// Set by Round at battle start, and can be overridden by the CemeraCheckSelf GM command.
    /// </summary>
    public bool bRound = false;
    /// <summary>
    /// Recent sequence numbers per rune, capped at 50 by HasRuneSeq.
    /// </summary>
    public Queue<int>[] rune_sq_list = new Queue<int>[2];
    /// <summary>
    /// Accumulated deltaTime since the last heartbeat or login, keyed by user ID.
    /// </summary>
    public Dictionary<int, float> env_session_time = new Dictionary<int, float>();
    /// <summary>
    /// 1 means online and 0 means offline, keyed by user ID. Read with the indexer by every status
    /// sync.
    /// </summary>
    public Dictionary<int, int> EnvStatusData = new Dictionary<int, int>();

    /// <summary>
    /// Returns true for a sequence number already in the queue. Otherwise it records the number,
    /// first dequeuing the oldest entry once 50 are held, so only the last 50 distinct numbers are
    /// remembered. For example, if seq 7 arrives twice within that window, the second call returns
    /// true.
    /// </summary>
    public bool HasRuneSeq(int rund_id, UInt16 seqnum)
    {
        if (rune_sq_list[rund_id].Contains(seqnum))
        {
            return true;
        }
        else
        {
            if (rune_sq_list[rund_id].Count >= 50)
            {
                rune_sq_list[rund_id].Dequeue();
                rune_sq_list[rund_id].Enqueue(seqnum);
            }
            else
            {
                rune_sq_list[rund_id].Enqueue(seqnum);
            }
            return false;
        }
     }


    public DataManager m_data;
    public EnergyRune AttackEnergyRune1;
    public EnergyRune AttackEnergyRune2;
    public AirPortEnv airPort1;
    public AirPortEnv airPort2;
    public MagazineEnv magazine1;
    public MagazineEnv magazine2;
    public TimeCounterEnv timeCount1;
    public TimeCounterEnv timeCount2;
    public BaseRobotDevice baseRoboDev1;
    public BaseRobotDevice baseRoboDev2;
    public SupplyManager supplyMgr;
    public SafetyManager safetyMgr;
    public ElevatorEnv elevatorEnv;
    public SiloEnv silo1;
    public SiloEnv silo2;
    public MotoDoorEnv motodoor1;
    public MotoDoorEnv motodoor2;

    /// <summary>
    /// Null until the first SetEnvStatus call builds it through InitEnvDic.
    /// </summary>
    public Dictionary<int, BaseEnv> envDic;              //环境设备列表

    public ScreenRecorder recorder; //录制屏对象

    public float GroundLightSyncTimer = 0;
    public float runeTimer = 0;
    public float magazineTimer = 0;
    public float firePointTimer = 0;
    public float supplyScreenTimer = 0;
    public float baseRobotDevTimer = 0;
    /// <summary>
    /// 0 or 1, set by Round from the chosen direction and RuneConfig.RuneDirection.
    /// </summary>
    public byte LogicArmDirect = 0;
}
