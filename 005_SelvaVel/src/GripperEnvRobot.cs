/*
 * Controls a five-claw mineral gripper. Each claw has an indicator light, a button switch, a
 * photoelectric switch and a motor, reached through two IO modules of one environment device.
 * Progress events set the lights and, at progress 4, draw a random drop schedule. During progress
 * 2 and 3 the photoelectric readings in touchSwitchStates drive the lights. During progress 5,
 * MineralDropProcess walks the schedule: it flashes each claw's light and then opens the claw,
 * while SendToAROB sends the countdown. Outside progress 5, switch events close or open claws by
 * hand. InitMotor, InitLight and InitSwitch must fill the lists before any index-based method
 * runs.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using System;
using System.Collections.Generic;
using System.Linq;


public class GripperEnvRobot : EnvDeviceYRobot
{
    private int envRobotType;
    private int envRobotID;
    #region 配置
    //PWM频率，最小频率500，最大频率62500，单位Hz，保留位数为4
    private UInt16 pwmFrq = 32000;
    // 占空比:百分比*100，保留位数是4位，100% --> 10000
    private int dutyCycle = 5000;
    //开关监测状态，0 代表低电平，1 代表高电平
    private byte monitorState = 0;
    //电机运动超时保护时间
    private float safeTime = 3f;
    //矿石掉落前指示灯开始闪烁的时间
    private float preLightFlashTime = 3f;
    //矿石掉落前给OB端发送信号的时间
    private float preSendOBTime = 5f;
    //机械爪释放矿石时间（万仓准备阶段-->矿石受控：1 ~ 99）
    private List<float> releaseTime = new List<float>();
    #endregion

    /// <summary>
    /// Module 0 carries the button switches, the indicator lights and four motors; module 1 carries
    /// the photoelectric switches and the fifth motor.
    /// </summary>
    private int moduleID0 = 0;
    private int moduleID1 = 1;

    #region 实现
    //灯管理器 5个
    private List<IOCtrLight> lights = new List<IOCtrLight>();
    //5个按键开关
    private List<Switch> buttonSwitchs = new List<Switch>();
    //5个光电开关
    private List<Switch> touchSwitchs = new List<Switch>();
    //五个按键开关的当前状态
    private byte[] touchSwitchStates = new byte[5];
    //5个机械爪电机 
    private List<Motor> motors = new List<Motor>();
    //下一个掉落的矿石ID，-1表示没有掉落
    private int nextDropID = -1;
    //下一个掉落的时间，-1表示没有掉落记录
    private float nextDropTime = -1;
    //第一次掉落的时间，用于超时判断时状态异常提前结束超时监测
    private float firstDropTime = -1;
    //矿石掉落顺序队列
    private Queue<int> mineralDropOrder = new Queue<int>();
    //矿石掉落时间队列（随机掉落时间放该队列，超时保护时间为固定值）
    private Queue<float> mineralDropTime = new Queue<float>(); 
    //资源岛机械爪向OB端发送信息时间间隔
    private float snycInfoTime = 0;
    //仅在开启矿石投放倒计时灯光时发送掉落时间
    private bool sendAROBFlag = false;
    #endregion

    /// <summary>
    /// Records this device's ID in RobotManager's environment-device list, skipping the add when it
    /// is already there.
    /// </summary>
    public GripperEnvRobot(int id, int type, int level) : base(id, type, level)
    {
        envRobotType = type;
        envRobotID = id;
        if (!RobotManager.Instance.envDeviceRobotID.Contains(envRobotID))
        {
            RobotManager.Instance.envDeviceRobotID.Add(envRobotID);
        }
    }

    #region 实现
    public override void Start()
    {
    }
    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void Update()
    {
    }

    private void LoadConfigData()
    {
        // Replaces the ID passed to the constructor, so everything addressed by envRobotID
        // afterwards uses the configured value.
        envRobotID = GripperEnvRobotConfig.EnvRobotID;
        pwmFrq = GripperEnvRobotConfig.PwmFrq;
        dutyCycle = GripperEnvRobotConfig.DutyCycle;
        monitorState = GripperEnvRobotConfig.MonitorIOState;
        safeTime = GripperEnvRobotConfig.MotorSafeTime;
        preLightFlashTime = GripperEnvRobotConfig.PreLightFlashTime;
        preSendOBTime = GripperEnvRobotConfig.PreSendOBTime;
        releaseTime = GripperEnvRobotConfig.DropTimes;
    }
    /// <summary>
    /// 这里面都属于控制逻辑函数，非底层函数调用
    /// </summary>
    /// <param name="ev"></param>
    private void OnNotifyGameProgress(NotifyGameProgressEvent ev)
    {
        // Progress 1 turns every light steady on, 4 draws a new schedule and reconfigures the
        // lights, and 5 stops any flashing and leaves the lights on; other codes do nothing here.
        if (ev.progress == 1)//预备阶段点亮灯光
        {
            foreach (var light in lights)
            {
                light.OpenLight();
            }
        }
        if (ev.progress == 5)//比赛开始熄灭灯光
        {
            foreach (var light in lights)
            {
                light.CloseFrqCtr();
                light.OpenLight();
            }
        }
        if (ev.progress == 4)//自检阶段
        {
            RandomDropOrder();
            // Reconfigures all five lights for 3 Hz over 3 s with initState 1 and does not start
            // flashing; flashing begins only when a later LightFlash call opens frequency control.
            SetLight(3, 3);
            // Cleared so no countdown is sent until the new schedule reaches its pre-send window.
            sendAROBFlag = false;
        }
    }
    /// <summary>
    /// 检测矿石是否存在
    /// </summary>
    private void CheckMineralExist()
    {
        List<byte> lastStateList = new List<byte>();
        foreach (var switcher in touchSwitchs)
        {
            // The array is indexed by each switch's own IoID, which InitSwitch sets to 0..4, so
            // entries line up with the lights and motors.
            touchSwitchStates[switcher.IoID] = switcher.GetSwCurState();
        }
        LightStateOnPrepareAndSelfcheck();
    }
    /// <summary>
    /// 预备和自检阶段通过亮灭灯光指示是否检测到矿石
    /// </summary>
    private void LightStateOnPrepareAndSelfcheck()
    {
        int rollcoreProgress = m_data.progress;
        // Only progress 2 and 3 show mineral presence on the lights; in other phases the lights
        // are left to the phase handlers and the drop process.
        if (rollcoreProgress != 2 && rollcoreProgress != 3)
            return;
        for (int i = 0; i < touchSwitchStates.Length; i++)
        {
            // A reading other than monitorState, including an invalid 2, makes the claw's light
            // flash and end lit; a reading equal to monitorState stops any flash and sets the
            // light steady on.
            if (touchSwitchStates[i] != monitorState)//亮灯
            {
                LightFlash(lights[i], true);
            }
            else//灭灯
            {
                lights[i].CloseLight();
                lights[i].OpenLight();
            }
        }
    }
    /// <summary>
    /// 同步机械爪信息到服务端
    /// </summary>
    private void SyncInfoToServerUI()
    {
        GripperStateNotify msg = new GripperStateNotify();
        msg.isConnect = (byte)(m_data.robots[envRobotID].m_robotStateMachine.CONNCETSTATE ? 1 : 0);
        // isHasMinerals is 1 - reading, so 0 gives 1 and 1 gives 0, while an invalid 2 wraps to
        // 255 in the byte cast. gripperStates is 0 only when the motor was last reversed, so both
        // Forward and the initial Any report 1.
        msg.isHasMinerals = new byte[5];
        msg.gripperStates = new byte[5];
        for (int i = 0; i < 5; i++)
        {
            msg.isHasMinerals[i] = (byte)(1 - touchSwitchStates[i]);
            if (motors[i].CurState == MotorState.Reverse)
            {
                msg.gripperStates[i] = 0;
            }
            else
            {
                msg.gripperStates[i] = 1;
            }
        }
        msg.errors = new byte[5];//错误ID: 0--正常；1--上料超时错误(昨天发生)；2--下料超时错误
        for (int i = 0; i < 5; i++)
        {
            // Error 1 is set when the switch reads monitorState while the claw is released.
            if (touchSwitchStates[i] == monitorState && motors[i].CurState == MotorState.Reverse)
            {
                //有矿石但电机释放,上料超时错误
                msg.errors[i] = 1;
            }
            // The second check covers phase 5 before the first scheduled drop. While firstDropTime
            // is still -1, the comparison fails for any non-negative passTime, so the check only
            // acts once a schedule exists.
            if (m_data.progress == 5 && m_data.passTime < firstDropTime)
            {
                if (touchSwitchStates[i] != monitorState)
                {
                    //比赛开始倒计时阶段比赛还未正式开始机械爪矿石就消失了，等价于掉落超时错误
                    msg.errors[i] = 1;
                }
            }
        }
        PostProto(ProtoDef.GripperStateNotify, msg, UserID.CLIENTS_ALL);
    }
    /// <summary>
    /// 随机机械爪释放顺序
    /// mineralDropOrder：资源岛机械爪执行释放顺序----机械爪编号
    /// mineralDropTime：资源岛机械爪执行释放时间----比赛开始之后第一次释放时间设置为第一个矿石掉落时间
    /// </summary>
    private void RandomDropOrder()
    {
        // Clearing first makes each call replace the previous schedule instead of appending to it.
        mineralDropOrder.Clear();
        mineralDropTime.Clear();

        // Sorting ascending pairs the earliest release time with the first claw. releaseTime needs
        // at least five entries, because index runs 0 to 4 and a shorter list throws.
        releaseTime.Sort();
        List<string> fixRandomDropOrderId1 = new List<string>() { "24", "42" };
        List<string> fixRandomDropOrderId2 = new List<string>() { "135", "153", "315", "351", "513", "531" };
        string str = "";
        Random r = new Random();
        // Claws 2 and 4 always come first in either order, followed by a permutation of 1, 3 and
        // 5. For example "42" + "315" gives drop order 4, 2, 3, 1, 5 with times releaseTime[0] to
        // releaseTime[4].
        str += fixRandomDropOrderId1[r.Next(fixRandomDropOrderId1.Count)];
        str += fixRandomDropOrderId2[r.Next(fixRandomDropOrderId2.Count)];

        int index = 0;
        foreach (var word in str)
        {
            mineralDropOrder.Enqueue(int.Parse(word.ToString()));
            mineralDropTime.Enqueue(releaseTime[index++]);
        }
        // The first pair moves into nextDropTime and nextDropID at once, leaving four queued;
        // firstDropTime keeps the first time for the error check in SyncInfoToServerUI.
        if (mineralDropTime.Count > 0 && mineralDropOrder.Count > 0)
        {
            nextDropTime = mineralDropTime.Dequeue();
            nextDropID = mineralDropOrder.Dequeue();
            firstDropTime = nextDropTime;
        }

        Shell.LogWarning_Debug(LogType.Log_Env, envRobotID, "本局比赛矿石掉落顺序{0}", str);
    }
    /// <summary>
    /// 发送掉落时间给OB端显示倒计时
    /// </summary>
    private void SendToAROB()
    {
        // Sends only while MineralDropProcess holds the pre-send window open; time is the seconds
        // left until the drop, or -1 once it has passed.
        if (!sendAROBFlag)
            return;
        GripperReleasePreNotify msg = new GripperReleasePreNotify();
        msg.id = (byte)nextDropID;
        float interval = nextDropTime - m_data.passTime;
        msg.time = (interval >= 0) ? interval : -1;
        if (sendAROBFlag)
        {
            PostProto(ProtoDef.GripperReleasePreNotify, msg, UserID.RMAR_ALL);
        }
    }
    /// <summary>
    /// 释放矿石的逻辑过程
    /// </summary>
    private void MineralDropProcess()
    {
        // Thresholds are checked in order on every call. With preSendOBTime 5, preLightFlashTime 3
        // and nextDropTime 60, the countdown flag is set from 55 s, the claw's light flashes from
        // 57 s, and at 60 s the claw is opened.
        if (m_data.progress != 5)//比赛正式开始之后掉落
            return;
        if (m_data.passTime >= nextDropTime - preSendOBTime)
        {
            sendAROBFlag = true;//准备掉落矿石前5s实时发送时间给OB显示倒计时
        }
        if (m_data.passTime >= nextDropTime - preLightFlashTime)
        {
            // followState false makes the flash end with the light off.
            LightFlash(lights[nextDropID - 1], false);//准备掉落矿石前3s灯光快速闪烁
        }
        if (m_data.passTime >= nextDropTime)
        {
            ReleaseMineral((byte)(nextDropID - 1));
            lights[nextDropID - 1].CloseLight();//矿石释放时熄灭灯光
            MessageManager.SendWhite(nextDropID.ToString() + "号矿石已释放", 195, 5);
            Shell.LogInfo_Game(LogType.Log_GameProc, envRobotID, "{0}号矿石已释放。", nextDropID);
            //掉落矿石
            if (mineralDropTime.Count > 0 && mineralDropOrder.Count > 0)
            {
                nextDropTime = mineralDropTime.Dequeue();
                nextDropID = mineralDropOrder.Dequeue();
            }
            else
            {
                // With both queues empty, float.MaxValue puts every threshold out of reach, so no
                // further drop, flash or countdown happens; nextDropID keeps the last claw number.
                nextDropTime = float.MaxValue;
            }
            sendAROBFlag = false;//发送一次矿石失效
        }
    }
    /// <summary>
    /// 收到UI的配置请求
    /// </summary>
    /// <param name="ev"></param>
    private void OnConfigTabReq(RecvProtoEvent ev)
    {
        // Only requests from this device's own ID and type are handled; the type lookup runs only
        // after the ID matches.
        if (ev.userid != envRobotID || RobotManager.Instance.robots[ev.userid].GetRobotType() != envRobotType)
            return;
        // Re-sends the IO setup, rebuilds the switches and re-sends each light's current mode, so
        // the board's outputs match the states kept here.
        InitIOCtr();
        InitSwitch();
        foreach (var light in lights)
        {
            light.RetrySetIOCtrLight();
        }
    }
    /// <summary>
    /// 初始化IO控制
    /// </summary>
    private void InitIOCtr()
    {
        // 设置moduleID0的DP1 IO模式
        byte mode_cmd = 1;
        EnvDevicesRobotManager.Instance.SetDP1OutOrIn(mode_cmd, (byte)envRobotID, (byte)moduleID0, false);
        // 设置moduleID0和moduleID1 DP2的频率
        EnvDevicesRobotManager.Instance.SetDP2PWMFrq(pwmFrq, (byte)envRobotID, (byte)moduleID0, false);
        EnvDevicesRobotManager.Instance.SetDP2PWMFrq(pwmFrq, (byte)envRobotID, (byte)moduleID1, false);
        // moduleID0的5，6，2，7 是PWM模式，其他为IO模式
        byte is_PWM_cmd = 1;//用来表示 是PWM模式
        EnvDevicesRobotManager.Instance.SetDP2IOIsPWM(is_PWM_cmd, 5, (byte)envRobotID, (byte)moduleID0, false);
        EnvDevicesRobotManager.Instance.SetDP2IOIsPWM(is_PWM_cmd, 6, (byte)envRobotID, (byte)moduleID0, false);
        EnvDevicesRobotManager.Instance.SetDP2IOIsPWM(is_PWM_cmd, 2, (byte)envRobotID, (byte)moduleID0, false);
        EnvDevicesRobotManager.Instance.SetDP2IOIsPWM(is_PWM_cmd, 7, (byte)envRobotID, (byte)moduleID0, true);
        // moduleID1的5，6，2，7 是PWM模式，其他为IO模式
        EnvDevicesRobotManager.Instance.SetDP2IOIsPWM(is_PWM_cmd, 5, (byte)envRobotID, (byte)moduleID1, false);
        EnvDevicesRobotManager.Instance.SetDP2IOIsPWM(is_PWM_cmd, 6, (byte)envRobotID, (byte)moduleID1, false);
        EnvDevicesRobotManager.Instance.SetDP2IOIsPWM(is_PWM_cmd, 2, (byte)envRobotID, (byte)moduleID1, false);
        EnvDevicesRobotManager.Instance.SetDP2IOIsPWM(is_PWM_cmd, 7, (byte)envRobotID, (byte)moduleID1, true);

        Shell.LogInfo_Debug(LogType.Log_Env, envRobotID, "资源岛机械爪IO控制板DP2设置为PWM输出模式");
    }
    /// <summary>
    /// 初始化机械爪的电机
    /// </summary>
    private void InitMotor()
    {
        //[1-->1号机械爪--(m0.POW-OUT1)/(m0.POW-OUT0)分别对应1号电机正反转同理]
        Motor motor0 = new Motor();
        // After safeTime the arguments are device, module, DP 2, direction pin and PWM pin.
        // Release and hold index by list position, so motors[0] uses direction pin 1 with PWM pin
        // 6 and motors[1] uses pin 0 with PWM pin 5.
        motor0.InitData((byte)1, pwmFrq, dutyCycle, safeTime, envRobotID, moduleID0, 2, 1, 6);
        motors.Add(motor0);

        Motor motor1 = new Motor();
        motor1.InitData((byte)0, pwmFrq, dutyCycle, safeTime, envRobotID, moduleID0, 2, 0, 5);
        motors.Add(motor1);

        Motor motor2 = new Motor();
        motor2.InitData((byte)2, pwmFrq, dutyCycle, safeTime, envRobotID, moduleID0, 2, 3, 2);
        motors.Add(motor2);

        Motor motor3 = new Motor();
        motor3.InitData((byte)3, pwmFrq, dutyCycle, safeTime, envRobotID, moduleID0, 2, 4, 7);
        motors.Add(motor3);

        Motor motor4 = new Motor();
        // motors[4] reuses pins 1 and 6, but on module 1, so it does not share outputs with
        // motors[0].
        motor4.InitData((byte)4, pwmFrq, dutyCycle, safeTime, envRobotID, moduleID1, 2, 1, 6); //这一个特殊
        motors.Add(motor4);
    }
    /// <summary>
    /// 初始化灯光
    /// </summary>
    private void InitLight()
    {
        // The lights get their pins only when SetLight configures them; until then SendToLight
        // writes nothing.
        for (int i = 0; i < 5; i++)
        {
            IOCtrLight light = new IOCtrLight();
            lights.Add(light);
        }
    }
    private void SetLight(uint frq, float continueTime = 3f)
    {
        for (int i = 0; i < 5; i++)
        {
            lights[i].SetIOCtrLight(frq, continueTime, envRobotID, moduleID0, 1, i, 1);//moduleID0 DP1控制指示灯需要低电平点亮
        }
    }
    /// <summary>
    /// 初始化开关
    /// 由于两组光电开关moduleId不一样，这里拆分moduleID0和moduleID1分别监听
    /// </summary>
    private void InitSwitch()
    {
        // Old switches are destroyed before new ones are made, so repeated config requests do not
        // leave several Switch objects polling one input and firing duplicate events.
        if (buttonSwitchs.Count > 0)
        {
            foreach (var swt in buttonSwitchs)
            {
                Destroy(swt);
            }
            buttonSwitchs.Clear();
        }
        if (touchSwitchs.Count > 0)
        {
            foreach (var stw in touchSwitchs)
            {
                Destroy(stw);
            }
            touchSwitchs.Clear();
        }
        for (int i = 0; i < 5; i++)
        {
            Switch touchSwitch = new Switch();
            // Button switches on module 0 DP3 fire after 0.5 s at monitorState, and the
            // photoelectric ones on module 1 need 1 s. The loop index is the ioID, which matches
            // the claw index.
            touchSwitch.InitData(envRobotID, moduleID0, 3, i, monitorState, 0.5f);
            touchSwitch.OpenCheck();
            buttonSwitchs.Add(touchSwitch);
        }
        for (int i = 0; i < 5; i++)
        {
            Switch touchSwitch = new Switch();
            touchSwitch.InitData(envRobotID, moduleID1, 3, i, monitorState, 1f);
            touchSwitch.OpenCheck();
            touchSwitchs.Add(touchSwitch);
        }
    }
    /// <summary>
    /// 初始化光电开关状态
    /// </summary>
    private void InitTouchSwitchState()
    {
        for (int i = 0; i < 5; i++)
        {
            // Starts every claw at the value opposite monitorState; with monitorState 0 each entry
            // becomes 1.
            touchSwitchStates[i] = (byte)(1 - monitorState);
        }
    }
    /// <summary>
    /// 矿石夹紧开关被按下
    /// </summary>
    /// <param name="ev"></param>
    private void OnSwitchPress(SwitchEvent ev)
    {
        // Manual claw control is locked out during phase 5, and only DP3 events from this device
        // count.
        if (m_data.progress == 5)
            return;
        if (ev.userid != envRobotID)
            return;
        if (ev.dpID != 3)
            return;
        // Module 0 events come from the buttons and toggle the claw: a released claw closes, and
        // any other state, including the initial one, opens. Module 1 events come from the
        // photoelectric switches; they only close the claw and then set its light steady on.
        if (ev.moduleID == moduleID0)
        {
            if (motors[ev.ioID].CurState == MotorState.Reverse)//电机反转说明机械爪是松开的
            {
                HoldMineral(ev.ioID);
            }
            else
            {
                ReleaseMineral(ev.ioID);
            }
        }
        else if (ev.moduleID == moduleID1)
        {
            if (motors[ev.ioID].CurState == MotorState.Forward)//电机正转说明机械爪处于夹紧状态
            {
                return;
            }
            HoldMineral(ev.ioID);
            lights[ev.ioID].CloseLight();
            lights[ev.ioID].OpenLight();//检测到矿石灭灯 1

        }
    }
    /// <summary>
    /// 释放矿石
    /// </summary>
    /// <param name="id"></param>
    public void ReleaseMineral(byte id)
    {
        try
        {
            // An id outside 0 to 4 makes the list indexer throw ArgumentOutOfRangeException, which
            // is logged instead of propagating. In phase 5 the light is also turned off, which
            // stops any flash.
            motors[(int)id].MotorReverse();
            if (m_data.progress == 5)
            {
                lights[(int)id].CloseLight();
            }
            Shell.LogInfo_Debug(LogType.Log_Env, envRobotID, "资源岛[{0}]号机械爪释放", id + 1);
        }
        catch (ArgumentOutOfRangeException e)
        {
            Shell.LogError_Debug(LogType.Log_Env, envRobotID, "GripperEnvRobot-ReleaseMineral-{0}", e.Message);
        }
    }
    /// <summary>
    /// 夹紧矿石
    /// </summary>
    /// <param name="id"></param>
    private void HoldMineral(byte id)
    {
        try
        {
            motors[(int)id].MotorForward();
            Shell.LogInfo_Debug(LogType.Log_Env, envRobotID, "资源岛[{0}]号机械爪收紧。", id + 1);
        }
        catch (ArgumentOutOfRangeException e)
        {
            Shell.LogError_Debug(LogType.Log_Env, envRobotID, "GripperEnvRobot-HoldMineral-{0}", e.Message);
        }
    }

    //闪烁灯光
    private void LightFlash(IOCtrLight light, bool followState)
    {
        // Only switches flashing on; frequency and duration come from the last SetLight
        // configuration.
        light.OpenFrqCtr(followState);
    }
    #endregion
}
