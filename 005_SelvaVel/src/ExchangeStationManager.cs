/*
 * Runs the red and blue mineral exchange stations. Start loads the config values, creates one
 * station robot per side, registers both with the robot manager and listens for game-progress
 * events. Gold and silver RFID hits arrive through OnGoldMineralPoint and OnSilverMineralPoint.
 * PreCheckMineralID rejects a sender that is not a station and a mineral that is already used;
 * otherwise it stamps the trigger time, and the hit goes to the sender's team station.
 * IsMineralAvaliable accepts a mineral only within timeInterval seconds of that stamp, and
 * SetMineralUsed blocks it until the next progress event. Every 0.1 s Update broadcasts both
 * stations' status to all clients.
 */
using System;
using System.Collections.Generic;
using Google.Protobuf;
using Google.Protobuf.Collections;

internal class ExchangeStationManager : GameServiceObject
{
    /// <summary>
    /// Created lazily on first access to Instance; the private constructor keeps every caller on
    /// this one object, which owns the used-mineral list and trigger times shared by both stations.
    /// </summary>
    private static ExchangeStationManager m_instance;
    private ExchangeStationManager() { }
    public static ExchangeStationManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new ExchangeStationManager();
            }
            return m_instance;
        }
    }

    #region 配置
    /// <summary>
    /// Accumulates frame time so Update can run the sync on a fixed 0.1 s step.
    /// </summary>
    private float _deltaTime;

    private DataManager m_data = DataManager.Instance;
    private List<int> usedMinerals = new List<int>();//已使用过的矿物块ID
    private Dictionary<int, float> mineralRfidTriggerTime = new Dictionary<int, float>();//矿物块RFID触发时间
    private Dictionary<int, ExchangeStationEnvRobot> exchangeStations = new Dictionary<int, ExchangeStationEnvRobot>();//红蓝兑换站对象，Key是阵营，Value是兑换站对象 
    private int exchangeStationRobotType = 65;//制定兑换站的机器人类型
    private int goldMineralValue = 300;//金色矿石的兑换积分
    public int GoldMineralValue
    {
        get { return goldMineralValue; }
        private set { goldMineralValue = value; }
    }
    private int silverMineralValue = 100;//银色矿石的兑换积分
    public int SilverMineralValue
    {
        get { return silverMineralValue; }
        private set { silverMineralValue = value; }
    }
    private int redExchangeStationID = 12;//红色兑换站ID
    private int blueExchangeStationID = 112;//蓝色兑换站ID
    private float timeInterval = 3f;//RFID触发时间间隔
    #endregion
    /// <summary>
    /// Overwrites the field defaults with ExchangeStationConfig values; Start calls it first so the
    /// configured station IDs are used when the robots are created.
    /// </summary>
    void LoadConfigData()
    {
        goldMineralValue = ExchangeStationConfig.GoldMineralValue;
        silverMineralValue = ExchangeStationConfig.SilverMineralValue;
        redExchangeStationID = ExchangeStationConfig.RedExchangeStationID;
        blueExchangeStationID = ExchangeStationConfig.BlueExchangeStationID;
        timeInterval = ExchangeStationConfig.TimeInterval;
    }

    #region 实现
    public override void Start()
    {
        LoadConfigData();
        ExchangeStationEnvRobot RedExchangeStation = (ExchangeStationEnvRobot)RobotFactory.Instance.OnCreateEnvDeviceX(redExchangeStationID, 1);
        ExchangeStationEnvRobot BlueExchangeStation = (ExchangeStationEnvRobot)RobotFactory.Instance.OnCreateEnvDeviceX(blueExchangeStationID, 1);
        // Key 1 holds the red station and key 2 the blue one; the hit handlers look up the
        // sender's team ID here and MieralInfoSync reads both keys directly, so Start must run
        // before the first sync.
        exchangeStations.Add(1, RedExchangeStation);
        exchangeStations.Add(2, BlueExchangeStation);
        RobotManager.Instance.robots[redExchangeStationID] = RedExchangeStation;
        RobotManager.Instance.robots[blueExchangeStationID] = BlueExchangeStation;
        AddEvent(EventDef.NotifyGameProgress, OnNotifyGameProgress);
    }
    public override void Update()
    {
        base.Update();
        _deltaTime += GameService.deltaTime;
        // Subtracting 0.1 instead of zeroing keeps the remainder: with 0.06 s frames the total
        // goes 0.06, 0.12 (sync, back to 0.02), 0.08, 0.14 (sync, back to 0.04), giving about one
        // sync per 0.1 s and at most one per frame.
        if (_deltaTime > 0.1f)
        {
            MieralInfoSync();
            _deltaTime -= 0.1f;
        }
    }

    public override void OnDestroy()
    {
        RemoveEvent(EventDef.NotifyGameProgress, OnNotifyGameProgress);
        base.OnDestroy();
    }
    //比赛进程监听回调
    void OnNotifyGameProgress(NotifyGameProgressEvent ev)
    {
        // Any progress notification, whatever its value, empties the used list so minerals can be
        // exchanged again; recorded trigger times are kept.
        usedMinerals.Clear();
    }
    /// <summary>
    /// 知识岛资源岛兑换站检测到金色矿物
    /// </summary>
    /// <param name="mineralID"></param>
    /// <param name="robotID"></param>
    public void OnGoldMineralPoint(int mineralID, int robotID)
    {
        // Drops senders that are not exchange-station robots and minerals already used; on success
        // the trigger time that IsMineralAvaliable checks has already been stamped.
        if (!PreCheckMineralID(mineralID, robotID))
            return;
        int _teamId = RobotManager.GetTeamId(robotID);
        // A team with no station entry is ignored, although the mineral's trigger time was already
        // recorded.
        if (exchangeStations.ContainsKey(_teamId))
            exchangeStations[_teamId].RfidTriggerProcess(mineralID, MineralType.Gold);

    }

    /// <summary>
    /// 知识岛资源岛兑换站检测到银色矿物
    /// </summary>
    /// <param name="mineralID"></param>
    /// <param name="robotID"></param>
    public void OnSilverMineralPoint(int mineralID, int robotID)
    {
        if (!PreCheckMineralID(mineralID, robotID))
            return;
        int _teamId = RobotManager.GetTeamId(robotID);
        if (exchangeStations.ContainsKey(_teamId))
            exchangeStations[_teamId].RfidTriggerProcess(mineralID, MineralType.Silver);
    }


    /// <summary>
    /// 检测矿物是否有效
    /// </summary>
    /// <param name="mineralID">矿物块ID</param>
    /// <param name="robotID">机器人ID</param>
    bool PreCheckMineralID(int mineralID, int robotID)
    {
        // Only robots of the exchange-station type 65 may report minerals; the m_data.robots
        // lookup expects robotID to be present there.
        if (m_data.robots[robotID].type != exchangeStationRobotType)
            return false;
        if (IsMineralUsed(mineralID))
        {
            Shell.LogInfo_Game(LogType.Log_Env, robotID, "矿石[{0}]已被使用。", mineralID);
            return false;
        }
        // Each accepted hit restamps the time, so scanning the same mineral again restarts its
        // exchange window.
        mineralRfidTriggerTime[mineralID] = m_data.passTime;
        return true;
    }
    /// <summary>
    /// 矿物块是否被使用
    /// </summary>
    /// <param name="mineralID"></param>
    /// <returns></returns>
    bool IsMineralUsed(int mineralID)
    {
        if (usedMinerals.Contains(mineralID))
            return true;
        return false;
    }
    /// <summary>
    /// 设置矿物块被使用
    /// </summary>
    /// <param name="mineralID"></param>
    public void SetMineralUsed(int mineralID)
    {
        // Adding only when absent keeps duplicates out, so the list grows by at most one entry per
        // mineral between clears.
        if (!usedMinerals.Contains(mineralID))
        {
            usedMinerals.Add(mineralID);
        }
    }
    /// <summary>
    /// 获取矿物块RFID触发时间
    /// </summary>
    /// <returns>
    /// 触发时间
    /// 如果没有找到，则返回-1
    /// </returns>
    float GetMineralRfidTriggerTime(int mineralID)
    {
        if (mineralRfidTriggerTime.ContainsKey(mineralID))
        {
            return mineralRfidTriggerTime[mineralID];
        }
        // IsMineralAvaliable treats this negative result as "never triggered".
        return -1f;
    }
    /// <summary>
    /// 检测矿物是否有效
    /// </summary>
    /// <param name="mineralID">矿物ID</param>
    /// <returns></returns>
    public bool IsMineralAvaliable(int mineralID)
    {
        if (IsMineralUsed(mineralID))
        {
            Shell.LogInfo_Game(LogType.Log_Env, 0, "矿石{0}已被使用，不可用", mineralID);
            return false;
        }
        // With timeInterval 3, a mineral stamped at 10.0 passes at 12.5 (2.5 <= 3) and times out
        // at 13.5 (3.5 > 3); a mineral with no stamp returns false without a log.
        float _triggerTime = GetMineralRfidTriggerTime(mineralID);
        if (_triggerTime >= 0)
        {
            float _currentTimeStamp = m_data.passTime;
            float _interval = _currentTimeStamp - _triggerTime;
            if (_interval <= timeInterval)
            {
                return true;
            }
            else
            {
                Shell.LogInfo_Game(LogType.Log_Env, 0, "矿石{0}兑换超时", mineralID);
                return false;
            }
        }
        return false;
    }
    /// <summary>
    /// 矿石信息同步
    /// </summary>
    private void MieralInfoSync()
    {
        // One message carries, for each side, the connection flag, the gold and silver counts and
        // DP1 inputs 0 and 1 of the station module, and is posted to all clients.
        MineralInfoSync msg = new MineralInfoSync();
        {
            ExchangeStationEnvRobot env = exchangeStations[1];
            // The connection flag comes from the data manager's entry under the station ID; every
            // count is narrowed to a byte.
            msg.isRedConnect = (byte)(m_data.robots[redExchangeStationID].m_robotStateMachine.CONNCETSTATE ? 1 : 0);
            msg.redGoldCount = (byte)env.GoldMineralCount;
            msg.redSilverCount = (byte)env.SilverMineralCount;
            msg.redInfraredState = new byte[2];
            msg.redInfraredState[0] = EnvDevicesRobotManager.Instance.GetDP1IOVal(0, (byte)redExchangeStationID, (byte)env.ModuleID);
            msg.redInfraredState[1] = EnvDevicesRobotManager.Instance.GetDP1IOVal(1, (byte)redExchangeStationID, (byte)env.ModuleID);

        }
        {
            ExchangeStationEnvRobot env = exchangeStations[2];
            msg.isBlueConnect = (byte)(m_data.robots[blueExchangeStationID].m_robotStateMachine.CONNCETSTATE ? 1 : 0);
            msg.blueGoldCount = (byte)env.GoldMineralCount;
            msg.blueSilverCount = (byte)env.SilverMineralCount;
            msg.blueInfraredState = new byte[2];
            msg.blueInfraredState[0] = EnvDevicesRobotManager.Instance.GetDP1IOVal(0, (byte)blueExchangeStationID, (byte)env.ModuleID);
            msg.blueInfraredState[1] = EnvDevicesRobotManager.Instance.GetDP1IOVal(1, (byte)blueExchangeStationID, (byte)env.ModuleID);
        }

        PostProto(ProtoDef.MineralInfoSync, msg, UserID.CLIENTS_ALL);
    }
    #endregion
}
