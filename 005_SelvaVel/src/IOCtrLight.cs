/*
 * Drives one indicator light on a DP1 or DP2 pin, either steadily or flashing. SetIOCtrLight
 * stores the pin address and derives the toggle interval from the frequency. OpenLight and
 * CloseLight write a steady state. OpenFrqCtr starts a flash, which Update carries out through
 * LightByFrq until continueTime runs out; the light then ends on or off according to followState.
 * RetrySetIOCtrLight re-sends whichever mode is active.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;

/// <summary>
/// IO 控制的灯,支持设置频率做闪烁特效的灯
/// </summary>
class IOCtrLight : GameServiceObject
{
    private uint frq;
    private float continueTime;
    private int envDeviceID;
    private int moduleID;
    private int dpID;
    private int ioID;
    public int IoID
    {
        get { return ioID; }
    }
    private int initState = 0;//1为开启 0为关闭
    private bool isFrqCtrOpen;
    /// <summary>
    /// Seconds spent flashing so far; it is reset only when a flash completes or by
    /// ResetOpenContinueTime, so an interrupted flash resumes with its earlier time counted.
    /// </summary>
    private float openContinueTime;
    private bool followState = false; // 结束后保持状态
    /// <summary>
    /// Half a period, 0.5 / frq seconds; each crossing of a multiple of it toggles the light.
    /// </summary>
    private float timeInterval;//最小间距
                               /// <summary>
                               /// 配置灯光参数
                               /// </summary>
                               /// <param name="frq"></param>
                               /// <param name="continueTimeS"></param>
                               /// <param name="envDeviceID"></param>
                               /// <param name="moduleID"></param>
                               /// <param name="dpID"></param>
                               /// <param name="ioID"></param>
                               /// <param name="initState"></param>
    public void SetIOCtrLight(uint frq, float continueTimeS, int envDeviceID, int moduleID, int dpID, int ioID, int initState)
    {
        this.frq = frq;
        this.continueTime = continueTimeS;
        this.envDeviceID = envDeviceID;
        this.moduleID = moduleID;
        this.dpID = dpID;
        this.ioID = ioID;
        this.initState = initState;
        // frq 0 falls back to 0.5 s instead of dividing by zero; for example, frq 3 gives 0.5 / 3
        // ≈ 0.167 s between toggles.
        if (frq != 0)
        {
            timeInterval = 0.5f / ((float)frq);
        }
        else
        {
            timeInterval = 0.5f;
        }
    }
    /// <summary>
    /// 重复下发灯光状态
    /// </summary>
    public void RetrySetIOCtrLight()
    {
        if (isFrqCtrOpen)
        {
            OpenFrqCtr(followState);
        }
        else
        {
            SendToLight();
        }
    }
    /// <summary>
    /// 开启按频率控制灯光
    /// </summary>
    /// <param name="followState">闪烁结束后，熄灭还是开启</param>
    public void OpenFrqCtr(bool followState)
    {
        // Writes nothing to the pin; the next Update starts toggling from the current initState.
        isFrqCtrOpen = true;
        this.followState = followState;
    }
    /// <summary>
    /// 关闭按频率控制灯光
    /// </summary>
    public void CloseFrqCtr()
    {
        isFrqCtrOpen = false;
    }
    /// <summary>
    /// 动态更改控制频率
    /// </summary>
    /// <param name="frq"></param>
    /// <param name="continueTimeS"></param>
    /// <param name="initState"></param>
    public void UpdateCtrParameter(uint frq, float continueTimeS, int initState)
    {
        this.frq = frq;
        continueTime = continueTimeS;
        this.initState = initState;
        if (frq != 0)
        {
            timeInterval = 0.5f / ((float)frq);
        }
        else
        {
            timeInterval = 0.5f;
        }
    }
    /// <summary>
    /// 开灯
    /// </summary>
    public void OpenLight()
    {
        initState = 1;
        SendToLight();
    }
    /// <summary>
    /// 关灯
    /// </summary>
    public void CloseLight()
    {
        // CloseLight also stops flashing, while OpenLight does not, so callers wanting a steady
        // lit light call CloseLight and then OpenLight.
        CloseFrqCtr();
        initState = 0;
        SendToLight();
    }
    /// <summary>
    /// 重新计算已经开启的连续时间
    /// 用于延长开启时间
    /// </summary>
    public void ResetOpenContinueTime()
    {
        openContinueTime = 0;
    }
    /// <summary>
    /// 按频率控制灯光
    /// </summary>
    private void LightByFrq()
    {
        // During the first 0.1 s of passTime the state is only resent, not toggled or timed.
        if (DataManager.Instance.passTime <= 0.1)
        {
            SendToLight();
        }
        else
        {
            // Toggles on the frame whose passTime falls within one frame length after a multiple
            // of timeInterval. With timeInterval 0.167 and 0.02 s frames, passTime 1.002 gives
            // 1.002 % 0.167 ≈ 0, so the light toggles.
            if (DataManager.Instance.passTime % timeInterval < GameService.deltaTime)
            {
                initState = 1 - initState;
                SendToLight();
            }
            openContinueTime += GameService.deltaTime;
            if (openContinueTime >= continueTime)
            {
                CloseFrqCtr();
                openContinueTime = 0;
                if (followState)
                {
                    OpenLight();
                }
                else
                {
                    CloseLight();
                }
            }
        }
    }
    private void SendToLight()
    {
        // Only DP 1 and 2 are written; any other dpID, including 0 before configuration, sends
        // nothing.
        if (dpID == 2)
            EnvDevicesRobotManager.Instance.SetDP2IOVal((ushort)initState, (byte)ioID, (byte)envDeviceID, (byte)moduleID, true);
        if (dpID == 1)
            EnvDevicesRobotManager.Instance.SetDP1IOVal((byte)initState, (byte)ioID, (byte)envDeviceID, (byte)moduleID, true);
    }
    public override void Update()
    {
        if (isFrqCtrOpen)
        {
            LightByFrq();
        }
    }
}
