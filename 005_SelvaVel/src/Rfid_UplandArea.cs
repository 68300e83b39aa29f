
/// <summary>
/// 高地增益点
/// </summary>
public class Rfid_UplandArea : RfidBase_2020
{
    public Rfid_UplandArea(string _name, RfidArea _area, int _subId)
    {
        name = _name;
        area = _area;
        subId = _subId;
    }
    #region Component

    #endregion

    #region Interface
    #endregion
    #region Public Function
    /// <summary>
    /// 开始
    /// </summary>
    public override void Start()
    {
        base.Start();

        // Starts uncaptured. The first alive robot that is not a dart and reads the card claims
        // the upland for its team.
        this.caputure = CaputureTeam.None;
        this.attribute = RfidAttribute.UplandPoint;
        this.buffKeys.Add("加速冷却符5倍");
    }

    /// <summary>
    /// 机器人经过时(机器人ID)
    /// </summary>
    public bool Accept(int robotId)
    {
        // Uplands have no enable flag, so they are always readable. While one team holds the
        // upland, robots of the other team get false and no buff. Example: red robot 3 reads an
        // empty upland and caputure becomes Red; blue robot 105 is then refused until every red
        // owner has left.
        bool retValue = false;

        if (robotMgr.robots[robotId].m_rdata.type == RobotType.Dart) return false;

        //机器人非生存状态
        if (robotMgr.robots[robotId].m_rdata.m_robotStateMachine.SURVIVALSTATE == false) return false;

        //若还无阵营则转换到对应阵营
        if (caputure == CaputureTeam.None)
            caputure = RobotAtTeam(robotId);
        //判断RFID是否归属自己阵营
        else if (caputure != RobotAtTeam(robotId))
            return false;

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
    /// 机器人离开RFID
    /// </summary>
    /// <param name="robotId"></param>
    public override void RobotLeaveRdif(int robotId)
    {
        // The base handling runs first, so the team check below sees ownership after the base
        // class has processed this leave.
        base.RobotLeaveRdif(robotId);
        // The range checked is the leaving robot's team: ids 1–10 for red and 101–110 for blue,
        // both inclusive.
        CaputureTeam throwTeam = RobotAtTeam(robotId);
        if (throwTeam == CaputureTeam.Red)
            CheckTeamAllRobotLeave(1, 10);
        if (throwTeam == CaputureTeam.Blue)
            CheckTeamAllRobotLeave(101, 110);
    }

    /// <summary>
    /// 检查一方机器人是否已全部离开高地
    /// </summary>
    /// <param name="min"></param>
    /// <param name="max"></param>
    private void CheckTeamAllRobotLeave(int min, int max)
    {
        //判断一方机器人是否在高地
        for (int i = min; i <= max; i++)
        {
            // Any remaining owner in the range keeps the capture. The upland becomes uncaptured
            // only when no id from min to max is set.
            if (ownerIdArr[i] == true) return;
        }

        caputure = CaputureTeam.None;
    }

    #endregion
}
