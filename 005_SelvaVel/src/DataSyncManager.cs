/*
 * Pushes the server's game state to connected clients and tools, once when a client logs in and
 * then on fixed timers driven by Update. A single lazily created instance caches DataManager and
 * RobotManager in Start and subscribes to the login event. The login handler builds a FirstSync
 * snapshot of mode, phase, robot states and operator-client presence, sends it to that user alone,
 * and then asks ServerClientManager for the base sync. Update adds GameService.deltaTime to
 * separate counters, and when a counter passes its period it calls a builder that reads the
 * managers and posts a message through PostProto to fixed destinations. OnSendMapSync also writes
 * CourtYawOffset back into DataManager, and the login snapshot later reports that value.
 */
using Google.Protobuf;
using System;
using System.Linq;
using System.Text;

public class DataSyncManager : GameServiceObject
{
    /// <summary>
    /// Both manager references stay null until Start runs, so Update and the login handler depend
    /// on Start having been called first.
    /// </summary>
    private DataManager m_data;
    private RobotManager m_rbMgr;
    // 数据同步计时
    private float syncDataTimeCount;
    // 环境同步计时
    private float mapDataTimeCount;
    // 队伍得分和血量看板信息更新计时
    private float teamDataTimeCount;
    // 当前比赛阶段更新计时
    private float gameProgressTimeCount;
    // 科技string同步更新计时
    private float techStudentDataTimeCount;

    /// <summary>
    /// Created on the first read of Instance; the private constructor makes this property the only
    /// way to obtain an instance.
    /// </summary>
    private static DataSyncManager m_instance;
    public static DataSyncManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new DataSyncManager();
            }
            return m_instance;
        }
    }

    private DataSyncManager() { }

    public override void Start()
    {
        m_data = DataManager.Instance;
        m_rbMgr = RobotManager.Instance;
        // Only the progress counter is reset here; the other timers keep their field defaults or
        // whatever they held before.
        gameProgressTimeCount = 0.0f;
        // Every ClientLoginInitEvent triggers a full first sync addressed to the user id carried
        // by the event.
        AddEvent(EventDef.ClientLoginInitEvent, OnClientLoginInit);
    }

    /// <summary>
    /// 客户端登录后的首次同步: 比赛模式和阶段, 双方机器人(1-11, 101-111)及其状态, 双方操作手客户端(41-46, 51-56)是否在线,
    /// 以及各机器人的类型和血量上限(ServerBaseSync)
    /// </summary>
    private void OnClientLoginInit(ClientLoginInitEvent ev)
    {
        FirstSync firstSync = new FirstSync();
        firstSync.gameMode = (byte)m_data.GameMode;
        firstSync.battleFirstData.progress = (byte)m_data.progress;
        firstSync.battleFirstData.isPaused = m_data.isPaused;
        // Both arrays have 22 slots: slots 0–10 hold robot ids 1–11 and slots 11–21 hold ids
        // 101–111.
        firstSync.robotsFirstData = new RobotFirstData[22];
        firstSync.robotstatus = new RobotStatusNotify[22];
        for (int index = 0; index < 22; index++)
        {
            // Maps the slot to a robot id. Slot 3 gives 3 + 1 = 4, slot 11 gives 11 + 90 = 101,
            // and slot 21 gives 111.
            int robotId = index < 11 ? index + 1 : index + 90;
            firstSync.robotsFirstData[index].userid = (ushort)robotId;
            // When no robot is registered under that id, the slot carries only its userid and its
            // status entry keeps default values.
            if (m_rbMgr.robots[robotId] == null)
                continue;
            RobotStatusMachine state = m_rbMgr.robots[robotId].m_rdata.m_robotStateMachine;
            firstSync.robotstatus[index].robotUserId = robotId;
            firstSync.robotstatus[index].connState = state.CONNCETSTATE;
            firstSync.robotstatus[index].joinState = state.JOINSTATE;
            firstSync.robotstatus[index].survivalState = state.SURVIVALSTATE;
            firstSync.robotstatus[index].deathSubState = state.DEATHSUBSTATE;
            firstSync.robotstatus[index].wifiWeak = state.WIFIWeak;
            firstSync.robotstatus[index].moduleOnline = state.MODULEONLINE;
            firstSync.robotstatus[index].batteryLow = state.BATTERYLOW;
            firstSync.robotstatus[index].idConflict = state.IDCONFLICT;
        }
        firstSync.clinetStatus = new byte[12];
        for (int index = 0; index < 12; index++)
        {
            // Slots 0–5 query CLIENT_RED1 through CLIENT_RED1+5, and slots 6–11 query
            // CLIENT_BLUE1+0 through +5. For example, slot 8 queries CLIENT_BLUE1 + 2.
            SessionItem session = GateManager.Instance.m_session.GetSession(index < 6 ? UserID.CLIENT_RED1 + index : UserID.CLIENT_BLUE1 + index - 6);
            // A session that exists but is locked is reported as OFFLINE, the same as a missing
            // session, so only unlocked sessions count as ONLINE.
            firstSync.clinetStatus[index] = (byte)(session != null && !session.locked ? ClientStatus.ONLINE : ClientStatus.OFFLINE);
        }
        // This is the value OnSendMapSync last copied from MapOffsetConfig; before the first map
        // sync it is whatever DataManager held.
        firstSync.courtYawOffset = m_data.CourtYawOffset;
        PostProto(ProtoDef.FirstSyncAck, firstSync, ev.userid);
        // The base sync is sent after FirstSyncAck has been posted to the same user.
        ServerClientManager.Instance.SendServerBaseSyncData(ev.userid);
    }

    /// <summary>
    /// 定时与客户端通信
    /// </summary>
    public override void Update()
    {
        // 机器人数据
        syncDataTimeCount += GameService.deltaTime;
        // Robot data and map data share one 0.1 s timer, so both go out in the same frame, roughly
        // ten times a second.
        if (syncDataTimeCount >= 0.1f)
        {
            // Resetting to zero discards the overshoot. A frame that pushes the counter to 0.13
            // starts the next period from 0, not from 0.03.
            syncDataTimeCount = 0.0f;
            // 发送比赛数据
            OnSendDataToClients();
            OnSendMapSync();
        }

        // 发送比赛基本数据
        teamDataTimeCount += GameService.deltaTime;
        // Team names, logos, records and scores change rarely, so they are resent only every 3
        // seconds.
        if(teamDataTimeCount >= 3.0f)
        {
            teamDataTimeCount = 0.0f;
            OnSendTeamDataToClients();
        }

        // 比赛进度条数据
        gameProgressTimeCount += GameService.deltaTime;
        // Progress is sent once a second.
        if(gameProgressTimeCount >= 1.0f)
        {
            gameProgressTimeCount = 0.0f;
            OnSendGameProgress();
        }

        // 科技挑战赛学生数据
        if(m_data.GameMode == GameModeType.TECH_CHANLLENGE_MODE)
        {
            // The counter only advances while the game is in tech-challenge mode, so leaving that
            // mode freezes it at its current value.
            techStudentDataTimeCount += GameService.deltaTime;
            if(techStudentDataTimeCount >= 0.5f)
            {
                // Subtracting the period instead of zeroing keeps the remainder. Frames of 0.3 s
                // give 0.3, then 0.6, which sends and leaves 0.1. At most one send happens per
                // frame.
                techStudentDataTimeCount -= 0.5f;
                OnSendTechChanllengeStudentData();
            }
        }
    }

    /// <summary>
    /// 发送后台设置的队伍名等信息
    /// </summary>
    private void OnSendTeamDataToClients()
    {
        TeamNameAndLogos teamInfoMsg = new TeamNameAndLogos();
        teamInfoMsg.totalRound = m_data.totalRound;
        teamInfoMsg.currentRound = m_data.currentRound;
        // The message always carries 7 record slots. If DataManager has fewer records, the
        // trailing slots stay 0; if it has more, the extras are not sent.
        teamInfoMsg.records = new int[7];
        for (int i = 0; i < 7; i++)
        {
            if (m_data.records.Count <= i)
                break;
            teamInfoMsg.records[i] = m_data.records[i];
        }
        teamInfoMsg.teamsInfo = new TeamNameAndLogo[2];
        for (int index = 0; index < 2; index++)//队伍
        {
            teamInfoMsg.teamsInfo[index] = new TeamNameAndLogo();
            // Every text field is a fixed-size, zero-filled buffer: 256 bytes, except team_draw,
            // which has 8.
            teamInfoMsg.teamsInfo[index].team_name = new byte[256];
            teamInfoMsg.teamsInfo[index].team_draw = new byte[8];
            teamInfoMsg.teamsInfo[index].emblem = new byte[256];
            teamInfoMsg.teamsInfo[index].college_name = new byte[256];
            teamInfoMsg.teamsInfo[index].college_logo = new byte[256];
            teamInfoMsg.teamsInfo[index].team_id = m_data.teamInfo[index].team_id;
            if (m_data.teamInfo[index].team_name != null)
            {
                byte[] date = System.Text.Encoding.UTF8.GetBytes(m_data.teamInfo[index].team_name);
                // The UTF-8 bytes are copied up to the buffer size and the rest stays zero.
                // "Alpha" fills 5 bytes followed by 251 zeros, and a longer name is cut off at 256
                // bytes. A null field leaves the buffer all zero.
                Array.Copy(date, 0, teamInfoMsg.teamsInfo[index].team_name, 0, Math.Min(date.Length, teamInfoMsg.teamsInfo[index].team_name.Length));
            }
            if (m_data.teamInfo[index].team_draw != null)
            {
                byte[] date = System.Text.Encoding.UTF8.GetBytes(m_data.teamInfo[index].team_draw);
                Array.Copy(date, 0, teamInfoMsg.teamsInfo[index].team_draw, 0, Math.Min(date.Length, teamInfoMsg.teamsInfo[index].team_draw.Length));
            }
            if (m_data.teamInfo[index].emblem != null)
            {
                byte[] date = System.Text.Encoding.UTF8.GetBytes(m_data.teamInfo[index].emblem);
                Array.Copy(date, 0, teamInfoMsg.teamsInfo[index].emblem, 0, Math.Min(date.Length, teamInfoMsg.teamsInfo[index].emblem.Length));
            }
            if (m_data.teamInfo[index].college_name != null)
            {
                byte[] date = System.Text.Encoding.UTF8.GetBytes(m_data.teamInfo[index].college_name);
                Array.Copy(date, 0, teamInfoMsg.teamsInfo[index].college_name, 0, Math.Min(date.Length, teamInfoMsg.teamsInfo[index].college_name.Length));
            }
            if (m_data.teamInfo[index].college_logo != null)
            {
                byte[] date = System.Text.Encoding.UTF8.GetBytes(m_data.teamInfo[index].college_logo);
                Array.Copy(date, 0, teamInfoMsg.teamsInfo[index].college_logo, 0, Math.Min(date.Length, teamInfoMsg.teamsInfo[index].college_logo.Length));
            }

            // team_id and score are copied as they are, with no null checks like the ones for the
            // string fields.
            teamInfoMsg.teamsInfo[index].score = m_data.teamInfo[index].score;

        }

        // The same message object goes to all clients, the record controller and the video-judge
        // client.
        PostProto(ProtoDef.TeamNameAndLogoAck, teamInfoMsg, UserID.CLIENTS_ALL);
        PostProto(ProtoDef.TeamNameAndLogoAck, teamInfoMsg, UserID.RECORD_CONTROL);
        PostProto(ProtoDef.TeamNameAndLogoAck, teamInfoMsg, UserID.VIDEOJUDGE_CLIENT);

    }

    private void OnSendGameProgress()
    {
        // 发送比赛阶段
        CurrentProgress currentMsg = new CurrentProgress();
        currentMsg.curProgress = m_data.progress;
        currentMsg.isPaused = m_data.isPaused;
        // Phase and pause state go only to the record controller; clients receive the phase in
        // FirstSync.
        PostProto(ProtoDef.CurGameProgressAck, currentMsg, UserID.RECORD_CONTROL);
    }

    // 构造机器人数据
    private void ConstructRobotProto(ref RobotSyncData robotsSyncData, int userid)
    {
        // Fills one slot in place by copying fields from DataManager's robot record under userid,
        // and takes buff slots from RobotManager's robot under the same id. A record must exist
        // for that id in both managers.
        robotsSyncData.userid = (ushort)m_data.robots[userid].userid;
        robotsSyncData.curhp = (ushort)m_data.robots[userid].curhp;
        robotsSyncData.voltage = m_data.robots[userid].voltage;
        robotsSyncData.current = m_data.robots[userid].current;
        robotsSyncData.rssi = m_data.robots[userid].rssi;
        robotsSyncData.curPower = m_data.robots[userid].curPower;
        robotsSyncData.cachePower = m_data.robots[userid].cachePower;

        // 小弹丸1相关数据信息
        robotsSyncData.curSmallSpeed1 = m_data.robots[userid].smallShooters[0].curSmallSpeed;
        robotsSyncData.curSmallFreq1 = m_data.robots[userid].smallShooters[0].curSmallFreq;
        robotsSyncData.curSmallHeatEnergy1 = m_data.robots[userid].smallShooters[0].curSmallHeatEnergy;
        robotsSyncData.curSmallHeatEnergyCoolRate1 = m_data.robots[userid].smallShooters[0].curSmallHeatEnergyCoolRate;

        // 小弹丸2相关数据信息
        robotsSyncData.curSmallSpeed2 = m_data.robots[userid].smallShooters[1].curSmallSpeed;
        // smallShooters[1] and, below, bigShooters[0] are indexed directly. Each synced robot must
        // therefore have at least two small-shooter entries and one big-shooter entry.
        robotsSyncData.curSmallFreq2 = m_data.robots[userid].smallShooters[1].curSmallFreq;
        robotsSyncData.curSmallHeatEnergy2 = m_data.robots[userid].smallShooters[1].curSmallHeatEnergy;
        robotsSyncData.curSmallHeatEnergyCoolRate2 = m_data.robots[userid].smallShooters[1].curSmallHeatEnergyCoolRate;

        // 大弹丸相关数据信息
        robotsSyncData.curBigSpeed = m_data.robots[userid].bigShooters[0].curBigSpeed;
        robotsSyncData.curBigFreq = m_data.robots[userid].bigShooters[0].curBigFreq;
        robotsSyncData.curBigHeatEnergy = m_data.robots[userid].bigShooters[0].curBigHeatEnergy;
        robotsSyncData.curBigHeatEnergyCoolRate = m_data.robots[userid].bigShooters[0].curBigHeatEnergyCoolRate;
        
        // 其他信息
        robotsSyncData.curExp      = m_data.robots[userid].curExp;
        robotsSyncData.byAttackTotal = m_data.robots[userid].byAttackTotal;
        robotsSyncData.murderId = m_data.robots[userid].murderId;
        // warningCredit is narrowed to a byte for the wire.
        robotsSyncData.warningCredit = (byte)m_data.robots[userid].warningCredit;
        // bulletSum is sent as the small-bullet shot count and golfSum as the big-bullet count.
        robotsSyncData.smallBulletsShootCnt = m_data.robots[userid].bulletSum;
        robotsSyncData.bigBulletsShootCnt = m_data.robots[userid].golfSum;
        robotsSyncData.hadBullet = m_data.robots[userid].hadBullet;


        robotsSyncData.current_performance_point = m_data.robots[userid].current_performance_point;
            robotsSyncData.hpLevel = m_data.robots[userid].hpLevel;
        robotsSyncData.chassisPowerLevel = m_data.robots[userid].chassisPowerLevel;
        robotsSyncData.shootSpeedLevel = m_data.robots[userid].shootSpeedLevel;



         // RFID数值
        robotsSyncData.power = m_data.robots[userid].powerModule;    //电源模块
        robotsSyncData.rfidNum = m_data.robots[userid].rfidNum;
        robotsSyncData.rfid0 = m_data.robots[userid].rfid0;
        robotsSyncData.rfid1 = m_data.robots[userid].rfid1;
        // LED灯数值
        robotsSyncData.bloodNum = m_data.robots[userid].ledbarNum;
        robotsSyncData.blood0 = m_data.robots[userid].blood0;
        robotsSyncData.blood1 = m_data.robots[userid].blood1;
        robotsSyncData.blood2 = m_data.robots[userid].blood2;

        // An external shooter adds one to the small-shooter count. One small shooter plus an
        // external one and no big shooter gives smallShooterNum 2 and shooterDetectNum 2.
        int extShooterNum = (m_data.robots[userid].isHasExtShooter == false) ? 0 : 1;
        int smallShooterNum = m_data.robots[userid].smallShooterNum + extShooterNum;
        // Rune信息
        robotsSyncData.shooterDetectNum = (byte)(smallShooterNum + m_data.robots[userid].bigShooterNum);
        robotsSyncData.shooterDetect0 = m_data.robots[userid].shooterDetect0;
        robotsSyncData.shooterDetect1 = m_data.robots[userid].shooterDetect1;
        robotsSyncData.shooterDetect2 = m_data.robots[userid].shooterDetect2;
        // The three presence flags map detector slots to shooters: slot 0 needs at least one small
        // shooter, slot 1 at least one big shooter, and slot 2 at least two small shooters. In the
        // example above, slots 0 and 2 are true and slot 1 is false.
        robotsSyncData.hasshooterDetect0 = smallShooterNum >= 1 ? true : false;
        robotsSyncData.hasshooterDetect1 = m_data.robots[userid].bigShooterNum >=1 ? true : false;
        robotsSyncData.hasshooterDetect2 = smallShooterNum >=2 ? true : false;

        // 超声数据
        robotsSyncData.uwbNum = m_data.robots[userid].uwbNum;
        robotsSyncData.uwb = m_data.robots[userid].uwb;

        // 打击数据
        robotsSyncData.strikeNum = m_data.robots[userid].amorNum;
        robotsSyncData.strike0 = m_data.robots[userid].strike0;
        robotsSyncData.strike1 = m_data.robots[userid].strike1;
        robotsSyncData.strike2 = m_data.robots[userid].strike2;
        robotsSyncData.strike3 = m_data.robots[userid].strike3;
        robotsSyncData.strike4 = m_data.robots[userid].strike4;
        robotsSyncData.strike5 = m_data.robots[userid].strike5;
        robotsSyncData.strike6 = m_data.robots[userid].strike6;
        robotsSyncData.strike7 = m_data.robots[userid].strike7;
        robotsSyncData.strike8 = m_data.robots[userid].strike8;
        robotsSyncData.strike9 = m_data.robots[userid].strike9;

        // 视频数据
        robotsSyncData.cameraNum = m_data.robots[userid].cameraTxNum; 
        robotsSyncData.camera = m_data.robots[userid].camera;

        // 堡垒增益
        robotsSyncData.capNum = m_data.robots[userid].capNum;
        robotsSyncData.cap = m_data.robots[userid].cap;

        // 复活点设置
        robotsSyncData.RebornRFID = m_data.robots[userid].RebornRFID;

        // 空中机器人设置
        robotsSyncData.x = m_data.robots[userid].x;
        robotsSyncData.y = m_data.robots[userid].y;
        robotsSyncData.z = m_data.robots[userid].z;
        robotsSyncData.compass = m_data.robots[userid].compass;

        robotsSyncData.coustomData1 = m_data.robots[userid].customData1;
        robotsSyncData.coustomData2 = m_data.robots[userid].customData2;
        robotsSyncData.coustomData3 = m_data.robots[userid].customData3;
        robotsSyncData.mask = m_data.robots[userid].mask;
        // rtsDmgData receives the detail object held by the robot's rtsData.
        robotsSyncData.rtsDmgData = m_data.robots[userid].rtsData.detail;
        robotsSyncData.remaindReviveTime = m_data.robots[userid].remaindReviveTime;


        // buff
        int buffs = 8;
        // The message always has 8 buff entries, whatever the robot's slot count; buffSlots must
        // have at least 8 elements.
        robotsSyncData.buffSlot.buffArray = new BuffItem[buffs];
        for (int index = 0; index < buffs; index++)
        {
            // An empty slot is left at its default, so buffId 0 marks "no buff"; BuffID values
            // start at 1.
            if (m_rbMgr.robots[userid].buffSlots[index] == null)
            {
                continue;
            }
            // buffid is narrowed to a byte, so the IDs defined in BuffID fit.
            robotsSyncData.buffSlot.buffArray[index].buffId = (byte)m_rbMgr.robots[userid].buffSlots[index].buffid;
            robotsSyncData.buffSlot.buffArray[index].cdTime = m_rbMgr.robots[userid].buffSlots[index].CDTime;
        }
    }


    /// <summary>
    /// 发送机器人数据信息
    /// </summary>
    private void OnSendDataToClients()
    {
        // 构造发送的数据信息

        ServerSync serverSyncMsg = new ServerSync();

        // ServerSync carries the match clock plus per-team and per-robot live data, and goes to
        // every client every 0.1 s.
        serverSyncMsg.passTime = m_data.passTime;
        serverSyncMsg.leftTime = m_data.leftTime;

        serverSyncMsg.teaminfo = new TeamInfo[2];
        for (int index = 0; index < 2; index++)
        {
            // A missing team record leaves that side's entry at its default values.
            if (m_data.teamInfo[index] == null)
            {
                continue;
            }
            // Team totals are narrowed to the message's unsigned field widths: 32 bits for HP and
            // 16 bits for warnings and hurt.
            serverSyncMsg.teaminfo[index].CurrentHP = (UInt32)m_data.teamInfo[index].currentHP;
            serverSyncMsg.teaminfo[index].TotalHP = (UInt32)m_data.teamInfo[index].totalHP;
            serverSyncMsg.teaminfo[index].Warning1Count = (UInt16)m_data.teamInfo[index].warning1Count;
            serverSyncMsg.teaminfo[index].Warning2Count = (UInt16)m_data.teamInfo[index].warning2Count;
            serverSyncMsg.teaminfo[index].Warning3Count = (UInt16)m_data.teamInfo[index].warning3Count;
            serverSyncMsg.teaminfo[index].TotalHurt = (UInt16)m_data.teamInfo[index].totalHurt;
        }

        // Robot slots are placed by GetRobotIndexByID rather than by iteration order. Slots no
        // robot maps to stay at default values.
        serverSyncMsg.robotsSyncData = new RobotSyncData[22];
        foreach (RobotData rbData in DataManager.Instance.GetRobotDataIterator())
        {
            // Passing the array element by ref lets ConstructRobotProto write directly into the
            // slot inside the message.
            ConstructRobotProto(ref serverSyncMsg.robotsSyncData[UserIDConvertor.GetRobotIndexByID(rbData.id)], rbData.id);
        }
        PostProto(ProtoDef.ServerSyncAck, serverSyncMsg, UserID.CLIENTS_ALL);
    }

    private void OnSendTechChanllengeStudentData()
    {
        TechStudentDataSyncToClient sTechStudentData;
        // The outgoing array has exactly 6 entries. The loop copies as many as the source holds,
        // so the source must have at most 6; with fewer, the trailing entries stay default.
        sTechStudentData.studentData = new TechChanllengeStudentDataFromApp[6];
        for (int i = 0; i < m_data.TechChanllengeStudentData.Length; i++)
        {
            sTechStudentData.studentData[i] = m_data.TechChanllengeStudentData[i];
        }

        // The same data goes to the blue challenge client first and then to the red one.
        PostProto(ProtoDef.TechStudentDataSync, sTechStudentData, UserID.ChallengeClient_Blue);
        PostProto(ProtoDef.TechStudentDataSync, sTechStudentData, UserID.ChallengeClient_Red);
    }

    private void OnSendMapSync()
    {
        ServerMapSync serverMapSyncMsg = new ServerMapSync();
        serverMapSyncMsg.MapData = new RobotMapData[22];

        // Every map sync refreshes the shared CourtYawOffset from the config, so a later login
        // snapshot reports this value.
        m_data.CourtYawOffset = MapOffsetConfig.MapOffsetAngle;

        serverMapSyncMsg.yaw_offset = m_data.CourtYawOffset;

        // Anchor masks of connected robots are combined with OR. Masks 0b0011 and 0b0100 give
        // 0b0111, and a disconnected robot's mask adds nothing.
        byte anchorMask = 0;
        foreach (RobotData rbData in DataManager.Instance.GetRobotDataIterator())
        {
            int index = UserIDConvertor.GetRobotIndexByID(rbData.id);
            serverMapSyncMsg.MapData[index] = new RobotMapData();
            serverMapSyncMsg.MapData[index].joinstate = rbData.m_robotStateMachine.JOINSTATE;
            serverMapSyncMsg.MapData[index].isAlive = rbData.m_robotStateMachine.SURVIVALSTATE;
            serverMapSyncMsg.MapData[index].x = rbData.x;
            serverMapSyncMsg.MapData[index].y = rbData.y;
            serverMapSyncMsg.MapData[index].yaw = rbData.compass;

            if ( rbData.m_robotStateMachine.CONNCETSTATE )
            {
                anchorMask |= rbData.anchor_mask;
            }
        }
        serverMapSyncMsg.anchor_mask = anchorMask;

        // Map data is addressed only to the ServerMap user.
        PostProto(ProtoDef.ServerMapSync, serverMapSyncMsg, UserID.ServerMap);
    }
}
