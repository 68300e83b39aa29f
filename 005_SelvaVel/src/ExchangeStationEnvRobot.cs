/*
 * Drives an exchange station robot: RfidTriggerProcess records a mineral with its trigger time and
 * kind, and infrared IO trigger events store per-IO values; once every monitored IO reads the
 * configured trigger value, the earliest still-available recorded mineral is exchanged for team
 * coins, counted, announced and marked used. Start loads the IO configuration and sets m_data and
 * the manager that the handlers and RfidTriggerProcess use, so it must run first. Update polls the
 * board each frame to warn about IOs held triggered too long. Every game-stage notification clears
 * pending minerals and reconfigures the two IOCtrLight lights.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One instance per exchange-station robot; every board call uses moduleID, which stays 0 in this
/// class.
/// </summary>
internal class ExchangeStationEnvRobot : EnvDeviceXRobot
{
    private ExchangeStationManager m_exchangeManger;
    //IO监控报警相关
    private int moduleID = 0;
    /// <summary>
    /// Configured IO numbers to watch, deduplicated in LoadConfigData.
    /// </summary>
    private List<byte> monitorIOs = new List<byte>();
    /// <summary>
    /// The IO value that counts as triggered; 1 - monitorIOState is treated as idle, and any other
    /// reading is ignored by the polling check.
    /// </summary>
    private int monitorIOState = 0;
    /// <summary>
    /// Last value reported per monitored IO by trigger events; seeded to the idle value so no
    /// exchange happens before every IO has reported triggered.
    /// </summary>
    private Dictionary<byte, byte> monitorIOStates = new Dictionary<byte, byte>();
    /// <summary>
    /// How long an IO may stay triggered before warnings, in m_data.passTime units; overwritten
    /// from config in Start.
    /// </summary>
    private float errorTime = 1;

    /// <summary>
    /// Pending minerals: ID to the m_data.passTime of its latest RFID report; entries leave when
    /// exchanged, rejected, or at any stage notification.
    /// </summary>
    private Dictionary<int, float> mineralTriggerTime = new Dictionary<int, float>();
    /// <summary>
    /// Mineral IDs reported as gold; they stay after an exchange until the next stage notification,
    /// and AddCoins consults them to choose the reward.
    /// </summary>
    private List<int> goldMineralList = new List<int>();
    private List<int> silverMineralList = new List<int>();

    private int envRobotType;
    private int envRobotID;
    /// <summary>
    /// Exchanges done by this station since the last Rune or Mineral stage notification; written
    /// into the team info after each exchange.
    /// </summary>
    private int goldMineralCount;
    private int silverMineralCount;
    public int ModuleID { get { return moduleID; } }
    public int GoldMineralCount { get { return goldMineralCount; } }
    public int SilverMineralCount { get { return silverMineralCount; } }

    /// <summary>
    /// Per IO, the passTime at which the polling check first saw it triggered; removed as soon as
    /// it reads idle.
    /// </summary>
    private Dictionary<int, float> ioMonitorStateStartTime = new Dictionary<int, float>(); //每个IO异常的时间

    /// <summary>
    /// lightR is flashed on a successful exchange and lightRfid on an RFID report; both are
    /// reconfigured on stage changes.
    /// </summary>
    private IOCtrLight lightR = new IOCtrLight();
    private IOCtrLight lightRfid = new IOCtrLight();

    /// <summary>
    /// Accumulates GameService.deltaTime to throttle warnings; shared by all IOs, so it grows once
    /// per Update for each IO already past its first triggered reading.
    /// </summary>
    private float infraredErrorLogPrintCtr = 0;

    public ExchangeStationEnvRobot(int id, int type, int level) :
        base(id, type, level)
    {
        envRobotType = type;
        envRobotID = id;
        // Registers this ID in the shared list only once, so a second instance with the same ID
        // adds no duplicate.
        if (!RobotManager.Instance.envDeviceRobotID.Contains(envRobotID))
        {
            RobotManager.Instance.envDeviceRobotID.Add(envRobotID);
        }
    }

    public override void Start()
    {
        base.Start();

        // Config is loaded before the handlers are registered, so monitorIOs and monitorIOStates
        // are filled when the first trigger event arrives.
        LoadConfigData();

        m_data = DataManager.Instance;
        m_exchangeManger = ExchangeStationManager.Instance;

        //监听IO触发的事件
        AddEvent(EventDef.IOCtrTriggerEvent, OnInfraredDetected);
        //监听游戏子状态
        AddEvent(EventDef.NotifyGameProgress, OnNotifyGameProgress);
        AddEvent(ProtoDef.ConfigTabReq, OnConfigTabReq);


        // These same parameters are reapplied in OnNotifyGameProgress for the ready, prepare and
        // finish stages.
        lightR.SetIOCtrLight(FrequenceLight.frq2, 2, envRobotID, moduleID, 2, 0, 1);  //红外灯常亮
        lightRfid.SetIOCtrLight(FrequenceLight.frq1, 0.5f, envRobotID, moduleID, 2, 1, 0);   //报警灯初始熄灭
    }

    public override void Update()
    {
        base.Update();
        CheckMonitorIOError();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        RemoveEvent(EventDef.IOCtrTriggerEvent, OnInfraredDetected);
        RemoveEvent(EventDef.NotifyGameProgress, OnNotifyGameProgress);
        RemoveEvent(ProtoDef.ConfigTabReq, OnConfigTabReq);
    }


    /**
    * ###############################IO监控相关函数跟处理######################
    */

    //监控IO异常(持续触发检测)
    private void CheckMonitorIOError()
    {
        // Nothing is polled while the robot is disconnected, but ioMonitorStateStartTime keeps its
        // entries, so a duration continues from the old start after reconnect.
        if (!RobotManager.Instance.IsRobotConnected(envRobotID)) return;

        //根据环境机器人ID跟链条ID获取IO板DP-1的IO状态
        foreach (var item in monitorIOs)
        {
            byte dp1IOState = EnvDevicesRobotManager.Instance.GetDP1IOVal((byte)item, (byte)envRobotID, (byte)moduleID);
            // With monitorIOState 1, a reading of 0 is idle and 1 triggered; a value other than 0
            // or 1 matches neither branch and leaves the record unchanged.
            if (dp1IOState == (1 - monitorIOState))
            {
                //未触发，取消记录当前时间
                if (ioMonitorStateStartTime.ContainsKey((int)item))
                {
                    ioMonitorStateStartTime.Remove((int)item);
                }
            }
            else if (dp1IOState == monitorIOState)
            {
                //第一次触发 记录当前时间
                if (!ioMonitorStateStartTime.ContainsKey((int)item))
                {
                    // The first triggered reading only stores the start; the duration is checked
                    // from the next poll on.
                    ioMonitorStateStartTime[(int)item] = m_data.passTime;
                    continue;
                }

                //判断触发持续时间，大于阈值报警
                float deltaTime = Math.Abs(ioMonitorStateStartTime[(int)item] - m_data.passTime);
                infraredErrorLogPrintCtr += GameService.deltaTime;
                // With errorTime 1 and a first trigger at passTime 10, a poll at 11.2 gives 1.2
                // and qualifies for a warning.
                if (deltaTime >= errorTime)
                {
                    if (infraredErrorLogPrintCtr >= 3)
                    {
                        // At most one warning per 3 accumulated units; subtracting instead of
                        // zeroing keeps the remainder, e.g. 3.4 leaves 0.4.
                        infraredErrorLogPrintCtr = infraredErrorLogPrintCtr - 3;
                        Shell.LogWarning_Debug(LogType.Log_Env, envRobotID, "[警告]：{0}号兑换站IO{1}异常，已持续触发{2}秒", Shell.ConverRobotIdToName(envRobotID), item, deltaTime);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Copies station config into fields; monitorIOs only grows without duplicates, and
    /// monitorIOStates seeds each new IO to idle without overwriting existing entries.
    /// </summary>
    private void LoadConfigData()
    {
        monitorIOState = ExchangeStationConfig.MonitorIOState;
        errorTime = ExchangeStationConfig.ErrorTime;
        foreach (var monitor in ExchangeStationConfig.MonitorIOs)
        {
            if (!monitorIOs.Contains(monitor))
                monitorIOs.Add(monitor);
        }

        foreach (var item in monitorIOs)
        {
            if (!monitorIOStates.ContainsKey(item))
            {
                monitorIOStates[item] = (byte)(1 - monitorIOState);
            }
        }
        
    }

    /// <summary>
    /// Puts each monitored IO into trigger mode and the DP1 port into input mode; reached through
    /// OnConfigTabReq, so it reruns whenever a matching config request arrives.
    /// </summary>
    private void InitIOCtr()
    {
        byte param3;
        byte proState = 1;
        //设置为IO触发模式
        foreach (var item in monitorIOs)
        {
            EnvDevicesRobotManager.Instance.SetDP1IOIsTrigger(proState, (byte)envRobotID, (byte)moduleID, (byte)item, false);
            string retStr = string.Format("{0}兑换站设置{1}号IO控制板DP1-IO{2}为触发模式", Shell.ConverRobotIdToName(envRobotID), moduleID, item);
            Shell.LogInfo_Debug(LogType.Log_Env, envRobotID, retStr);
        }

        //设置DP1接口IO端口为输入输出状态，输入还是输出方便控制--灯控制  IO控制板DP1为输入
        param3 = 0; //index ,必须要0
        EnvDevicesRobotManager.Instance.SetDP1OutOrIn((byte)param3, (byte)envRobotID, (byte)moduleID, true);
        string retStr1 = string.Format("{0}兑换站设置{1}号IO控制板DP1为输入模式。", Shell.ConverRobotIdToName(envRobotID), moduleID);
        Shell.LogInfo_Debug(LogType.Log_Env, envRobotID, retStr1);
    }

    /*
    * ##############################灯光控制通信函数######################
    */
    private void OnConfigTabReq(RecvProtoEvent ev)
    {
        // Acts only when the request comes from this robot ID and that robot's type equals the one
        // given at construction; the robots lookup runs only after the ID check passes.
        if (ev.userid == envRobotID &&
           RobotManager.Instance.robots[ev.userid].GetRobotType() == envRobotType)
        {
            InitIOCtr();
            
            // After the board is reinitialized, both lights resend their settings via
            // RetrySetIOCtrLight.
            lightR.RetrySetIOCtrLight();
            lightRfid.RetrySetIOCtrLight();
        }
    }

    /**
    * ##############################逻辑处理函数######################
    */

    //监听游戏子状态
    private void OnNotifyGameProgress(NotifyGameProgressEvent ev)
    {
        // Every progress notification, whatever the stage, drops pending minerals and their
        // gold/silver classification, so an RFID report from before a stage change cannot be
        // exchanged after it.
        mineralTriggerTime.Clear();
        goldMineralList.Clear();
        silverMineralList.Clear();
        
        if (ev.progress == GameProgess.ReadyStage || ev.progress == GameProgess.PrepareStage)
        {
            // Ready, prepare and finish stages reapply the Start parameters, then CloseFrqCtr and
            // OpenLight on lightR and CloseLight on lightRfid.
            lightR.SetIOCtrLight(FrequenceLight.frq2, 2, envRobotID, moduleID, 2, 0, 1);
            lightR.CloseFrqCtr();
            lightR.OpenLight();

            lightRfid.SetIOCtrLight(FrequenceLight.frq1, 0.5f, envRobotID, moduleID, 2, 1, 0);
            lightRfid.CloseLight();

        }
        if (ev.progress == GameProgess.RuneStage ||
            ev.progress == GameProgess.MineralStage)
        {
            lightR.CloseFrqCtr();
            lightR.OpenLight();

            lightRfid.CloseLight();

            // Counts restart only on Rune or Mineral stage notifications; ready, prepare or finish
            // notifications leave them.
            goldMineralCount = 0;
            silverMineralCount = 0;
        }
        if (ev.progress == GameProgess.FinishStage)
        {
            lightR.SetIOCtrLight(FrequenceLight.frq2, 2, envRobotID, moduleID, 2, 0, 1);
            lightR.CloseFrqCtr();
            lightR.OpenLight();

            lightRfid.SetIOCtrLight(FrequenceLight.frq1, 0.5f, envRobotID, moduleID, 2, 1, 0);
            lightRfid.CloseLight();
        }
    }

    //RFID报警
    public void RfidTriggerProcess(int mineralID, MineralType minrealType)
    {
        //记录触发时间
        mineralTriggerTime[mineralID] = m_data.passTime;

        //区分金银矿
        if (minrealType == MineralType.Gold && !goldMineralList.Contains(mineralID))
        {
            // A repeated report overwrites the trigger time, moving the mineral later in
            // CheckMineralAvaliable's order, while list membership is not duplicated.
            goldMineralList.Add(mineralID);
        }
        // Kinds other than Gold and Silver are timed but enter neither list, so AddCoins awards
        // nothing for them.
        if (minrealType == MineralType.Silver && !silverMineralList.Contains(mineralID))
        {
            silverMineralList.Add(mineralID);
        }
        // lightRfid flashes with followState false; lightR is flashed with true only on an
        // exchange.
        LightFlash(lightRfid, false);
        string retErrorStr = string.Format("{0}兑换站, rfid检测到矿石ID{1},时间{2}", Shell.ConverRobotIdToName(envRobotID), mineralID, m_data.passTime);
        Shell.LogInfo_Debug(LogType.Log_Env, envRobotID, retErrorStr);
    }

    //透传IO控制服务器上传的状态
    public void OnInfraredDetected(IOCtrTriggerEvent ev)
    {
        // Events for other robots or unmonitored IOs are dropped before any state is stored.
        if (ev.robotID != envRobotID) return;
        if (!monitorIOs.Contains(ev.ioNum)) return;

        //记录IO状态
        monitorIOStates[ev.ioNum] = ev.afterVal;

        string retErrorStr = string.Format("{0}兑换站, 红外{1}触发, {2}=>{3}",Shell.ConverRobotIdToName(envRobotID), ev.ioNum, ev.beforeVal, ev.afterVal);
        Shell.LogInfo_Debug(LogType.Log_Env, envRobotID, retErrorStr);

        // Each accepted IO change retries the exchange, so it happens on the event that brings the
        // last IO to the triggered value.
        ExchangeCoisProcess();

    }

    private void ExchangeCoisProcess()
    {
        if (!CheckIOStatesReady())
            return;

        int mineralID = CheckMineralAvaliable();
        // -1 means no recorded mineral is available; then no coins are added and lightR does not
        // flash.
        if (mineralID != -1)
        {
            AddCoins(mineralID);
            LightFlash(lightR, true);
        }
    }

    //判断红外是否都触发了
    private bool CheckIOStatesReady()
    {
        // An empty monitorIOStates, with no configured IOs, counts as ready.
        foreach (var item in monitorIOStates)
        {
            if (item.Value != monitorIOState)
                return false;
        }
        return true;
    }

    //检查是否存在可兑换矿石
    private int CheckMineralAvaliable()
    {
        //ID支持负数
        int mineralID = -1;
        // -1 is the none result, which AddCoins also rejects.
        if (mineralTriggerTime.Count() == 0)
            return mineralID;

        //按时间排序
        var kvList = mineralTriggerTime.ToList();
        // Sorting a copy by trigger time lets the loop remove rejected entries from
        // mineralTriggerTime without changing the sequence it enumerates; e.g. times {7: 12.0, 3:
        // 10.5} are tried as 3, then 7.
        kvList.Sort((pair1, pair2) => pair1.Value.CompareTo(pair2.Value));

        //依次检查每个矿石状态
        foreach (var kv in kvList)
        {
            ///最早触发的矿石可能状态不对导致失败，舍弃该矿石
            if (!m_exchangeManger.IsMineralAvaliable(kv.Key))
            {
                // A rejected mineral is dropped for good and the next-earliest one is tried.
                mineralTriggerTime.Remove(kv.Key);
                Shell.LogWarning_Game(LogType.Log_Env, envRobotID, "红外触发=>矿石{0}兑换失败!", kv.Key);
            }
            else
            {
                mineralID = kv.Key;
                break;
            }
        }
        return mineralID;
    }

    //如果可以兑换进行兑换操作
    private void AddCoins(int mineralID)
    {
        if (mineralID < 0)
            return;

        TeamID team = (TeamID)RobotManager.GetTeamId(envRobotID);
        int teamNum = (int)team;
        // A robot with team number 0 gets nothing; otherwise teamInfo is indexed by team number
        // minus one.
        if (teamNum == 0) return;

        // The gold and silver checks are independent; an ID in neither list awards no coins yet is
        // still marked used below.
        if (goldMineralList.Contains(mineralID))
        {
            int coinsValue = m_exchangeManger.GoldMineralValue;
            经济系统_管理器.Instance.AddTeamGold(team, coinsValue,CoinsChangeReason.GoldMineral, mineralID);

            // This is the station's own count, and it is written over the team's glod_mineral_cnt
            // after the notify.
            goldMineralCount++;
            Shell.LogSuc_Game(LogType.Log_GameProc, envRobotID, "{0}兑换站金矿石ID{1}兑换{2}金币, 全队累计兑换{3}个金矿石。", Shell.ConverRobotIdToName(envRobotID), mineralID, coinsValue, goldMineralCount);
            if(team == TeamID.Red)MessageManager.SendGreen("红方成功兑换金矿石，获得300金币", UserID.PLAYER_CLIENTS_RED_ALL);
            if(team == TeamID.Blue)MessageManager.SendGreen("蓝方成功兑换金矿石，获得300金币", UserID.PLAYER_CLIENTS_BLUE_ALL);

            //兑换矿石通知
            MineralExchangeNotify((byte)team,1,coinsValue);

            m_data.teamInfo[teamNum - 1].glod_mineral_cnt = goldMineralCount;
        }
        if(silverMineralList.Contains(mineralID))
        {
            int coinsValue = m_exchangeManger.SilverMineralValue;
            经济系统_管理器.Instance.AddTeamGold(team, coinsValue, CoinsChangeReason.SilverMineral,mineralID);

            silverMineralCount++;
            Shell.LogSuc_Game(LogType.Log_GameProc, envRobotID, "{0}兑换站银矿石ID{1}兑换{2}金币, 全队累计兑换{3}银矿石。", Shell.ConverRobotIdToName(envRobotID), mineralID, coinsValue, silverMineralCount);
            if (team == TeamID.Red)MessageManager.SendGreen("红方成功兑换银矿石，获得100金币", UserID.PLAYER_CLIENTS_RED_ALL);
            if (team == TeamID.Blue)MessageManager.SendGreen("蓝方成功兑换银矿石，获得100币", UserID.PLAYER_CLIENTS_BLUE_ALL);

            //兑换矿石通知
            MineralExchangeNotify((byte)team, 2, coinsValue);

            m_data.teamInfo[teamNum - 1].silver_mineral_cnt = silverMineralCount;
        }

        //记录首次兑换矿石时间
        if (m_data.progress == GameProgess.RuneStage || m_data.progress == GameProgess.MineralStage)
        {
            // first_exchange_time below 1 is read as unset, so only the first exchange during a
            // Rune or Mineral stage records it; an exchange at passTime under 1 leaves it still
            // unset.
            if (m_data.teamInfo[teamNum - 1].first_exchange_time < 1)
            {
                m_data.teamInfo[teamNum - 1].first_exchange_time = m_data.passTime;
                Shell.LogSuc_Game(LogType.Log_GameProc, envRobotID, "{0}兑换站首次兑换，时间{1}s。", Shell.ConverRobotIdToName(envRobotID), m_data.passTime);
            }
        }

        // Marking the mineral used in the manager and removing it locally keeps later checks from
        // offering it again.
        m_exchangeManger.SetMineralUsed(mineralID);
        mineralTriggerTime.Remove(mineralID);
    }

    //矿石兑换通知
    private void MineralExchangeNotify(byte teamId, byte type, int value)
    {
        MineralExchangeNotify msg = new MineralExchangeNotify();
        msg.teamId = teamId;
        msg.mineralType = type;
        msg.value = value;
        // Type byte 1 is gold and 2 silver, as passed by AddCoins.
        PostProto(ProtoDef.MineralExchangeNotify,msg,(int)LogType.Log_GameProc);
    }

    //报警灯闪烁
    private void LightFlash(IOCtrLight light, bool followState)
    {
        light.ResetOpenContinueTime();
        light.OpenFrqCtr(followState);
    }
}
