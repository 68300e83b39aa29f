
/// <summary>
/// 前哨站增益点
/// </summary>
public class Rfid_OutpostArea : RfidBase_2020
{
    public Rfid_OutpostArea(string _name, RfidArea _area)
    {
        // Outposts have no sub id, so one object serves each team's card.
        name = _name;
        area = _area;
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
        base.Start();
        caputure = CaputureTeam.None;
        attribute = RfidAttribute.BasePoint;
        this.buffKeys.Add("加速冷却符5倍");
    }

    public override void Update()
    {
        base.Update();

        // Works like the base points: deltaTime is subtracted on each Update until disableTiming
        // reaches 0 or less.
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
        // Follows the same flow as the base points, with one more gate: the team's robot at id 11
        // (red) or 111 (blue) must still be alive. The team check comes first. Example: blue robot
        // 103 on outpost_blue while robot 111 is not alive gets false and no buff, but caputure
        // has already been set to Blue.
        bool retValue = false;
        if (this.IsValid == false) return false;

        if (robotMgr.robots[robotId].m_rdata.type == RobotType.Dart) return false;

        //机器人非生存状态
        if (robotMgr.robots[robotId].m_rdata.m_robotStateMachine.SURVIVALSTATE == false) return false;
        //判断RFID是否归属自己阵营
        this.caputure = RobotAtTeam(robotId);

        //如果不上自己家不给BUFF
        if (this.caputure != (CaputureTeam)this.area) return false;
        if (this.area == RfidArea.Red)
        {
            // 判断前哨是否被摧毁，如果摧毁了，就不能获得加速冷却BUFF
            if (!robotMgr.robots[11].m_rdata.m_robotStateMachine.SURVIVALSTATE)
            {
                return false;
            }
        }

        if (this.area == RfidArea.Blue)
        {
            // 判断前哨是否被摧毁，如果摧毁了，就不能获得加速冷却BUFF
            if (!robotMgr.robots[111].m_rdata.m_robotStateMachine.SURVIVALSTATE)
            {
                return false;
            }
        }

        //如果机器人已上
        if (this.ownerIdArr[robotId])
            this.leaveTimeArr[robotId] = 0f;
        else//机器人第一次上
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
            Shell.LogSuc_Game(LogType.Log_Robot, robotId, "robot{0}踩上{1},获得5倍加速冷却", robotId, name);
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
            // InvalidOutpost uses this countdown, and Update re-enables the point when it reaches
            // 0 or less.
            disableTiming = RFIDConfig.OutpostInvalidTime;
            Shell.LogWarning_Game(LogType.Log_Env, 0, "{0}失效", name);
        }
    }
    #endregion
}
