// 发射站


using System;

public class SiloEnv : BaseEnv
{
    /// <summary>
    /// CheckMissleDoorOpen treats door_status 0 as open and 1 as closed; Start sets both statuses
    /// to 1 until the device reports.
    /// </summary>
    public SiloStatus m_silo_status;
    public MissleData m_mislle_data;

  
    /// <summary>
    /// Seconds left in the open window, set to 15 when the door is seen open.
    /// </summary>
    public float countdown_time = 0;
    /// <summary>
    /// Cooldown seconds after a close issued by CheckMissleDoorOpen, set to 15.
    /// </summary>
    public float active_countdown_time = 0;
    /// <summary>
    /// Detection window of 5 s, started by a valid launch.
    /// </summary>
    public float shoot_check_countdown_time = 0;
    public byte controlCode;
    public byte target;
    public DataManager m_data;
    /// <summary>
    /// Speeds of the first four launches in logged units, truncated to a byte.
    /// </summary>
    public byte dart_1, dart_2, dart_3, dart_4;

    /// <summary>
    /// Sequence number of the last processed launch; -1 lets the first one through.
    /// </summary>
    public long lastseqnum;

    /// <summary>
    /// Counts openings; in progress 5 an opening is accepted only while this is at most 1, which
    /// allows two per reset.
    /// </summary>
    public int opened_time_count = 0;
    public bool is_waite_open_windows = false;
    public bool is_waite_close_windows = false;
    /// <summary>
    /// false means an overspeed launch has invalidated this window. It is reset by InitSiloData
    /// and when the door opens for a new window.
    /// </summary>
    public bool is_effect = true;
    public bool is_detection_windows = false;
    /// <summary>
    /// False during the cooldown that follows an automatic close.
    /// </summary>
    public bool is_can_open = true;
    public int mislleCount = 0;
    public int mislleHittingCount = 0;
    public ushort target_change_time = 0;

    /// <summary>
    /// Each of these times stores leftTime, truncated to ushort, when the related command arrives.
    /// </summary>
    public ushort operate_launch_cmd_time = 0;
    public ushort detcet_launch_cmd_time = 0;

    private float m_time = 0;

    /// <summary>
    /// Period in seconds of the time sync packet.
    /// </summary>
    float CircleTime = 0.3f;   //每0.3S发送一次

    /// <summary>
    /// MinValue makes the first press always pass the 5-second check.
    /// </summary>
    public DateTime last_press_time = DateTime.MinValue;     //记录上次按下时间
    public SiloEnv(int envid, int envUserid, string envLabel) : base(envid, envUserid, envLabel)
    {
    }

    public override void Start()
    {
        m_data = DataManager.Instance;
        m_silo_status = new SiloStatus();
        m_silo_status.door_status = 1;
        m_silo_status.floor_status = 1;
        m_mislle_data = new MissleData();
        m_mislle_data.angle = 0;
        m_mislle_data.speed = 0;
        // The handlers cover device status, launches, game progress, connection changes and client
        // launch commands.
        AddEvent(ProtoDef.SiloStatusReq, OnSiloStatusReq);
        AddEvent(ProtoDef.MissileDataReq, OnMissileDataReq);
        AddEvent(EventDef.NotifyGameProgress, OnNotifyGameProgress);
        AddEvent(EventDef.RobotOnline, OnRobotOnline);
        AddEvent(EventDef.RobotOffline, OnRobotOffline);
        AddEvent(EventDef.EnvOnline, OnEnvOnline);

        AddEvent(ProtoDef.SiloCtrlReq, OnSiloCtrlReq);
        lastseqnum = -1;
    }
    /// <summary>
    /// Resets the counters, flags, launch records and the dedupe sequence; the door status,
    /// controlCode and target are left as they are.
    /// </summary>
    public void InitSiloData()
    {
        countdown_time = 0;
        shoot_check_countdown_time = 0;
        opened_time_count = 0;
        mislleCount = 0;
        is_can_open = true;

        countdown_time = 0;                     //窗口倒计时
        active_countdown_time = 0;              //激活倒计时
        shoot_check_countdown_time = 0;         //窗口期倒计时
        opened_time_count = 0;                  //窗口次数
        is_waite_open_windows = false;          //等待性打开窗口 
        is_waite_close_windows = false;         //等待性关闭窗口
        is_detection_windows = false;           //检测窗口
        detcet_launch_cmd_time = 0;
        is_effect = true;
        dart_1 = 0;
        dart_2 = 0;
        dart_3 = 0;
        dart_4 = 0;
        lastseqnum = -1;

        m_mislle_data = new MissleData();
        m_mislle_data.angle = 0;
        m_mislle_data.speed = 0;

        mislleHittingCount = 0;

        last_press_time = DateTime.MinValue;     //记录上次按下时间

    }

    private void OnNotifyGameProgress(NotifyGameProgressEvent ev)
    {

        // Progress 5, 1, 4 and 2 reset the silo data; the numbers are compared as given.
        if (ev.progress == 5 || ev.progress == 1 || ev.progress == 4 || ev.progress == 2  )
        {
            InitSiloData();
        }

        if(ev.progress == 6 || ev.progress == 1 || ev.progress == 2  )
        {
            // Each instance handling this event commands both silos, not only itself; command 0
            // takes the open path of ControlSilo.
            EnvManager.Instance.silo1.ControlSilo(0);
            EnvManager.Instance.silo2.ControlSilo(0);
        }

        if(ev.progress == 4 )
        {
            // Command 1 takes the close path.
            EnvManager.Instance.silo1.ControlSilo(1);
            EnvManager.Instance.silo2.ControlSilo(1);
        }
    }

    void OnMissileDataReq(RecvProtoEvent ev)
    {
        if (ev.userid == envUserid)
        {

            // The payload is stored before the duplicate check, so a repeated packet still
            // replaces the speed and angle.
            m_mislle_data = (MissleData)ev.proto;
            ProtoV1Header header = (ProtoV1Header)ev.header;

            // Only the number just before is filtered: the sequence 7, 8, 7 processes 7 twice.
            if (header.seqnum != lastseqnum)
            {
                Shell.LogInfo_Game(LogType.Log_Env, envUserid, "发射井发射飞镖 序列号为{0}", header.seqnum);
                ProcMissileDataReq();
                lastseqnum = header.seqnum;
            }
            else
            {
                Shell.LogInfo_Game(LogType.Log_Env, envUserid, "发射井飞镖发射序列号重复，已过滤 序列号为{0}", header.seqnum);
            }
        }
    }

    /// <summary>
    /// Injects a launch locally and skips the sequence-number filter.
    /// </summary>
    public void SimulatorMissileDataReq(UInt16 speed, UInt16 angle)
    {
        m_mislle_data.speed = speed;
        m_mislle_data.angle = angle;
        ProcMissileDataReq();
    }

    public void ProcMissileDataReq()
    {
        // Speed and angle arrive in tenths; the log divides them by 10.
        Shell.LogInfo_Game(LogType.Log_Env, envUserid, "发射井{0} 发射飞镖 速度为{1}，角度为{2}", envId, m_mislle_data.speed / 10f, m_mislle_data.angle / 10f);

        // Outside progress 5 a launch is only logged.
        if (m_data.progress == 5)
        {
            detcet_launch_cmd_time = (ushort)m_data.leftTime;
            // Every launch counts, valid or not, but only the first four speeds are recorded.
            mislleCount++;

            //判断是哪个井子，发送飞镖状态给上位机
            StudentInterface.Instance.SendStuMissileStatus(envUserid);

            if (mislleCount==1)
            {
                // Example: speed 175 gives 17.5, which the byte cast turns into 17.
                dart_1 = (byte)(m_mislle_data.speed / 10f);
            }else if(mislleCount == 2)
            {
                dart_2 = (byte)(m_mislle_data.speed / 10f);
            }
            else if (mislleCount == 3)
            {
                dart_3 = (byte)(m_mislle_data.speed / 10f);
            }
            else if (mislleCount == 4)
            {
                dart_4 = (byte)(m_mislle_data.speed / 10f);
            }

            // A launch while the door does not report 0 closes any detection window.
            if (m_silo_status.door_status != 0)
            {
                Shell.LogInfo_Game(LogType.Log_Env, envUserid, "发射井{0} 发射飞镖，但是飞镖门未打开", envId);
                is_detection_windows = false;
            }
            else
            {
                if (is_effect == false)
                {
                    Shell.LogInfo_Game(LogType.Log_Env, envUserid, "发射井{0} 发射飞镖，但是由于该窗口期超速 无效", envId);
                    is_detection_windows = false;
                }
                else
                {
                    // Speed 180 is 18.0 in logged units; at or below it a 5-second detection
                    // window starts, and a later valid launch restarts it.
                    if (m_mislle_data.speed <= 180)
                    {
                        shoot_check_countdown_time = 5;
                        is_detection_windows = true;
                        Shell.LogInfo_Game(LogType.Log_Env, envUserid, "发射井{0} 发射飞镖，开始5秒倒计时", envId);
                    }
                    else
                    {
                        // An overspeed launch invalidates every later launch from this silo until
                        // the next window opens or the next InitSiloData.
                        Shell.LogInfo_Game(LogType.Log_Env, envUserid, "发射井{0} 发射飞镖 超速，该窗口期发射均无效", envId);
                        is_effect = false;
                    }

                }
            }
        }
    }

    private void OnSiloStatusReq(RecvProtoEvent ev)
    {
        if (ev.userid == envUserid)
        {
            SiloStatus status = (SiloStatus)ev.proto;
            // Copies door, floor and error code from this device's status report;
            // CheckMissleDoorOpen reads door_status on the next frame.
            m_silo_status.door_status = status.door_status;
            m_silo_status.floor_status = status.floor_status;
            m_silo_status.errorcode = status.errorcode;
        }
    }

    public void ControlSilo(int cmd)
    {
        // 0 opens and any other value closes, matching SiloCtrlCmd.
        if (cmd == 0)
        {
            // Opening is refused while the post-close cooldown runs.
            if (is_can_open)
            {
                if (DataManager.Instance.progress == 5 && opened_time_count <= 1)
                {
                    // Uses wall-clock time; a press rejected within 5 s neither updates
                    // last_press_time nor uses up an opening. Example: presses at 0 s and 4 s open
                    // once, and a third press at 6 s opens again if the count allows.
                    if ((DateTime.Now - last_press_time).TotalSeconds <= 5)
                    {
                        Shell.LogInfo_Game(LogType.Log_Env, envUserid, "发射井{0}两次按下在五秒内，作为误触处理，不予响应", envId);
                        return;
                    }
                    last_press_time = DateTime.Now;

                    opened_time_count++;
                    if (cmd == 0)
                    {
                        Shell.LogInfo_Game(LogType.Log_Env, envUserid, "发射井{0} 开启", envId);
                    }
                    SiloCtrlDoor status = new SiloCtrlDoor();
                    status.cmd = (byte)cmd;
                    PostUDPReliableProto(ProtoDef.SiloDoorCtelCMD, status, envUserid);
                    // The open window starts later, when the device reports the door open.
                    is_waite_open_windows = true;
                }
                else if(DataManager.Instance.progress != 5)
                {
                    // Outside progress 5 there is no count limit or debounce, but the count still
                    // grows.
                    opened_time_count++;
                    if (cmd == 0)
                    {
                        Shell.LogInfo_Game(LogType.Log_Env, envUserid, "发射井{0} 开启", envId);
                    }
                    SiloCtrlDoor status = new SiloCtrlDoor();
                    status.cmd = (byte)cmd;
                    PostUDPReliableProto(ProtoDef.SiloDoorCtelCMD, status, envUserid);
                    is_waite_open_windows = true;
                }
                else
                {
                    Shell.LogInfo_Game(LogType.Log_Env, envUserid, "发射井{0} 开启失败，已经超过开启次数", envId);
                }
            }
            else
            {
                Shell.LogInfo_Game(LogType.Log_Env, envUserid, "发射井{0} 开启失败，飞镖发射井处于冷却期", envId);
            }
        }
        else
        {
            Shell.LogInfo_Game(LogType.Log_Env, envUserid, "发射井{0} 开始关闭", envId);
            // A close from here does not set is_waite_close_windows, so it starts no cooldown.
            is_waite_open_windows = false;
            SiloCtrlDoor status = new SiloCtrlDoor();
            status.cmd = (byte)cmd;
            PostUDPReliableProto(ProtoDef.SiloDoorCtelCMD, status, envUserid);


        }
    }
    public void CheckMissleDoorOpen()
    {
        // Four cases on door status and the pending flags, with door_status 0 as open and 1 as
        // closed.
        if (m_silo_status.door_status == 0 && is_waite_open_windows)        //开门
        {
            countdown_time = 15;
            Shell.LogInfo_Game(LogType.Log_Env, envUserid, "发射井{0} 打开完毕，开始窗口倒计时", envId);
            is_waite_open_windows = false;
            // A new window makes launches valid again after an earlier overspeed.
            is_effect = true;
        }
        else if (m_silo_status.door_status == 0 && is_waite_open_windows == false)
        {

            if(DataManager.Instance.progress == 5)
            {
                countdown_time -= GameService.deltaTime;
                if (countdown_time <= 0)
                {
                    // Adding 1 second resends the close about once per second while the door still
                    // reports open. Example: 0.01 s left and a 0.02 s frame give -0.01, send a
                    // close and leave 0.99 s until the next try.
                    countdown_time += 1;
                    SiloCtrlDoor status = new SiloCtrlDoor();
                    status.cmd = (byte)1;
                    PostUDPReliableProto(ProtoDef.SiloDoorCtelCMD, status, envUserid);
                    Shell.LogInfo_Game(LogType.Log_Env, envUserid, "发射井{0} 开始关闭", envId);
                    is_waite_close_windows = true;
                }
            }
        }
        else if (m_silo_status.door_status == 1 && is_waite_close_windows == true)         //关门
        {
            // Close confirmed: a 15-second cooldown starts, during which ControlSilo refuses to
            // open.
            active_countdown_time = 15;
            Shell.LogInfo_Game(LogType.Log_Env, envUserid, "发射井{0} 关闭完毕，开始冷却倒计时", envId);
            is_waite_close_windows = false;
            is_can_open = false;
        }
        else if (m_silo_status.door_status == 1 && is_waite_close_windows == false)
        {
            if(is_can_open == false)
            {
                // When the cooldown reaches 0, opening is allowed again.
                active_countdown_time -= GameService.deltaTime;
                if (active_countdown_time <= 0)
                {
                    is_can_open = true;
                }
            }
        }

    }

    public override void Update()
    {
        // The door and detection logic runs only while this device's status is 1 and progress is
        // 5; the time sync below runs every frame regardless.
        if (EnvManager.Instance.EnvStatusData[envUserid] == 1 && DataManager.Instance.progress == 5)
        {
            CheckMissleDoorOpen();
            UpdateMissleShootWindows();
        }

        m_time += GameService.deltaTime;
        if (m_time >= CircleTime)
        {
            // Example: 0.25 s frames give 0.25, then 0.5, which sends and leaves 0.2.
            m_time -= CircleTime;
            SendTimeCounterProto();
        }


    }

    void SendTimeCounterProto()
    {
        tTimeCounterLinkData data = default(tTimeCounterLinkData);
        // Progress and passTime are truncated to ushort.
        data.gameProgress = (UInt16)m_data.progress;
        data.passtime = (UInt16)m_data.passTime;
        PostProto(ProtoDef.SiloTimeSync, data, envUserid);
    }

    void UpdateMissleShootWindows()
    {
        if (is_detection_windows == true)
        {
            // After 5 s the detection window closes and its timer is clamped to 0.
            shoot_check_countdown_time -= GameService.deltaTime;
            if (shoot_check_countdown_time <= 0)
            {
                is_detection_windows = false;
                shoot_check_countdown_time = 0;
            }
        }
    }

    private void OnEnvOnline(EnvOnlineEvent ev)
    {
        if (ev.userid == envUserid)
        {
            SendFaSheJiaStatus();
        }
    }

    private void OnRobotOffline(RobotOfflineEvent ev)
    {
        // Any robot joining or leaving re-sends the hero link status.
        SendFaSheJiaStatus();
    }

    private void OnRobotOnline(RobotOnlineEvent ev)
    {
        SendFaSheJiaStatus();
    }

    public void SendFaSheJiaStatus()
    {

        // Device 28 reports the red hero; every other id reports the blue hero.
        if (envUserid == 28)
        {
            FaSheJiaStatus info = new FaSheJiaStatus();
            info.connectstatus = (byte)(DataManager.Instance.robots[(int)RobotId.RED_HERO].m_robotStateMachine.CONNCETSTATE ? 1 : 0);
            PostUDPReliableProto(ProtoDef.FaShaJiaStatus, info, envUserid);
        }
        else
        {
            FaSheJiaStatus info = new FaSheJiaStatus();
            info.connectstatus = (byte)(DataManager.Instance.robots[(int)RobotId.BLUE_HERO].m_robotStateMachine.CONNCETSTATE ? 1 : 0);
            PostUDPReliableProto(ProtoDef.FaShaJiaStatus, info, envUserid);
        }
    }

    private void OnSiloCtrlReq(RecvProtoEvent ev)
    {
        // Client launch commands are ignored outside progress 5.
        if (DataManager.Instance.progress != 5)
            return;
        SiloCtrlReq req = (SiloCtrlReq)ev.proto;
        // Team 1 commands apply only to device 28 and team 2 only to device 29; any other
        // combination is logged but changes nothing.
        if (req.teamid == 1 && envUserid == 28)
        {
            controlCode = req.controlCode;
            // controlCode 0 records the time of a launch command; any other value sets the target
            // and its change time.
            if (controlCode == 0)
            {
                operate_launch_cmd_time = (ushort)m_data.leftTime;
            }
            else
            {
                target = req.target;
                target_change_time = (ushort)m_data.leftTime;
            }
        }
        else if (req.teamid == 2 && envUserid == 29)
        {
            controlCode = req.controlCode;
            if (controlCode == 0)
            {
                operate_launch_cmd_time = (ushort)m_data.leftTime;
            }
            else
            {
                target = req.target;
                target_change_time = (ushort)m_data.leftTime;
            }
        }

        Shell.LogWarning_Game(LogType.Log_Env, envUserid, "收到客户端发起飞镖命令 team:{0} type:{1} target:{2}", req.teamid, req.controlCode, req.target);
    }
}
