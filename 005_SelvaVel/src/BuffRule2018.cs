//RMUL复活CD BUFF  复活倒计时
public class RMULDeathDurationResBuff : BattleRobotBuff
{
    /// <summary>
    /// This is copied from curRebornCD once, in the constructor. CheckConditions compares it with
    /// currentResurrectionPoint, so both share one scale.
    /// </summary>
    private float recoverNeedTime;//进入复活占领区需要的时间
    public float SendEventTimer;//计时器，用于计时
    private float m_recoverTime = 0;//计时器
    private bool canReborn = false;
    public float currentResurrectionPoint;//复活点数，实时展示
    public float ResurrectionPointTimer;//间隔时间，1S会加2个点，仅保存复活进度数据，发给客户端
    private DataManager m_data = DataManager.Instance;
    /// <summary>
    /// 构造函数,准备按照配置表中的时间设定复活时间
    /// </summary>
    /// <param name="robot"></param>
    public RMULDeathDurationResBuff(Robot robot)
        : base(robot)
    {
        recoverNeedTime = m_rdata.curRebornCD;//配置表上的时间
    }

    public override void Update()
    {
        if (CheckConditions())
        {
            Shell.LogError_Game(LogType.Log_Robot, m_rdata.userid, "R{0}成功复活", Shell.ConverRobotIdToName(m_rdata.userid));
            Resurgence();
        }
    }

    /// <summary>
    /// Returns the death substate to Subdeath_Normal. CheckConditions sets Subdeath_Revival on
    /// every frame while this buff lives.
    /// </summary>
    public override void OnDestroy()
    {
        m_robot.m_rdata.m_robotStateMachine.SetSubStateInDeath((int)RobotSubMoreState.Subdeath_Normal);
        base.OnDestroy();
    }
    /// <summary>
    /// 一个过程函数，判断条件并计算状态值，产生日志信息并推送数据
    /// </summary>
    /// <returns></returns>
    private bool CheckConditions()
    {
        // Progress advances only while CONNCETSTATE is true, so the countdown of a disconnected
        // robot stalls.
        if (m_robot.m_rdata.m_robotStateMachine.CONNCETSTATE)
        {//计时器计时
            ResurrectionPointTimer += GameService.deltaTime;
        }

        // At most one second is consumed per call, adding 2 points. With recoverNeedTime 10, five
        // connected seconds fill it.
        if (ResurrectionPointTimer > 1)
        {
            ResurrectionPointTimer -= 1;
            currentResurrectionPoint = currentResurrectionPoint + 2;
        }

        m_rdata.remaindReviveTime = recoverNeedTime - currentResurrectionPoint;
        if (m_rdata.remaindReviveTime <= 0)
        {
            m_rdata.remaindReviveTime = 0;
        }

        // Revival needs enough points and a live connection in the same call.
        if (currentResurrectionPoint >= recoverNeedTime)
        {//计算复活点是否满足复活条件
            if (m_robot.m_rdata.m_robotStateMachine.CONNCETSTATE)
            {
                canReborn = true;
            }
        }

        m_robot.m_rdata.m_robotStateMachine.SetSubStateInDeath((int)RobotSubMoreState.Subdeath_Revival);
        SendEventTimer += GameService.deltaTime;
        // Every 0.15 s this sends progress as a truncated percent capped at 100, so 4 points of 10
        // gives 40. It also re-sends the reliving light and the occupied-point event.
        if (SendEventTimer >= 0.15f)
        {//每0.15S发送一次事件
            SendEventTimer -= 0.15f;
            CONTROL_CMD_T resu1 = new CONTROL_CMD_T();
            resu1.opt_code = (byte)OPT_CODES_T.FC_REVIVE_JINDU;
            resu1.data = (ushort)(currentResurrectionPoint * 100 / recoverNeedTime);
            if (resu1.data >= 100)
            {
                resu1.data = 100;
            }
            PostUDPReliableProto(ProtoDef.RobotControlAck, resu1, m_rdata.userid);
            //发送复活中光效事件
            PostEvent(1, new LightEffectEvent(m_rdata.userid, LightEffetEnum.RtReliving, true));
            //发送复活点占据事件,type:2 occupied:1         
            ResurgenceLocEvent evt = new ResurgenceLocEvent();
            evt.recoverType = 2;
            evt.occupied = 1;
            evt.robotID = (byte)m_rdata.userid;
            PostEvent(1, evt);
        }

        // This check runs last, so when deadReasonn is Reason_BybeRobot the method always returns
        // false and this buff never revives the robot.
        if (m_robot.m_rdata.deadReasonn == (int)DeadReasonn.Reason_BybeRobot)
            canReborn = false;        
        return canReborn;
    }

    private void Resurgence()
    {
        // Turns the invincibility light on, revives through the robot held by RobotManager, then
        // turns the reliving light off.
        PostEvent(1, new LightEffectEvent(m_rdata.userid, LightEffetEnum.ResurgeInVincible, true));
        RobotManager.Instance.robots[m_rdata.userid].Resurgence();
        //关闭标志灯光效显示
        PostEvent(1, new LightEffectEvent(m_rdata.userid, LightEffetEnum.RtReliving, false));
    }
}
//就位复活点buff
public class RMULOnResPointBuff : BattleRobotBuff
{
    Robot m_parent;
    public RMULOnResPointBuff(Robot robot)
        : base(robot)
    {
        m_parent = m_robot;
    }
    public override void Start()
    {
        base.Start();
    }
    public override void Update()
    {
        // Robots of type 2 also run CheckGolf; all others run only CheckRobotBullet, once per
        // frame.
        if (m_parent.m_rdata.type == 2)
        {
            m_parent.CheckGolf();
            m_parent.CheckRobotBullet();
        }
        else
        {
            m_parent.CheckRobotBullet();
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
