/*
 * Routes official RFID card reads from robots to per-team field points, and keeps those points in
 * step with the match stage. OnRfidReq reads the card's attribute, area and id, then passes the
 * robot id to the matching point object's Accept. During S_setBeginMarking it also emits a
 * position record built from the robot's stored coordinates. OnNotifyGameProgress clears and
 * re-enables the points when the stage changes, and a timer started in Start broadcasts the
 * island, base, outpost and upland state to all clients. Start must run before any event arrives,
 * because it builds the point objects and caches the managers the handlers use.
 */
using System;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// Created on first access through Instance. The private constructor prevents a second copy, so
/// every handler works on the same set of point objects.
/// </summary>
public class RFIDManager2020 : GameServiceObject
{
    private static RFIDManager2020 m_instance;

    private RFIDManager2020() { }

    public static RFIDManager2020 Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new RFIDManager2020();
            }
            return m_instance;
        }
    }

    #region Component

    /// <summary>
    /// Cached in Start and null until then. The handlers below read these fields without checking.
    /// </summary>
    private DataManager m_data;
    private RobotManager m_RobotMgr;

    #endregion




    #region RFID点位
    /// <summary>
    /// 红方基地增益点
    /// </summary>
    public Rfid_BaseArea baseArea_red0;
    /// <summary>
    /// The suffix matches the card id that OnBaseAreaRfid compares. A red base card with id 1
    /// reaches this object.
    /// </summary>
    public Rfid_BaseArea baseArea_red1;
    public Rfid_BaseArea baseArea_red2;

    /// <summary>
    /// 蓝方基地增益点
    /// </summary>
    public Rfid_BaseArea baseArea_blue0;
    public Rfid_BaseArea baseArea_blue1;
    public Rfid_BaseArea baseArea_blue2;

    /// <summary>
    /// 红方高地增益点
    /// </summary>
    public Rfid_UplandArea upland_red0;
    /// <summary>
    /// The suffix matches the card id used by OnUplandAreaRfid. OnSyncRFIDInvalid reports this
    /// point's capture at redUplands[1].
    /// </summary>
    public Rfid_UplandArea upland_red1;
    public Rfid_UplandArea upland_red2;

    /// <summary>
    /// 蓝方高地增益点
    /// </summary>
    public Rfid_UplandArea upland_blue0;
    public Rfid_UplandArea upland_blue1;
    public Rfid_UplandArea upland_blue2;

    /// <summary>
    /// 能量机关激活点位
    /// </summary>
    public EnergyLocManager RedEnergyLocMgr;
    public EnergyLocManager BlueEnergyLocMgr;

    /// <summary>
    /// 飞坡点位
    /// </summary>
    public LauchRampLocManager RedLauchRampLocMgr;
    public LauchRampLocManager BlueLauchRampLocMgr;

    /// <summary>
    /// 前哨站点位
    /// </summary>
    public Rfid_OutpostArea outpost_red;
    public Rfid_OutpostArea outpost_blue;

    /// <summary>
    /// 资源岛点位：岛内、岛外
    /// </summary>
    public Rfid_IslandArea island_publicArea;
    /// <summary>
    /// Taken from IslandManager.Instance in Start rather than built in InitLocationManager.
    /// OnNotifyGameProgress clears it on every stage change.
    /// </summary>
    public IslandManager islandManager;

    /// <summary>
    /// 补血点复活区
    /// </summary>
    public ResurgenceLocManager RedResurgenceLocMgr0;
    /// <summary>
    /// Numbered 0–2 to match the card id read in OnHomeRfid. Ids outside 0–2 fall back to manager 0
    /// of the card's team.
    /// </summary>
    public ResurgenceLocManager RedResurgenceLocMgr1;
    public ResurgenceLocManager RedResurgenceLocMgr2;
    public ResurgenceLocManager BlueResurgenceLocMgr0;
    public ResurgenceLocManager BlueResurgenceLocMgr1;
    public ResurgenceLocManager BlueResurgenceLocMgr2;

    /// <summary>
    /// 工兵挖掘RFID卡，激发复活点
    /// </summary>
    public SapperOfferedLocManager RedSapperOfferedLocMgr;
    public SapperOfferedLocManager BlueSapperOfferedLocMgr;
    #endregion

    /// <summary>
    /// 中心增益点
    /// </summary>
    public CenterPoint centerPoint;

    /// <summary>
    /// Drives OnSyncRFIDInvalid. It is created and started in Start and is not stopped anywhere in
    /// this class.
    /// </summary>
    private Timer syncRFIDInvalidTimer;

    /// <summary>
    /// 以客户端clientid的名义设置性能类型, 与客户端发来的请求走同一处理(字符串按客户端的gb2312+base64编码)
    /// </summary>
    public void func_设置步兵的性能类型_模拟客户端发包(int clientid, string 目标类型, string 性能类型, byte 是否设置副武器)
    {
        // Client strings arrive as gb2312 bytes in base64, so the simulated request encodes its
        // strings the same way. The runtime must provide the gb2312 code page, or GetEncoding
        // throws.
        Encoding gb2312 = Encoding.GetEncoding("gb2312");
        C2S_性能体系_Req_设置性能类型 req = new C2S_性能体系_Req_设置性能类型();
        // The cast keeps only the low byte. A clientid of 300 becomes 44 in the request, while the
        // event below still carries 300.
        req.clientid = (byte)clientid;
        req.目标类型 = Convert.ToBase64String(gb2312.GetBytes(目标类型));
        req.性能类型 = Convert.ToBase64String(gb2312.GetBytes(性能类型));
        req.是否设置副武器 = 是否设置副武器;
        // Wrapping the request in a RecvProtoEvent and sending it locally puts it on the same path
        // as a packet received from that client.
        RecvProtoEvent ev = new RecvProtoEvent(ProtoDef.C2S_性能体系_Req_设置底盘类型, clientid);
        ev.proto = req;
        SendEvent(ev);
    }

    #region Interface
    #endregion

    /// <summary>
    /// Managers are cached and the points built before the handlers are registered. This order
    /// ensures no handler sees null point fields.
    /// </summary>
    public override void Start()
    {
        m_data = DataManager.Instance;
        m_RobotMgr = RobotManager.Instance;
        islandManager = IslandManager.Instance;

        InitLocationManager();

        AddEvent(ProtoDef.RfidReq, OnRfidReq);
        AddEvent(EventDef.NotifyGameProgress, OnNotifyGameProgress);
        // Ticks with an Interval of 100 and starts at once, before any progress event has enabled
        // the points.
        syncRFIDInvalidTimer = new Timer();
        syncRFIDInvalidTimer.Interval = 100;
        syncRFIDInvalidTimer.Tick += OnSyncRFIDInvalid;
        syncRFIDInvalidTimer.Start();
    }
    /// <summary>
    /// Builds every point object with its team, card index and display name. The buff key lists are
    /// passed to the manager constructors. Calling this again replaces every point and drops its
    /// state.
    /// </summary>
    void InitLocationManager()
    {
        //红方基地增益点
        baseArea_red0 = new Rfid_BaseArea("红方基地增益点_0", RfidArea.Red, 0);
        baseArea_red1 = new Rfid_BaseArea("红方基地增益点_1", RfidArea.Red, 1);
        baseArea_red2 = new Rfid_BaseArea("红方基地增益点_2", RfidArea.Red, 2);
        //蓝方基地增益点
        baseArea_blue0 = new Rfid_BaseArea("蓝方基地增益点_0", RfidArea.Blue, 0);
        baseArea_blue1 = new Rfid_BaseArea("蓝方基地增益点_1", RfidArea.Blue, 1);
        baseArea_blue2 = new Rfid_BaseArea("蓝方基地增益点_2", RfidArea.Blue, 2);

        //红方高地增益点
        upland_red0 = new Rfid_UplandArea("红方高地增益点0(菱形高地)", RfidArea.Red, 0);
        upland_red1 = new Rfid_UplandArea("红方高地增益点1(梯形高地)", RfidArea.Red, 1);
        upland_red2 = new Rfid_UplandArea("红方高地增益点2(环形高地)", RfidArea.Red, 2);
        //蓝方高地增益点
        upland_blue0 = new Rfid_UplandArea("蓝方高地增益点0(菱形高地)", RfidArea.Blue, 0);
        upland_blue1 = new Rfid_UplandArea("蓝方高地增益点1(梯形高地)", RfidArea.Blue, 1);
        upland_blue2 = new Rfid_UplandArea("蓝方高地增益点2(环形高地)", RfidArea.Blue, 2);

        //前哨站点位
        outpost_red = new Rfid_OutpostArea("红方前哨站", RfidArea.Red);
        outpost_blue = new Rfid_OutpostArea("蓝方前哨站", RfidArea.Blue);

        //资源岛
        island_publicArea = new Rfid_IslandArea();

        //能量机关激活点位
        RedEnergyLocMgr = new EnergyLocManager(TeamID.Red, LocEffectEnum.Red, 0, new List<string>());
        // Energy activation points are given an empty buff key list.
        RedEnergyLocMgr.locationName = "红方能量机关激活点位";

        BlueEnergyLocMgr = new EnergyLocManager(TeamID.Blue, LocEffectEnum.Blue, 0, new List<string>());
        BlueEnergyLocMgr.locationName = "蓝方能量机关激活点位";

        //补血点复活区
        RedResurgenceLocMgr0 = new ResurgenceLocManager(TeamID.Red, LocEffectEnum.Red, 0, new List<string>() { "补血点回血符" });
        RedResurgenceLocMgr0.locationName = "红方0号补血点位";
        RedResurgenceLocMgr1 = new ResurgenceLocManager(TeamID.Red, LocEffectEnum.Red, 1, new List<string>() { "补血点回血符" });
        RedResurgenceLocMgr1.locationName = "红方1号补血点位";
        RedResurgenceLocMgr2 = new ResurgenceLocManager(TeamID.Red, LocEffectEnum.Red, 2, new List<string>() { "补血点回血符" });
        RedResurgenceLocMgr2.locationName = "红方2号补血点位";

        BlueResurgenceLocMgr0 = new ResurgenceLocManager(TeamID.Blue, LocEffectEnum.Blue, 0, new List<string>() { "补血点回血符" });
        BlueResurgenceLocMgr0.locationName = "蓝方0号补血点位";
        BlueResurgenceLocMgr1 = new ResurgenceLocManager(TeamID.Blue, LocEffectEnum.Blue, 1, new List<string>() { "补血点回血符" });
        BlueResurgenceLocMgr1.locationName = "蓝方1号补血点位";
        BlueResurgenceLocMgr2 = new ResurgenceLocManager(TeamID.Blue, LocEffectEnum.Blue, 2, new List<string>() { "补血点回血符" });
        BlueResurgenceLocMgr2.locationName = "蓝方2号补血点位";

        //飞坡点位
        RedLauchRampLocMgr = new LauchRampLocManager(TeamID.Red, 1, new List<string>() { "飞坡防御符", "飞坡加速冷却符3倍" });
        // Launch ramp managers take a team and a number (1 for red, 2 for blue), with no
        // LocEffectEnum.
        RedLauchRampLocMgr.locationName = "红方飞坡点位";

        BlueLauchRampLocMgr = new LauchRampLocManager(TeamID.Blue, 2, new List<string>() { "飞坡防御符", "飞坡加速冷却符3倍" });
        BlueLauchRampLocMgr.locationName = "蓝方飞坡点位";

        //工兵挖掘RFID卡，激发复活点
        RedSapperOfferedLocMgr = new SapperOfferedLocManager(TeamID.Red, LocEffectEnum.Red, 0, new List<string>() { "工程车提供回血符" });
        RedSapperOfferedLocMgr.locationName = "红方工程车提供回血符";

        BlueSapperOfferedLocMgr = new SapperOfferedLocManager(TeamID.Blue, LocEffectEnum.Blue, 0, new List<string>() { "工程车提供回血符" });
        BlueSapperOfferedLocMgr.locationName = "蓝方工程车提供回血符";
    }

    #region 从一个机器人接收RFID消息
    /// <summary>
    /// Runs for each RFID read a robot reports. ev.userid is the robot id passed to each point's
    /// Accept, and it also indexes m_data.robots below.
    /// </summary>
    void OnRfidReq(RecvProtoEvent ev)
    {
        // The cast assumes the payload is a RobotRfidData2020. Any other type throws
        // InvalidCastException.
        RobotRfidData2020 rfid = (RobotRfidData2020)ev.proto;

        //1.是官方RFID卡不？
        if (rfid.type != (byte)RfidType.Official)
        {
            Shell.LogError_Game(LogType.Log_GameProc, 0, "非官方RFID卡,不做处理");
            // Returning here also skips the position record, so non-official cards never appear in
            // the S_setBeginMarking report.
            return;
        }

        //2.0 传入RFID卡的务种属性，RFID编号，机器人ID。到各个点位判断相应的对象。
        switch ((RfidAttribute)rfid.attribute)
        {
            // An attribute with no case leaves every point untouched, but it still reaches the
            // position record below.
            case RfidAttribute.BasePoint:
                OnBaseAreaRfid(rfid.area, rfid.id, ev.userid);
                break;
            case RfidAttribute.UplandPoint:
                OnUplandAreaRfid(rfid.area, rfid.id, ev.userid);
                break;
            case RfidAttribute.OutP:
                OnOutpostRfid(rfid.area, ev.userid);
                break;
            case RfidAttribute.Rune:
                OnRuneRfid(rfid.area, ev.userid);
                break;
            case RfidAttribute.HomeP:
                OnHomeRfid(rfid.area, rfid.id, ev.userid);
                break;
            case RfidAttribute.IslandPoint:
                OnIslandRfid(rfid.area, ev.userid);
                break;
            case RfidAttribute.FlySlopeP:
                OnFlySlopeRfid(rfid.area, rfid.id, ev.userid);
                break;
            case RfidAttribute.Sapper:
                OnSapperPoint(rfid.area, ev.userid);
                break;
        }
        //4.发送定位扫描数据
        if (m_data.progress == GameProgress.S_setBeginMarking)
        {
            // Copies the card's area, type and id together with the robot's last stored x, y, z
            // and compass heading.
            UWBPosData s_data = new UWBPosData();
            s_data.passTime = m_data.passTime;
            s_data.gameId = m_data.game_id;
            s_data.robotId = (byte)ev.userid;
            s_data.effect = rfid.area;

            s_data.rfidType = rfid.type;
            s_data.cardId = rfid.id;
            RobotData robotData = m_data.robots[ev.userid];
            s_data.x = robotData.x;
            s_data.y = robotData.y;
            s_data.z = robotData.z;
            s_data.yaw = robotData.compass;

            //向相应的玩家推送RFID卡号。不做RFID的反馈处理。
            UWBPosDataNotifyEvent e = new UWBPosDataNotifyEvent();
            e.uwbdata = s_data;
            SendEvent(e);
        }
    }

    //基地
    void OnBaseAreaRfid(int area, int subid,int robotid)
    {
        // Area 1 routes to red and area 2 to blue. Any other area, or a card id outside 0–2, is
        // dropped without a log. Example: area 2 with id 1 reaches baseArea_blue1.
        if (area == 1)
        {
            if (subid == 0) { baseArea_red0.Accept(robotid); }
            if (subid == 1) { baseArea_red1.Accept(robotid); }
            if (subid == 2) { baseArea_red2.Accept(robotid); }
        }
        if (area == 2)
        {
            if (subid == 0) { baseArea_blue0.Accept(robotid); }
            if (subid == 1) { baseArea_blue1.Accept(robotid); }
            if (subid == 2) { baseArea_blue2.Accept(robotid); }
        }
    }

    //高地
    void OnUplandAreaRfid(int area, int subid, int robotid)
    {
        if (area == 1)
        {
            if (subid == 0) { upland_red0.Accept(robotid); }
            if (subid == 1) { upland_red1.Accept(robotid); }
            if (subid == 2) { upland_red2.Accept(robotid); }
        }
        if (area == 2)
        {
            if (subid == 0) { upland_blue0.Accept(robotid); }
            if (subid == 1) { upland_blue1.Accept(robotid); }
            if (subid == 2) { upland_blue2.Accept(robotid); }
        }
    }

    //前哨站
    void OnOutpostRfid(int area, int robotid)
    {
        // Outpost cards carry no sub id. An area other than 1 or 2 is ignored.
        if (area == 1) outpost_red.Accept(robotid);
        if (area == 2) outpost_blue.Accept(robotid);
    }

    //能量机关
    void OnRuneRfid(byte area, int robotid)
    {
        // Unlike the other handlers, this one logs an error for an unknown area.
        switch (area)
        {
            case 1:
                RedEnergyLocMgr.Accept(robotid);
                break;
            case 2:
                BlueEnergyLocMgr.Accept(robotid);
                break;
            default:
                Shell.LogError_Game(LogType.Log_GameProc, 0, "能量机关激活点位的RFID卡中区域类型错误：{0}", area);
                break;
        }
    }

    //飞坡
    void OnFlySlopeRfid(int area, int subid, int robotid)
    {
        // Only card ids 1 and 2 are accepted, and the id is passed on, so one manager per team
        // serves both ramp cards.
        if (area == 1)
        {
            if (subid == 1) RedLauchRampLocMgr.Accept(robotid, subid);
            if (subid == 2) RedLauchRampLocMgr.Accept(robotid, subid);
        }
        if (area == 2)
        {
            if (subid == 1) BlueLauchRampLocMgr.Accept(robotid, subid);
            if (subid == 2) BlueLauchRampLocMgr.Accept(robotid, subid);
        }
    }

    //工兵创建复活点
    void OnSapperPoint(int team, int robotid)
    {
        // The card's area field is read as the team, where 1 is red and 2 is blue.
        if (team == 1) RedSapperOfferedLocMgr.Accept(robotid);
        if (team == 2) BlueSapperOfferedLocMgr.Accept(robotid);
    }

    //岛
    void OnIslandRfid(byte area, int robotid)
    {
        // Only cards with area 0 count here.
        if (area != 0) return;
        island_publicArea.Accept(robotid);
    }

    //补血点
    void OnHomeRfid(byte area, int subid, int robotid)
    {
        // Example: area 1 with id 1 reaches RedResurgenceLocMgr1. Area 2 with id 7 falls to
        // default and reaches BlueResurgenceLocMgr0.
        switch (subid)
        {
            case 0:
                if (area == 1) RedResurgenceLocMgr0.Accept(robotid);
                if (area == 2) BlueResurgenceLocMgr0.Accept(robotid);
                break;
            case 1:
                if (area == 1) RedResurgenceLocMgr1.Accept(robotid);
                if (area == 2) BlueResurgenceLocMgr1.Accept(robotid);
                break;
            case 2:
                if (area == 1) RedResurgenceLocMgr2.Accept(robotid);
                if (area == 2) BlueResurgenceLocMgr2.Accept(robotid);
                break;
            default:
                if (area == 1) RedResurgenceLocMgr0.Accept(robotid);
                if (area == 2) BlueResurgenceLocMgr0.Accept(robotid);
                break;
        }
    }
    #endregion

    #region 比赛开始,失效点位
    /// <summary>
    /// Each EnableEnv(false) starts that point's BaseInvalidTime countdown, and each point's own
    /// Update turns it back on when the countdown runs out.
    /// </summary>
    public void InvalidBaseArea(RfidArea area)
    {
        if (area == RfidArea.Red)
        {
            baseArea_red0.EnableEnv(false);
            baseArea_red1.EnableEnv(false);
            baseArea_red2.EnableEnv(false);
        }
        if (area == RfidArea.Blue)
        {
            baseArea_blue0.EnableEnv(false);
            baseArea_blue1.EnableEnv(false);
            baseArea_blue2.EnableEnv(false);
        }
    }

    /// <summary>
    /// Outposts come back the same way, after RFIDConfig.OutpostInvalidTime.
    /// </summary>
    public void InvalidOutpost(RfidArea area)
    {
        if (area == RfidArea.Red) outpost_red.EnableEnv(false);
        if (area == RfidArea.Blue) outpost_blue.EnableEnv(false);
    }
    #endregion

    #region 比赛状态转换 
    /// <summary>
    /// 比赛状态转换 
    /// </summary>
    void OnNotifyGameProgress(NotifyGameProgressEvent ev)
    {
        //比赛开始,提示音,深速机器人初始化finish等之前重置RFID点位属性
        if (ev.progress == GameProgress.S_setBeginMarking ||
           ev.progress == GameProgress.S_Init ||
           ev.progress == GameProgress.S_finish ||
           ev.progress == GameProgress.S_readyTime)
        {
            //回血，获取新符的复活区
            RedResurgenceLocMgr0.Clear();
            // The Clear calls run only for S_setBeginMarking, S_Init, S_finish and S_readyTime.
            // Every other stage skips them but still runs the re-enable steps further down.
            RedResurgenceLocMgr1.Clear();
            RedResurgenceLocMgr2.Clear();
            BlueResurgenceLocMgr0.Clear();
            BlueResurgenceLocMgr1.Clear();
            BlueResurgenceLocMgr2.Clear();

            //资源岛
            island_publicArea.Clear();
            //能量机关
            RedEnergyLocMgr.Clear();
            BlueEnergyLocMgr.Clear();
            //飞坡
            RedLauchRampLocMgr.Clear();
            BlueLauchRampLocMgr.Clear();
            // 前哨站
            outpost_red.Clear();
            outpost_blue.Clear();
            //高地
            upland_red0.Clear();
            upland_red1.Clear();
            upland_red2.Clear();
            upland_blue0.Clear();
            upland_blue1.Clear();
            upland_blue2.Clear();
            //基地
            baseArea_red0.Clear();
            baseArea_red1.Clear();
            baseArea_red2.Clear();
            baseArea_blue0.Clear();
            baseArea_blue1.Clear();
            baseArea_blue2.Clear();
            //工程车工兵
            RedSapperOfferedLocMgr.SetValidity(true);
            BlueSapperOfferedLocMgr.SetValidity(true);
        }

        // Everything from here runs on every progress change. EnableEnv(true) zeroes
        // disableTiming, so any running countdown on the island, outposts or base points ends
        // here.
        islandManager.Clear();


        //使能点位
        island_publicArea.EnableEnv(true);
        // The island was enabled just above for every stage and is turned off at the end for
        // S_setBeginMarking. That final step must stay after the enable, or the match would start
        // with the island active.
        outpost_red.EnableEnv(true);
        outpost_blue.EnableEnv(true);

        // Re-enabling here cancels any countdown started by InvalidBaseArea.
        baseArea_red0.EnableEnv(true);
        baseArea_red1.EnableEnv(true);
        baseArea_red2.EnableEnv(true);
        baseArea_blue0.EnableEnv(true);
        baseArea_blue1.EnableEnv(true);
        baseArea_blue2.EnableEnv(true);

        //禁用工兵标记后使能标记RFID功能
        RedSapperOfferedLocMgr.SetValidity(true);
        BlueSapperOfferedLocMgr.SetValidity(true);

        //发送RFID刷新完毕
        ServerClientManager.Instance.SyncRecoverCard(195);

        //比赛开始去掉资源岛
        if (ev.progress == GameProgress.S_setBeginMarking)
            island_publicArea.EnableEnv(false);

    }
    #endregion

    #region 同步岛状态
    /// <summary>
    /// 同步岛状态
    /// </summary>
    void OnSyncRFIDInvalid()
    {
        // Builds a fresh snapshot on each timer tick. Base state comes only from point 0 of each
        // team, with index 0 for red and 1 for blue.
        RFIDSync rfid = new RFIDSync();

        //岛
        rfid.island.enable = island_publicArea.IsValid;
        // time is the remaining disable countdown. It is 0 while the point is valid, because
        // EnableEnv(true) zeroes it.
        rfid.island.time = island_publicArea.disableTiming;

        rfid.baseArea = new RFIDInvalidInfo[2];
        rfid.outpostArea = new RFIDInvalidInfo[2];
        //基地
        rfid.baseArea[0].enable = baseArea_red0.IsValid;
        rfid.baseArea[0].time = baseArea_red0.disableTiming;
        rfid.baseArea[1].enable = baseArea_blue0.IsValid;
        rfid.baseArea[1].time = baseArea_blue0.disableTiming;

        //前哨站
        rfid.outpostArea[0].enable = outpost_red.IsValid;
        rfid.outpostArea[0].time = outpost_red.disableTiming;
        rfid.outpostArea[1].enable = outpost_blue.IsValid;
        rfid.outpostArea[1].time = outpost_blue.disableTiming;

        //高地
        rfid.redUplands = new byte[3];
        // Each upland's CaputureTeam value is sent cast to a byte, in the order of fields 0, 1, 2.
        rfid.redUplands[0] = (byte)upland_red0.caputure;
        rfid.redUplands[1] = (byte)upland_red1.caputure;
        rfid.redUplands[2] = (byte)upland_red2.caputure;

        rfid.blueUplands = new byte[3];
        rfid.blueUplands[0] = (byte)upland_blue0.caputure;
        rfid.blueUplands[1] = (byte)upland_blue1.caputure;
        rfid.blueUplands[2] = (byte)upland_blue2.caputure;

        // Sent to every client on each tick, whether or not anything changed.
        PostProto(ProtoDef.RFIDSync, rfid, UserID.CLIENTS_ALL);
    }
    #endregion
}
