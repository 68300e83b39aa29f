/*
 * Tracks one aircraft parking bay. In mode 0, incoming AirplanePark_Status reports set State; in
 * mode 1, an explicit call sets it. The log messages show 1 as the aircraft staying in the bay and
 * 0 as it leaving. Update turns the external keyDown_H signal into the latched isCanMakeBullet
 * flag while State is 1. OnSyncEnv broadcasts the state, the control mode, the matching aircraft
 * robot's energy and ammunition, and the last report's sys_state. A game-progress notification
 * clears everything back to mode 0 and tells the device.
 */
using System;


public class AirPortEnv : BaseEnv
{
    // 退出飞机发射舱指示灯,状态声明
    public bool keyDown_H;
    public bool isCanMakeBullet; //飞机已退出飞机发射舱
    public int State { get; private set; }

    /// <summary>
    /// Control mode sent to the device: 0 lets parking reports drive State, and 1 makes State
    /// follow SetStateAndCtrlType instead.
    /// </summary>
    public int ctrlType = 0;
    public AirPortEnv(int envid, int envUserid, string envLabel) : base(envid, envUserid, envLabel) { }
    public override void Start()
    {
        base.Start();
        keyDown_H = false;
        isCanMakeBullet = false;
        AddEvent(ProtoDef.AirplanePark_Status, OnParkingReport);
        AddEvent(EventDef.NotifyGameProgress, OnGameProgress);
    }

    public override void Update()
    {
        base.Update();
        // The flag is latched once: keyDown_H is consumed here, and within this class only
        // OnGameProgress clears isCanMakeBullet again.
        if (keyDown_H && !isCanMakeBullet && State == 1)//离开H点
        {
            keyDown_H = false;
            isCanMakeBullet = true;
        }
    }

    private AirplanePark_Status report;

    private void OnParkingReport(RecvProtoEvent ev)
    {
        if (ev.userid != envUserid)
            return;
        // Kept so OnSyncEnv can forward sys_state from the latest report for this bay; reports for
        // other user IDs are dropped above.
        report = (AirplanePark_Status)ev.proto;

        //协议解析
        if (ctrlType == 0 && State != report.work_state)
            SetAirPlaneParkState(report.work_state);
    }



    /// <summary>
    /// 设置指示灯光效
    /// </summary>
    public void SetLedEffect(UInt32 rgb)
    {
        AirPlaneParkLed cmd = new AirPlaneParkLed();
        cmd.rgb = rgb;
        PostProto(ProtoDef.AirplaneParkLedControl, cmd, envUserid);
    }



    /// <summary>
    /// The mode is sent to the device even when it is 0, but _state is applied only in mode 1, so
    /// in mode 0 the next report decides State.
    /// </summary>
    public void SetStateAndCtrlType(int _state, int _ctrlType)
    {
        ctrlType = _ctrlType;
        SendAirplanePark_SetStatus((byte)ctrlType);
        if (_ctrlType == 1)
            SetAirPlaneParkState(_state);
    }

    private void SetAirPlaneParkState(int state)
    {
        State = state;
        if (State == 0) Shell.LogWarning_Debug(LogType.Log_Other, envUserid, "飞机离开{0}", envLabel);
        if (State == 1) Shell.LogWarning_Debug(LogType.Log_Other, envUserid, "飞机停留{0}", envLabel);
    }

    public override void OnSyncEnv()
    {
        AirportSync data = new AirportSync();
        data.connect = connection;
        data.ctrlType = ctrlType;
        data.envId = envUserid;
        data.state = State;
        data.isCan = isCanMakeBullet;
        float energy;
        int shooterTime;
        int bullets;
        // All three values stay 0 when this environment has no mapped aircraft robot.
        GetAirplaneData(out energy, out shooterTime, out bullets);
        data.energy = energy;
        data.bullets = bullets;
        data.shooterTime = shooterTime;
        data.errorType = report.sys_state;

        // The same snapshot goes to every client and, in a separate post, to the site light
        // client.
        PostProto(ProtoDef.AirportSync, data, UserID.CLIENTS_ALL);
        PostProto(ProtoDef.AirportSync, data, UserID.SITELIGHT_CLIENT);

    }

    /// <summary>
    /// Any progress notification, whatever its content, returns the bay to mode 0 with no aircraft
    /// and tells the device, so reports drive State again.
    /// </summary>
    private void OnGameProgress(NotifyGameProgressEvent ev)
    {
        keyDown_H = false;
        isCanMakeBullet = false;
        State = 0;//归为手动控制飞机离开
        ctrlType = 0;
        SendAirplanePark_SetStatus(0);
    }
    #region Rough

    private void GetAirplaneData(out float energy, out int shooterTime, out int bullets)
    {
        energy = 0f;
        bullets = 0;
        shooterTime = 0;
        AirplaneRobot ap = null;
        // Only environment user IDs 24 and 25 are mapped, to robots 6 and 106, which
        // CommunicationUtility lists as the red and blue aircraft robots; any other ID yields
        // zeros.
        if (envUserid == 24)
        {
            ap = (AirplaneRobot)RobotManager.Instance.robots[6];
        }
        if (envUserid == 25)
        {
            ap = (AirplaneRobot)RobotManager.Instance.robots[106];
        }
        if (ap != null)
        {
            energy = ap.Energy;
            bullets = (int)ap.LeftShooteBullet;
            // Remaining shooting time is rounded up, so 2.1 seconds is reported as 3.
            shooterTime = (int)Math.Ceiling(ap.LeftShooteTime);
        }
    }

    private void SendAirplanePark_SetStatus(byte ctrl)
    {
        AirplanePark_SetStatus cmd = new AirplanePark_SetStatus();
        cmd.ctrl_state = ctrl;
        // This goes over the reliable UDP path, unlike the LED command, which uses PostProto.
        PostUDPReliableProto(ProtoDef.AirplanePark_SetStatus, cmd, envUserid);
    }


    #endregion


}
