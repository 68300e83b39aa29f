/*
 * Watches one switch input on a DP1 pin or a DP3 ADC channel. While checking is open, Update polls
 * the input through GetSwCurState. When the input stays at monitorState longer than checkTime, a
 * single SwitchEvent is raised carrying the device, module, DP, IO and hold time. The event
 * re-arms only after the input leaves monitorState.
 */
using System;
/// <summary>
/// 开关类
/// </summary>
class Switch : GameServiceObject
{
    private int envDeviceID;
    private int moduleID;
    private int dpID; //dp1 or dp3
    private int ioID;
    public int IoID
    {
        get { return ioID; }
    }
    //监测状态
    private int monitorState;//0,1
    private bool isCheck = false;
    private bool isSendFlag = true;//按下按钮只发送一次
    private float continueTime = 0;//高电平持续时间
    private float checkTime;//检测时间
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="envDeviceID"></param>
    /// <param name="moduleID"></param>
    /// <param name="dpID"></param>
    /// <param name="ioID"></param>
    /// <param name="monitorState"></param>
    public void InitData(int envDeviceID, int moduleID, int dpID, int ioID, int monitorState, float checkTime = 1.0f)
    {
        this.envDeviceID = envDeviceID;
        this.moduleID = moduleID;
        this.dpID = dpID;
        this.ioID = ioID;
        this.monitorState = monitorState;
        this.checkTime = checkTime;
    }
    /// <summary>
    /// 检测按钮
    /// </summary>
    public void CheckButton()
    {
        // An input away from monitorState, including an invalid 2, clears the timer and re-arms
        // the event.
        byte curState = GetSwCurState();
        if (curState != monitorState)
        {
            continueTime = 0;
            isSendFlag = true;
        }

        if (curState == monitorState)//指高脉冲
        {
            continueTime += GameService.deltaTime;
        }
        // The test is strictly greater: with checkTime 0.5 and 0.1 s frames the event fires on the
        // sixth frame at 0.6 s, then stays silent until the input leaves monitorState.
        if (continueTime > checkTime && isSendFlag)
        {
            SwitchEvent ev = new SwitchEvent(envDeviceID);
            ev.time = continueTime;
            ev.moduleID = (byte)moduleID;
            ev.ioID = (byte)ioID;
            ev.dpID = (byte)dpID;
            ProcessEvent(ev);
            isSendFlag = false;
        }
    }
    /// <summary>
    /// 开启检测
    /// </summary>
    public void OpenCheck()
    {
        // Reopening resets the hold time but not isSendFlag, so an input already reported stays
        // silent until it changes.
        isCheck = true;
        continueTime = 0;
    }
    /// <summary>
    /// 关闭检测
    /// </summary>
    public void CloseCheck()
    {
        isCheck = false;
        continueTime = 0;
    }
    public override void Update()
    {
        if (isCheck)
            CheckButton();
    }
    /// <summary>
    /// 获取开关状态"0":非触发状态"1"：触发状态,"2":数据是无效值,直接拿不做处理
    /// </summary>
    /// <returns></returns>
    public byte GetSwCurState()
    {
        // Starts at 2, so any dpID other than 1 or 3 reports an invalid value; for DP3 the state
        // comes from GetDP3AdcVal and the numeric value is discarded.
        byte state = 2;
        if (dpID == 1)
        {
            state = EnvDevicesRobotManager.Instance.GetDP1IOVal((byte)ioID, (byte)envDeviceID, (byte)moduleID);
        }
        if (dpID == 3)
        {
            UInt16 numval = 0;
            EnvDevicesRobotManager.Instance.GetDP3AdcVal(out state, out numval, (byte)ioID, (byte)envDeviceID, (byte)moduleID);
        }
        return state;
    }
}
