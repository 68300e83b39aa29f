/*
 * Drives one gripper motor through a direction pin and a PWM duty pin on DP2. MotorForward and
 * MotorReverse set the direction and duty, record the direction in CurState and start a run timer.
 * Update checks that timer and cuts both pins after safeTime seconds.
 */
using System;
using System.Linq;

//电机类
class Motor : GameServiceObject
{
    private byte id;//电机在控制路上的id
    private UInt16 pwmFrq;//电机控制频率
    private int dutyCycle;//占空比:百分比*100，保留位数是4位，100% --> 10000
    private float safeTime;//超时时间
    private float continueTime;//电机开启持续时间
    private bool isRuning;//电机处于开启状态
    private MotorState curState;

    private int envDeviceID;
    private int moduleID;
    private int dpID;
    private int ctrIoID;
    private int dutyCycleIoID;

    public MotorState CurState
    {
        get { return curState; }
    }

    public void InitData(byte id, UInt16 pwmFrq, int dutyCycle, float safeTime, int envDeviceID, int moduleID, int dpID, int ctrIoID, int dutyCycleID)
    {
        this.id = id;
        this.pwmFrq = pwmFrq;
        this.dutyCycle = dutyCycle;
        this.safeTime = safeTime;
        this.envDeviceID = envDeviceID;
        this.moduleID = moduleID;
        this.dpID = dpID;
        this.ctrIoID = ctrIoID;
        this.dutyCycleIoID = dutyCycleID;
        // Any as the start state lets the first Forward or Reverse call drive the motor.
        curState = MotorState.Any;
    }
    public override void Update()
    {
        if (isRuning)
        {
            CheckSafeTime();
        }
    }

    ///超时检测
    ///
    private void CheckSafeTime()
    {
        if (isRuning)
        {
            continueTime += GameService.deltaTime;
            // With the gripper's default of 3 s, power is cut three seconds after each start.
            if (continueTime >= safeTime)
            {
                PowerDown();
                isRuning = false;
            }
        }
    }
    //断电
    private void PowerDown()
    {
        // Power-down leaves curState unchanged, so a later call in the same direction is still
        // ignored after the timeout.
        EnvDevicesRobotManager.Instance.SetDP2IOVal(0, (byte)ctrIoID, (byte)envDeviceID, (byte)moduleID, false);
        EnvDevicesRobotManager.Instance.SetDP2IOVal(0, (byte)dutyCycleIoID, (byte)envDeviceID, (byte)moduleID, true);//关闭电机PWM波
        isRuning = false;
    }
    /// <summary>
    /// 正转 回收
    /// </summary>
    public void MotorForward()
    {
        // A repeated call in the same direction returns without restarting the timer or writing
        // pins.
        if (curState == MotorState.Forward)
            return;
        continueTime = 0;
        EnvDevicesRobotManager.Instance.SetDP2IOVal(0, (byte)ctrIoID, (byte)envDeviceID, (byte)moduleID, false);
        EnvDevicesRobotManager.Instance.SetDP2IOVal((UInt16)dutyCycle, (byte)dutyCycleIoID, (byte)envDeviceID, (byte)moduleID, true);
        isRuning = true;
        curState = MotorState.Forward;
    }
    /// <summary>
    /// 反转 释放
    /// </summary>
    public void MotorReverse()
    {
        if (curState == MotorState.Reverse)
            return;
        continueTime = 0;
        EnvDevicesRobotManager.Instance.SetDP2IOVal(1, (byte)ctrIoID, (byte)envDeviceID, (byte)moduleID, false);
        // Reverse sets the direction pin to 1 and writes 10000 - dutyCycle. For example, 5000
        // gives 5000 in both directions, while 7000 gives 7000 forward and 3000 in reverse.
        EnvDevicesRobotManager.Instance.SetDP2IOVal((UInt16)(10000 - dutyCycle), (byte)dutyCycleIoID, (byte)envDeviceID, (byte)moduleID, true);
        isRuning = true;
        curState = MotorState.Reverse;
    }
}
