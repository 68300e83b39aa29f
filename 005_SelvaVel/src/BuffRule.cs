/*
 * Runs timed robot buffs. Each Start copies RemainTime into CDTime, and each Update adds
 * GameService.deltaTime to m_time while counting CDTime down, then acts whenever m_time passes
 * m_circleTime. BloodPackUseBeforeBuff only keeps time, and BloodPackUseIngBuff heals 10% of fixHp
 * per period, capped at fixHp. CenterPointBuff adds energy to the robot's team while the center
 * point is active and the robot is an owner. At 100 energy that team gets two blood packs, both
 * teams' energy resets, the center point cools down, and all clients are told.
 */
using Google.Protobuf;

//血包使用前加成BUFF   
public class BloodPackUseBeforeBuff : BattleRobotBuff
{
    /// <summary>
    /// This is the period length. Left at 0, any accumulated time passes the test every frame, and
    /// subtracting 0 never rewinds m_time.
    /// </summary>
    public float m_circleTime = 0;
    public BloodPackUseBeforeBuff(Robot robot)
        : base(robot)
    {
    }
    public override void Start()
    {
        base.Start();
        CDTime = RemainTime;
    }
    public override void Update()
    {
        base.Update();
        // No time accumulates while HP is 0 or below, so the period and CDTime both pause.
        if (m_robot.m_rdata.curhp <= 0)
            return;
        m_time += GameService.deltaTime;
        CDTime -= GameService.deltaTime;
        if (m_time > m_circleTime)
        {
            // Subtracting keeps the overshoot: with a period of 1 and m_time at 1.03, the next
            // period starts at 0.03.
            m_time -= m_circleTime;
        }
    }
}

//血包使用中加成BUFF  每周期回复10%血量
public class BloodPackUseIngBuff : BattleRobotBuff
{
    public float m_circleTime = 0;
    public float m_recoverHPValue = 0;
    public BloodPackUseIngBuff(Robot robot)
        : base(robot)
    {
    }
    public override void Start()
    {
        base.Start();
        CDTime = RemainTime;
    }
    public override void Update()
    {
        base.Update();
        var userid = m_robot.m_rdata.userid;
        if (m_robot.m_rdata.curhp <= 0)
            return;
        m_time += GameService.deltaTime;
        CDTime -= GameService.deltaTime;
        if (m_time > m_circleTime)
        {
            m_time -= m_circleTime;
            float fix = m_robot.m_rdata.fixHp;
            // The heal is truncated to int: fixHp 600 heals 60 and fixHp 95 heals 9.
            int addHP = (int)(fix * 0.1f);
            m_robot.m_rdata.curhp += addHP;
            if (m_robot.m_rdata.curhp > m_robot.m_rdata.fixHp)
                m_robot.m_rdata.curhp = m_robot.m_rdata.fixHp;
            Shell.LogInfo_Game(LogType.Log_Robot,userid,"{0}机器人恢复血量{1}", Shell.ConverRobotIdToName(userid), addHP);
        }
    }
}

public class BuffComponent
{
    public float? value_addHP;
    public float? value_cool;
    public float? value_speed;
    public float? value_shield;
}

//中心增益点附加
public class CenterPointBuff : BattleRobotBuff
{
    public float m_circleTime = 0;
    public int m_recoverValue = 0;
    public CenterPointBuff(Robot robot)
        : base(robot)
    {
    }
    public override void Start()
    {
        base.Start();
        CDTime = RemainTime;
    }
    //判断中心增益Buff是否激活
    public override void Update()
    {
        var userid = m_robot.m_rdata.userid;
        if (RFIDManager2020.Instance.centerPoint.m_state_cp == 0x00)
            return;
        if (!RFIDManager2020.Instance.centerPoint.ownerIdArray[userid])
            return;
        m_time += GameService.deltaTime;
        CDTime -= GameService.deltaTime;
        if (m_time > m_circleTime)
        {
            m_time -= m_circleTime;
            // teamId is 1-based here, so team 1 reads teamInfo[0].
            TeamInfoData data = DataManager.Instance.teamInfo[m_robot.m_rdata.teamId - 1];
            data.m_中心增益点能量 += m_recoverValue;
            Shell.LogInfo_Game(LogType.Log_Robot, userid, "{0}机器人所属队伍{1}获得{2}/{3}点中心增益点能量",
                                                            Shell.ConverRobotIdToName(userid), m_robot.m_rdata.teamId, m_recoverValue, data.m_中心增益点能量);
            if (data.m_中心增益点能量 >= 100)
            {
                // Only the scoring team gains packs, but the energy of both teams is reset below.
                data.m_血包数量 += 2;

                //中心增益能量归零
                DataManager.Instance.teamInfo[0].m_中心增益点能量 = 0;
                DataManager.Instance.teamInfo[1].m_中心增益点能量 = 0;

              //进入冷却
                RFIDManager2020.Instance.centerPoint.m_timer_activate = 90f;
                RFIDManager2020.Instance.centerPoint.m_state_cp = 0;
                RFIDManager2020.Instance.centerPoint.notify_state();

                S2C_中心增益点_Notify_添加血包 added;
                added = new S2C_中心增益点_Notify_添加血包();
                added.teamid = m_robot.m_rdata.teamId;
                //向客户端广播
                PostProto(ProtoDef.S2C_中心增益点_Notify_添加血包, added, UserID.CLIENTS_ALL);
            }
        }
    }
}
