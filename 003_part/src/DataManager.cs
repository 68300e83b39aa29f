using UnityEngine;

/// <summary>
/// The UI's copy of the match, read by every widget. Robots are indexed by robot id (red 1-11, blue
/// 101-111), teams by 0 red and 1 blue, supply stations and exchange stations by their ids from 1.
/// Filled from the server: the login answer; the match progress, robot states and operator clients in
/// the first sync after the login, then progress and states on each change; the match time, team
/// warnings and robots' live values in the sync every 0.1 s; robots' type, level and rated values in
/// the base sync; each robot's module faults as it reports them; the supply stations, the grippers,
/// the exchange stations and the airports as their devices sync; the test mode as a referee sets it.
/// Empty robot slots carry id 0 and land on robots[0], which is no robot. The other fields have no
/// message from the server, so they keep their first values.
/// </summary>
public class DataManager
{
    /// <summary>
    /// The user id the UI logs in with.
    /// </summary>
    public static int ServeruiID = UserID.ServerUI;

    static DataManager m_instance;
    public static DataManager Instance
    {
        get
        {
            if (m_instance == null)
                m_instance = new DataManager();
            return m_instance;
        }
    }

    /// <summary>
    /// 1 once the server has accepted the login.
    /// </summary>
    public int LoginStatus;
    /// <summary>
    /// The server's GameProgressType (1 free ... 6 result); 0 until the server has sent one.
    /// </summary>
    public int progress;
    public bool isPaused;
    public float passTime;
    public bool isTestMode;
    public bool redCanAdd;
    public bool blueCanAdd;
    public bool hasGripperException;
    public bool hasRobotException;
    public float 中心增益点冷却时间;

    public RobotData[] robots = new RobotData[RobotUserID.ROBOT_MAX];
    public TeamData[] teamInfos = new TeamData[] { new TeamData(), new TeamData() };
    public SupplySync[] supplyStatus = new SupplySync[5];
    public MineralData[] mineralInfo = new MineralData[3];
    public GripperData gripper;
    /// <summary>
    /// Text of each module error code.
    /// </summary>
    public string[] module_state_error_info = new string[256];

    DataManager()
    {
        for (int i = 0; i < robots.Length; i++)
            robots[i] = new RobotData();
        for (int i = 0; i < supplyStatus.Length; i++)
        {
            supplyStatus[i] = new SupplySync();
            supplyStatus[i].errorCodeArr = new int[20];
        }
        ThreadPool.MainLoop.RegisterMessage(EventDef.CMD_CONNECT_SUCCESS, OnConnect);
        ThreadPool.MainLoop.RegisterMessage(ProtoDef.LoginClientAck, OnLoginAck);
        ThreadPool.MainLoop.RegisterMessage(ProtoDef.FirstSyncAck, OnFirstSync);
        ThreadPool.MainLoop.RegisterMessage(ProtoDef.CurGameProgressAck, OnCurGameProgress);
        ThreadPool.MainLoop.RegisterMessage(ProtoDef.RobotStatusNotifiy, OnRobotStatus);
        ThreadPool.MainLoop.RegisterMessage(ProtoDef.ServerSyncAck, OnServerSync);
        ThreadPool.MainLoop.RegisterMessage(ProtoDef.ServerBaseSyncAck, OnServerBaseSync);
        ThreadPool.MainLoop.RegisterMessage(ProtoDef.SyncRobotModuleErrorInfo, OnRobotModuleErrorInfo);
        ThreadPool.MainLoop.RegisterMessage(ProtoDef.UpdateSupplyDataSync, OnSupplySync);
        ThreadPool.MainLoop.RegisterMessage(ProtoDef.GripperStateNotify, OnGripperState);
        ThreadPool.MainLoop.RegisterMessage(ProtoDef.MineralInfoSync, OnMineralInfo);
        ThreadPool.MainLoop.RegisterMessage(ProtoDef.AirportSync, OnAirportSync);
        ThreadPool.MainLoop.RegisterMessage(ProtoDef.TestModeAck, OnTestMode);
    }

    void OnConnect(ConnectEvent ev)
    {
        ClientLoginReq req = new ClientLoginReq();
        req.client_name = new byte[16];
        req.user_id = (byte)ServeruiID;
        SendProtoEvent send = new SendProtoEvent(ProtoDef.LoginClientReq);
        send.package = req;
        NettyClient.Send(send);
    }

    void OnLoginAck(RecvProtoEvent ev)
    {
        ClientLoginAck ack = ev.proto as ClientLoginAck;
        LoginStatus = ack.result == ClientLoginResult.LOGIN_OK ? 1 : 0;
        Debug.Log("登录服务器: " + (LoginStatus == 1 ? "成功" : "失败 " + ack.result));
    }

    void OnFirstSync(RecvProtoEvent ev)
    {
        FirstSync first = (FirstSync)ev.proto;
        SetProgress(first.battleFirstData.progress, first.battleFirstData.isPaused);
        foreach (RobotStatusNotify status in first.robotstatus)
            SetStatus(status);
        // operator clients 41-46 and 51-56, of robots 1-6 and 101-106
        for (int i = 0; i < first.clinetStatus.Length; i++)
            robots[i < 6 ? i + 1 : i + 95].clientStatusData = first.clinetStatus[i];
    }

    void OnRobotStatus(RecvProtoEvent ev)
    {
        SetStatus((RobotStatusNotify)ev.proto);
    }

    void SetStatus(RobotStatusNotify status)
    {
        RobotStatus robot = robots[status.robotUserId].robotStatus;
        robot.connState = status.connState;
        robot.joinState = status.joinState;
        robot.survivalState = status.survivalState;
        robot.deathSubState = status.deathSubState;
        robot.wifiWeak = status.wifiWeak;
        robot.moduleOnline = status.moduleOnline;
        robot.batteryLow = status.batteryLow;
        robot.idConflict = status.idConflict;
    }

    void OnServerSync(RecvProtoEvent ev)
    {
        ServerSync sync = (ServerSync)ev.proto;
        passTime = sync.passTime;
        for (int t = 0; t < teamInfos.Length; t++)
        {
            teamInfos[t].warning1Count = sync.teaminfo[t].Warning1Count;
            teamInfos[t].warning2Count = sync.teaminfo[t].Warning2Count;
            teamInfos[t].warning3Count = sync.teaminfo[t].Warning3Count;
        }
        foreach (RobotSyncData s in sync.robotsSyncData)
        {
            RobotData robot = robots[s.userid];
            robot.curhp = s.curhp;
            robot.rssi = s.rssi;
            robot.warningCredit = s.warningCredit;
            robot.curExp = s.curExp;
            robot.murderId = s.murderId;
            robot.remaindReviveTime = s.remaindReviveTime;
            // the same 13 ints, in the server's struct that RobotData holds
            robot.RTSHpChangeVal = (hp_change_detail_val)ProtoManager.BytesToStruct(ProtoManager.StructToBytes(s.rtsDmgData), 0, typeof(hp_change_detail_val));
            // module counts and states
            robot.rfidNum = s.rfidNum; robot.rfid0 = s.rfid0; robot.rfid1 = s.rfid1;
            robot.bloodNum = s.bloodNum; robot.blood0 = s.blood0; robot.blood1 = s.blood1; robot.blood2 = s.blood2;
            robot.shooterDetectNum = s.shooterDetectNum; robot.shooterDetect0 = s.shooterDetect0; robot.shooterDetect1 = s.shooterDetect1; robot.shooterDetect2 = s.shooterDetect2;
            robot.hasshooterDetect0 = s.hasshooterDetect0; robot.hasshooterDetect1 = s.hasshooterDetect1; robot.hasshooterDetect2 = s.hasshooterDetect2;
            robot.uwbNum = s.uwbNum; robot.uwb = s.uwb;
            robot.strikeNum = s.strikeNum; robot.strike0 = s.strike0; robot.strike1 = s.strike1; robot.strike2 = s.strike2; robot.strike3 = s.strike3; robot.strike4 = s.strike4;
            robot.strike5 = s.strike5; robot.strike6 = s.strike6; robot.strike7 = s.strike7; robot.strike8 = s.strike8; robot.strike9 = s.strike9;
            robot.cameraNum = s.cameraNum; robot.camera = s.camera;
            robot.capNum = s.capNum; robot.cap = s.cap;
        }
    }

    void OnServerBaseSync(RecvProtoEvent ev)
    {
        foreach (RobotBaseDataSync b in ((ServerBaseSync)ev.proto).robotsBaseSyncData)
        {
            robots[b.id].type = b.type;
            robots[b.id].level = b.level;
            robots[b.id].fixHp = b.fixHp;
            robots[b.id].fixExpUpgradeNeed = b.fixExpUpgradeNeed;
        }
    }

    void OnRobotModuleErrorInfo(RecvProtoEvent ev)
    {
        RobotModuleErrorInfo info = (RobotModuleErrorInfo)ev.proto;
        robots[info.robotId].moduleInfo = info;
    }

    void OnSupplySync(RecvProtoEvent ev)
    {
        SupplySync sync = (SupplySync)ev.proto;
        supplyStatus[sync.supplyId] = sync;
    }

    void OnGripperState(RecvProtoEvent ev)
    {
        GripperStateNotify notify = (GripperStateNotify)ev.proto;
        GripperData data = new GripperData();
        data.isconnect = notify.isConnect;
        data.IDs = notify.isHasMinerals;
        data.errors = notify.errors;
        data.gripperStates = notify.gripperStates;
        gripper = data;
    }

    /// <summary>
    /// The red exchange station is mineralInfo[1], the blue one mineralInfo[2].
    /// </summary>
    void OnMineralInfo(RecvProtoEvent ev)
    {
        MineralInfoSync sync = (MineralInfoSync)ev.proto;
        MineralData red = new MineralData();
        red.isConnect = sync.isRedConnect;
        red.GoldCount = sync.redGoldCount;
        red.SilverCount = sync.redSilverCount;
        red.InfraredState = sync.redInfraredState;
        MineralData blue = new MineralData();
        blue.isConnect = sync.isBlueConnect;
        blue.GoldCount = sync.blueGoldCount;
        blue.SilverCount = sync.blueSilverCount;
        blue.InfraredState = sync.blueInfraredState;
        mineralInfo[1] = red;
        mineralInfo[2] = blue;
    }

    /// <summary>
    /// Airport 24 is the red team's, 25 the blue team's (the ids of -airportnotcan).
    /// </summary>
    void OnAirportSync(RecvProtoEvent ev)
    {
        AirportSync sync = (AirportSync)ev.proto;
        if (sync.planeId == UserID.ENV_AIRPORT1)
            redCanAdd = sync.isCan;
        if (sync.planeId == UserID.ENV_AIRPORT2)
            blueCanAdd = sync.isCan;
    }

    /// <summary>
    /// 1 enters the test mode, 0 leaves it.
    /// </summary>
    void OnTestMode(RecvProtoEvent ev)
    {
        isTestMode = ((TestModeAckData)ev.proto).TestMode == 1;
    }

    void OnCurGameProgress(RecvProtoEvent ev)
    {
        CurrentProgress cur = (CurrentProgress)ev.proto;
        SetProgress(cur.curProgress, cur.isPaused);
    }

    /// <summary>
    /// Keeps the progress and tells the widgets through GameProgressNotify.
    /// </summary>
    void SetProgress(int curProgress, bool paused)
    {
        progress = curProgress;
        isPaused = paused;
        GameProgressNotify notify = new GameProgressNotify();
        notify.curProgress = progress;
        notify.isPause = isPaused;
        ThreadPool.MainLoop.PostMessage(notify);
    }
}

/// <summary>
/// One team's counters shown by the widgets.
/// </summary>
public class TeamData
{
    public int warning1Count;
    public int warning2Count;
    public int warning3Count;
    public int coinNum;
    public int bloodPackNum;
    public int gainPointData;
}
