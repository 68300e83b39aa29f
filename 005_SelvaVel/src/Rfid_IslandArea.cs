
/// <summary>
/// 资源岛增益点
/// </summary>
public class Rfid_IslandArea : RfidBase_2020
{
    public Rfid_IslandArea()
    {
        // Has no team and no sub id; its area is Public.
        name = "资源岛增益点";
        area = RfidArea.Public;
    }

    #region Component

    #endregion

    #region Interface
    /// <summary>
    /// 有效性
    /// </summary>
    public bool IsValid;
    /// <summary>
    /// 禁用倒计时
    /// </summary>
    public float disableTiming;
    #endregion

    #region Public Function
    /// <summary>
    /// 开始
    /// </summary>
    public override void Start()
    {
        // Start adds no buff keys, so Accept grants only what buffKeys already holds.
        base.Start();
        caputure = CaputureTeam.None;
        attribute = RfidAttribute.IslandPoint;
    }

    public override void Update()
    {
        base.Update();

        if (this.IsValid == false)
        {
            //倒计时
            disableTiming -= GameService.deltaTime;

            //如果倒计时为0,生效
            if (disableTiming <= 0)
                EnableEnv(true);
        }
    }

    /// <summary>
    /// 机器人经过时(机器人ID)
    /// </summary>
    public bool Accept(int robotId)
    {
        // Accepts any alive robot that is not a dart, from either team, so robots of both sides
        // can hold the island at once. Returns true only on a robot's first arrival, and a
        // disabled island returns false.
        bool retValue = false;
        if (this.IsValid == false) return false;

        if (robotMgr.robots[robotId].m_rdata.type == RobotType.Dart) return false;

        //机器人非生存状态
        if (robotMgr.robots[robotId].m_rdata.m_robotStateMachine.SURVIVALSTATE == false) return false;

        //如果机器人已上
        if (this.ownerIdArr[robotId])
            this.leaveTimeArr[robotId] = 0f;
        //机器人第一次上
        else
        {
            //置时间
            this.leaveTimeArr[robotId] = 0f;
            //设置状态
            this.ownerIdArr[robotId] = true;
            //发通知
            retValue = true;
        }

        //加BUFF
        if (retValue)
        {
            foreach (string key in this.buffKeys)
                robotMgr.AddBuffInTop(robotId, key);
            Shell.LogSuc_Game(LogType.Log_Robot, robotId, "robot{0}踩上资源岛", robotId, name);
        }

        return retValue;
    }

    /// <summary>
    /// 是否使能
    /// </summary>
    public void EnableEnv(bool enable)
    {
        IsValid = enable;
        //如果生效，则禁用时长置0
        if (IsValid)
        {
            disableTiming = 0;
            Shell.LogWarning_Game(LogType.Log_Env, 0, "{0}生效", name);
        }
        //如果失效，则禁用时长=默认时长
        else
        {
            // OnNotifyGameProgress disables the island at S_setBeginMarking. Update then brings it
            // back when this countdown runs out.
            disableTiming = RFIDConfig.IslandInvalidTime;
            Shell.LogWarning_Game(LogType.Log_Env, 0, "{0}失效", name);
        }
    }
    #endregion
}
