/// <summary>
/// Holds one robot's connection, join, survival and fault flags and reports them to every client.
/// Each setter compares the new value with the cached one and, only on a change, calls
/// UpdateRobotStatus, which posts a RobotStatusNotify built from all the flags. While DataManager
/// progress is 5 or 6, a connection change does not alter the join state, and
/// ManualUpdateRtMachineByGameProgress later copies the connection state into it. Leaving the
/// joined state clears the WiFi, module, battery and survival flags. Survival changes also post
/// light-effect and revive events for the robot's userid.
/// </summary>
public class RobotStatusMachine : GameServiceObject {

    /// <summary>
    /// Robot whose userid and type go into events, and whose curhp is set to 0 at start and
    /// whenever it is not joined.
    /// </summary>
    private RobotData m_rdata;
    private DataManager m_data;

    // Cache for robot status in Real-Time
    // 将其写入入自己的状态机
    private bool m_connState;   // 通信连接信号
    private bool m_joinState;   // 1 入场标志 2 比赛入场标志
    private bool m_survivalState; // true 存活; false 死亡
    private int m_deathSubState;    // 死亡状态下的子状态 (死亡，未在复活区 => 死亡，在复活区 ->> 可复活
    private bool m_wifiWeak;    // WiFi状态 true 表示故障
    private bool m_moduleOnline;    // 是否显示在线
    private bool m_batteryLow;  // 电量低
    private bool m_idConflict;  // id冲突

    private bool m_shootPowerUp;    // 发射机构上电

    public bool CONNCETSTATE {
        get { return m_connState; }
    }

    public bool JOINSTATE {
        get { return m_joinState; }
    }

    public bool SURVIVALSTATE {
        get { return m_survivalState; }
    }

    public int DEATHSUBSTATE {
        get { return m_deathSubState; }
        // This setter, like those of WIFIWeak, MODULEONLINE and BATTERYLOW, writes the field
        // without notifying clients, so they see the value only with the next status that is sent.
        set { m_deathSubState = value; }
    }

    public bool WIFIWeak {
        get { return m_wifiWeak; }
        set {
            m_wifiWeak = value;
        }
    }

    public bool MODULEONLINE {
        get { return m_moduleOnline; }
        set {
            m_moduleOnline = value;
        }
    }

    public bool BATTERYLOW {
        get { return m_batteryLow; }
        set {
            m_batteryLow = value;
        }
    }

    public bool IDCONFLICT {
        get { return m_idConflict; }
    }

    public bool ShootPowerUp
    {
        get { return m_shootPowerUp; }
    }

    public RobotStatusMachine(RobotData _robotdata) {
        m_rdata = _robotdata;
        m_data = DataManager.Instance;
    }

    public override void Start() {
        InitialState();
    }

    /// <summary>
    /// Start sets these defaults, while the WiFi, module, battery, id-conflict and death-substate
    /// fields keep whatever values they had.
    /// </summary>
    private void InitialState() {
        m_connState = false;
        m_joinState = false;
        m_survivalState = false;
        m_shootPowerUp = true;
        m_rdata.curhp = 0;
    }

    //新增机器人入场退场处理
    public void ManualUpdateRtMachineByGameProgress()
    {
        bool bKeepState = false;
        //比赛流程在进行中状态同步物理机器人的状态机
        if (m_data.progress == 5 ||
           m_data.progress == 6)
            bKeepState = true;

        // Catches up a change held back during progress 5 or 6. For example,
        // SetConnectionState(false) at progress 5 leaves join true, and the first call here at
        // another progress sets it false, clears the fault flags and notifies.
        if (!bKeepState && m_connState != m_joinState)
        {
            m_joinState = m_connState;
            if (!m_joinState)
            {
                m_wifiWeak = false;
                m_moduleOnline = false;
                m_batteryLow = false;
                m_survivalState = false;
            }
            UpdateRobotStatus();
        }
    }

    // 点击链接物理机器人的按钮之后第一时间更新game state里的内容
    public void SetConnectionState(bool isConnected) {
        // A repeated value returns at once, so no notification is sent.
        if (m_connState == isConnected) return;
        m_connState = isConnected;
        bool keepstate = false;
        if (m_data.progress == 5 ||
            m_data.progress == 6)
        {
            keepstate = true;
        }
        // 这里面的内容可以加入进游戏事件里，作为normal状态，但是这种状态
        // 属于优先级较低，可以根据游戏状态改变的
        if (keepstate)
        {
            // 这里发送日志提示
            Shell.LogWarning_Game(LogType.Log_GameProc, 0, "InBattle"); // zh-cn: 比赛中
        }
        else
        {
            m_joinState = m_connState;
        }

        // When join is still true because progress is 5 or 6, the flags are kept, yet the new
        // connection state is still sent.
        if (!m_joinState)
        {
            m_wifiWeak = false;
            m_moduleOnline = false;
            m_batteryLow = false;
            m_survivalState = false;
        }
        // 同步Client
        UpdateRobotStatus();
    }


    public void SetRobotSurvivalState(bool isSurvival) {
        // Outside the joined state the survival state is left alone, and only an hp above 0 is set
        // to 0.
        if (m_joinState) {  // 需要处于入场状态下才生效
            if (m_survivalState == isSurvival) return;
            m_survivalState = isSurvival;
            if (m_survivalState)
                m_deathSubState = 0;    // 强制置为复活前的状态
            SetLightMaskBySurvivalState(m_survivalState);
            UpdateRobotStatus();
        }
        else
        {
            if (m_rdata.curhp > 0)
            {
                m_rdata.curhp = 0;
            }
        }

    }

    /// <summary>
    /// Alive clears three death light effects and posts a revive event. Dead turns on DeathAlready,
    /// and also DeathByServer but only for robot type 4 or 5.
    /// </summary>
    private void SetLightMaskBySurvivalState(bool _survivalstate) {
        if (_survivalstate) {   // 存活
            // 清除死亡特征
            PostEvent(ServiceID.Game, new LightEffectEvent(m_rdata.userid, LightEffetEnum.DeathAlready, false));
            PostEvent(ServiceID.Game, new LightEffectEvent(m_rdata.userid, LightEffetEnum.DeathByServer, false));
            PostEvent(ServiceID.Game, new LightEffectEvent(m_rdata.userid, LightEffetEnum.RtReliving, false));
            // 强制刷一次复活
            ResurgenceLocEvent resurgenceLocEvent = new ResurgenceLocEvent()
            {
                recoverType = 2,
                occupied = 2,
                robotID = (byte)m_rdata.userid
            };
            PostEvent(ServiceID.Game, resurgenceLocEvent);

        }
        else {  // 死亡
            PostEvent(ServiceID.Game, new LightEffectEvent(m_rdata.userid, LightEffetEnum.DeathAlready, true));
            if (m_rdata.type == 4 || m_rdata.type == 5) {
                PostEvent(ServiceID.Game, new LightEffectEvent(m_rdata.userid, LightEffetEnum.DeathByServer, true));
            }
        }
    }

    public void SetSubStateInDeath(int substate) {  // 设置子状态
        // Death substates are only taken while the robot is dead.
        if (m_survivalState) return;
        if (substate != m_deathSubState) { 
            m_deathSubState = substate;
            UpdateRobotStatus();
        }
    }

    public void SetRobotWifiWeak(bool isWeak) {     // wifi状态转变
        if (m_wifiWeak != isWeak) {
            m_wifiWeak = isWeak;
            UpdateRobotStatus();
        }
    }

    public void SetRobotModuleOnline(bool bOnline) {
        if (m_moduleOnline != bOnline) {
            m_moduleOnline = bOnline;
            UpdateRobotStatus();
        }
    }

    public void SetRobotBatteryLow(bool isLow) {    // Battery转变
        if (m_batteryLow != isLow) {
            m_batteryLow = isLow;
            UpdateRobotStatus();
        }
    }

    public void SetRobotIdConflict(bool isConflict) {
        if (m_idConflict != isConflict) {
            m_idConflict = isConflict;
            UpdateRobotStatus();
        }
    }

    public void UpdateRobotStatus() {
        SendRobotStatusProto();
    }

    private void SendRobotStatusProto() {
        RobotStatusNotify p = new RobotStatusNotify();
        p.robotUserId = m_rdata.userid;
        p.connState = m_connState;
        p.joinState = m_joinState;
        p.moduleOnline = m_moduleOnline;
        p.survivalState = m_survivalState;
        p.deathSubState = m_deathSubState;
        p.idConflict = m_idConflict;
        p.batteryLow = m_batteryLow;
        p.wifiWeak = m_wifiWeak;
        // Sent to all clients with every flag, so one change resends the full status.
        PostProto(ProtoDef.RobotStatusNotifiy, p, UserID.CLIENTS_ALL);
    }

    /// <summary>
    /// Shooter power is not part of RobotStatusNotify, so this change is only cached and nothing is
    /// sent.
    /// </summary>
    public void SetShootPowerUpState(bool isshooterpoweron)
    {
        if (m_shootPowerUp != isshooterpoweron)
        {
            m_shootPowerUp = isshooterpoweron;
        }
    }
}
