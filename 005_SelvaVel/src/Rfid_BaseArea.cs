
/// <summary>
/// 基地增益点
/// </summary>
public class Rfid_BaseArea : RfidBase_2020
{
    public Rfid_BaseArea(string _name, RfidArea _area, int _subId)
    {
        // The constructor only stores identity. The buff keys and attribute are added later in
        // Start.
        name = _name;
        area = _area;
        subId = _subId;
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
        if (subId == 0)
        {
            this.buffKeys.Add("防御符50");
            this.buffKeys.Add("加速冷却符3倍");
        }
        else
            this.buffKeys.Add("加速冷却符5倍");
    }

    public override void Update()
    {
        base.Update();

        // While disabled, each Update subtracts the frame time. Example: a countdown of 0.05 with
        // a deltaTime of 0.1 reaches -0.05, and the point is re-enabled on that frame.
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
        // Returns true only on a robot's first accepted arrival, which is also the only time buffs
        // are added. Later reads just reset that robot's leaveTimeArr entry to 0. The point
        // refuses a robot when it is disabled, when the robot is a dart, when the robot is not
        // alive, or when the robot belongs to the other team.
        bool retValue = false;
        if (this.IsValid == false) return false;
        // Any read that passes the survival check below overwrites caputure with the reading
        // robot's team, even when the team check then rejects it.
        if (robotMgr.robots[robotId].m_rdata.type == RobotType.Dart) return false;

        //机器人非生存状态
        if (robotMgr.robots[robotId].m_rdata.m_robotStateMachine.SURVIVALSTATE == false) return false;
        //判断RFID是否归属自己阵营
        this.caputure = RobotAtTeam(robotId);
        //判断RFID是否在区域内，不在区域内则落领取增益。
        if (this.caputure != (CaputureTeam)this.area) return false;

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
            // This string is used only in the log. The buffs actually granted come from buffKeys.
            string str = "";
            if (this.subId == 0)
            {
                str = "加速冷却符(3倍)和防御符(50%)";
            }
            else
                str = "加速冷却符(5倍)";


            foreach (string key in this.buffKeys)
                robotMgr.AddBuffInTop(robotId, key);
            Shell.LogSuc_Game(LogType.Log_Robot, robotId, "robot{0}踩上{1},获得{2}", robotId, name, str);
        }

        return retValue;
    }

    /// <summary>
    /// 是否使能
    /// </summary>
    public void EnableEnv(bool enable)
    {
        // Disabling loads RFIDConfig.BaseInvalidTime for Update to count down. Enabling zeroes the
        // countdown, so EnableEnv(true) ends it early.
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
            disableTiming = RFIDConfig.BaseInvalidTime;

            Shell.LogWarning_Game(LogType.Log_Env, 0, "{0}失效", name);
        }
    }
    #endregion
}
