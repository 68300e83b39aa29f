/*
 * Defines robot buffs that act each frame through Update and clean up in OnDestroy. The revive
 * buff gathers resurrection points while the robot is connected, reports progress to the robot and
 * clients, and revives the robot once enough points are reached. The countdown buff and the shield
 * buff remove themselves through RobotManager.RemoveBuffInTop, and the shield also absorbs certain
 * hits in CalculateDamage while copying its value into DataManager. The island buff drives two
 * Timers that add energy to its team's airplane robot.
 */
using System;





public class DeathDurationResBuff : BattleRobotBuff
{
    private float m_recoverTime = 0;
    private float recoverNeedTime;
    private bool canReborn = false;

    public float SendEventTimer;

    DataManager m_data = DataManager.Instance;

    /// <summary>
    /// The required point count is copied from curRebornCD when the buff is created, so later
    /// changes to that value don't affect this revive.
    /// </summary>
    public DeathDurationResBuff(Robot robot)
        : base(robot)
    {
        recoverNeedTime = m_rdata.curRebornCD;
    }
    public override void Update()
    {
        if (CheckConditions())
        {
            Shell.LogError_Game(LogType.Log_Robot, m_rdata.userid, "R{0}成功复活", m_rdata.userid);
            Resurgence();
        }
    }

    /// <summary>
    /// Resets the death sub-state, which CheckConditions sets to resurrection on every call.
    /// </summary>
    public override void OnDestroy()
    {
        m_robot.m_rdata.m_robotStateMachine.SetSubStateInDeath(0);
        base.OnDestroy();
    }

    bool CheckCanReborn()
    {

        return true;
    }
    public int currentResurrectionPoint;
    public float ResurrectionPointTimer;
    /// <summary>
    /// Ids 1 to 7 check the three red locations and ids 101 to 107 the three blue ones. Any other
    /// id is never on a position.
    /// </summary>
    public bool IsOnResurrectionPosition()
    {
        bool bOn = false;
        if (m_rdata.userid >= 1 && m_rdata.userid <= 7)
        {
            bOn = RFIDManager2020.Instance.RedResurgenceLocMgr0.bStepOn(m_rdata.userid) ||
        RFIDManager2020.Instance.RedResurgenceLocMgr1.bStepOn(m_rdata.userid) ||
        RFIDManager2020.Instance.RedResurgenceLocMgr2.bStepOn(m_rdata.userid);
        }

        else if (m_rdata.userid >= 101 && m_rdata.userid <= 107)
        {
            bOn = RFIDManager2020.Instance.BlueResurgenceLocMgr0.bStepOn(m_rdata.userid) ||
        RFIDManager2020.Instance.BlueResurgenceLocMgr1.bStepOn(m_rdata.userid) ||
        RFIDManager2020.Instance.BlueResurgenceLocMgr2.bStepOn(m_rdata.userid);
        }
        return bOn;
    }
    /// <summary>
    /// Points are earned only while the robot is connected. The timer grows by deltaTime, and when
    /// it passes one second it loses one second and adds 2 points on a resurrection position or 1
    /// elsewhere. At most one step happens per call, so a frame longer than a second still adds
    /// only one step.
    /// </summary>
    private bool CheckConditions()
    {
        if (m_robot.m_rdata.m_robotStateMachine.CONNCETSTATE)
        {
            ResurrectionPointTimer += GameService.deltaTime;

        }
        if (ResurrectionPointTimer > 1)
        {
            ResurrectionPointTimer--;
            
            if(IsOnResurrectionPosition())
            {
                currentResurrectionPoint += 2;
            }
            else
            {
                currentResurrectionPoint++;

            }
        }

        // The remaining time is the shortfall in points, clamped at zero; for example, needing 30
        // with 12 points leaves 18.
        m_rdata.remaindReviveTime = recoverNeedTime - currentResurrectionPoint;
        if (m_rdata.remaindReviveTime <= 0)
        {
            m_rdata.remaindReviveTime = 0;
        }

        // Reaching the target while disconnected doesn't revive the robot. canReborn is set once
        // the connection returns and then stays true.
        if (currentResurrectionPoint >= recoverNeedTime)
        {
            if (m_robot.m_rdata.m_robotStateMachine.CONNCETSTATE)
            {
                canReborn = true;
            }
        }

        m_robot.m_rdata.m_robotStateMachine.SetSubStateInDeath((int)ClBotState2017.RobotState.ROBOT_STATE_RESURRECTION);
        SendEventTimer += GameService.deltaTime;
        // Every 0.15 s this sends progress as a percentage capped at 100, so 12 of 30 points gives
        // 40. It also posts the reliving light and an occupied resurrection-location event.
        if (SendEventTimer >= 0.15f)
        {
            SendEventTimer -= 0.15f;
            CONTROL_CMD_T con = new CONTROL_CMD_T();
            con.opt_code = (byte)ControlOptCode.RESUME_HP_PROGRESS;



            con.data = (ushort)((currentResurrectionPoint * 100 / recoverNeedTime));
            if(con.data>100)
            {
                con.data = 100;
            }
            PostUDPReliableProto(ProtoDef.RobotControlAck, con,m_rdata.userid);
            PostEvent((int)PostType.eBroad, new LightEffectEvent(m_rdata.userid, LightEffetEnum.RtReliving, true));
            ResurgenceLocEvent evt = new ResurgenceLocEvent();
            evt.recoverType = (byte)2;
            evt.occupied = 1;
            evt.robotID = (byte)m_rdata.userid;
            PostEvent((int)PostType.eBroad, evt);
        }
        return canReborn;
    }

    /// <summary>
    /// Turns on the invincibility light, revives the robot through RobotManager, then turns off the
    /// reliving light.
    /// </summary>
    private void Resurgence()
    {
        PostEvent((int)PostType.eBroad, new LightEffectEvent(m_rdata.userid, LightEffetEnum.ResurgeInVincible, true));
        RobotManager.Instance.robots[m_rdata.userid].Resurgence();
        PostEvent((int)PostType.eBroad, new LightEffectEvent(m_rdata.userid, LightEffetEnum.RtReliving, false));
    }

}


public class FlySlopeCountDownBuff : BattleRobotBuff
{

    public FlySlopeCountDownBuff(Robot robot) : base(robot)
    {

    }

    /// <summary>
    /// A negative RemainTime keeps the buff with no countdown. Otherwise CDTime counts down, and
    /// the buff removes itself once the elapsed time exceeds RemainTime; with RemainTime 3, that is
    /// the first frame past 3.
    /// </summary>
    public override void Update()
    {
        if (RemainTime < 0)
        {

            return;

        }
        m_time += GameService.deltaTime;
        CDTime = RemainTime - m_time;
        if (m_time > RemainTime)
        {
            m_time -= RemainTime;
            RobotManager.Instance.RemoveBuffInTop(m_rdata.userid, this);
        }

    }

    public override void Start()
    {
        base.Start();
        Shell.LogSuc_Game(LogType.Log_Robot, m_robot.m_rdata.id, "Robot{0}机器人获得了飞坡倒计时buff", m_robot.m_rdata.id);
    }
    public override void OnDestroy()
    {
        base.OnDestroy();
        Shell.LogSuc_Game(LogType.Log_Robot, m_robot.m_rdata.id, "Robot{0}机器人失去了飞坡倒计时buff", m_robot.m_rdata.id);

    }
}





public class InventedShieldBuff : BattleRobotBuff
{

    /// <summary>
    /// Damage absorbed so far, reported in the logs.
    /// </summary>
    public float deltaDefense; //虚拟护盾增益
    public float updateTime;
    public int curShieldVal;
    private int m_curShieldVal;
    private float m_updateTiming;

    public InventedShieldBuff(Robot robot)
        : base(robot)
    {

    }
    public override void Start()
    {
        base.Start();
        // The working shield value is copied from curShieldVal at start, so later changes to
        // curShieldVal have no effect.
        m_curShieldVal = curShieldVal;
        PostEvent((int)PostType.eBroad, new LightEffectEvent(m_rdata.userid, LightEffetEnum.BaseInventedShield, true));
    }
    public override void Update()
    {

        // Copies the shield into DataManager for robots 10 and 110. Removes the buff once robot 7
        // or robot 107, respectively, is no longer in its survival state.
        if (m_rdata.userid == 10)
        {
            DataManager.Instance.redBaseShield = m_curShieldVal;
            if (!RobotManager.Instance.robots[7].m_rdata.m_robotStateMachine.SURVIVALSTATE)
            {
                DataManager.Instance.redBaseShield = 0;
                m_curShieldVal = 0;
                RobotManager.Instance.RemoveBuffInTop(m_rdata.userid, this);
            }
        }

        if (m_rdata.userid == 110)
        {
            DataManager.Instance.blueBaseShield = m_curShieldVal;
            if (!RobotManager.Instance.robots[107].m_rdata.m_robotStateMachine.SURVIVALSTATE)
            {
                DataManager.Instance.blueBaseShield = 0;
                m_curShieldVal = 0;
                RobotManager.Instance.RemoveBuffInTop(m_rdata.userid, this);
            }
        }

        if (RemainTime < 0)
        {

            return;

        }
        m_time += GameService.deltaTime;
        CDTime = RemainTime - m_time;
        if (m_time > RemainTime)
        {
            m_time -= RemainTime;
            RobotManager.Instance.RemoveBuffInTop(m_rdata.userid, this);
        }
    }
    /// <summary>
    /// Only bullet, hat and minute hit types are absorbed; any other type passes through unchanged.
    /// The damage used is the absolute value rounded half away from zero, so 12.5 becomes 13.
    /// </summary>
    public override float CalculateDamage(float _damageVal, int _hitType)
    {
        int dmg = (int)Math.Round(Math.Abs(_damageVal), MidpointRounding.AwayFromZero);

        if (_hitType == (int)ClBotState2017.DamageType.DAMAGE_HOST_EVENT_BULLET ||
            _hitType == (int)ClBotState2017.DamageType.DAMAGE_HOST_EVENT_HAT
            || _hitType == (int)ClBotState2017.DamageType.DAMAGE_HOST_EVENT_MINUTE)
        {
            m_updateTiming = 0;
            if (m_curShieldVal == 0)
            {
                return _damageVal;
            }
            // When the shield runs out, the absorbed part is credited and the excess is returned
            // negated. With shield 30 and damage 50 the shield reaches -20, so 30 is absorbed and
            // -20 returned. Damage exactly equal to the shield returns 0.
            m_curShieldVal -= dmg;
            if (m_curShieldVal <= 0)
            {
                int c = Math.Abs(m_curShieldVal);
                int offset = dmg - c;
                deltaDefense += offset;
                dmg = c;
                m_curShieldVal = 0;
                SendMessage(m_rdata.userid);
                // Absorbed damage still counts toward totalHurt of teamInfo[2 - GetTeamId], so
                // team id 1 credits index 1 and team id 2 credits index 0.
                DataManager.Instance.teamInfo[2 - RobotManager.GetTeamId(m_rdata.id)].totalHurt += offset;
                PostEvent((int)PostType.eBroad, new LightEffectEvent(m_rdata.userid, LightEffetEnum.BaseInventedShield, false));
                Shell.LogWarning_Game(LogType.Log_Robot, m_rdata.userid, "Robot{0}护盾值已扣完， 最后抵挡伤害：{1}", m_robot.m_rdata.id, offset);
                return dmg * -1;
            }
            else
            {
                // The whole hit is absorbed, so 0 is returned.
                DataManager.Instance.teamInfo[2 - RobotManager.GetTeamId(m_rdata.id)].totalHurt += dmg;
                deltaDefense += dmg;
                string info = "Robot{0}应扣血：{1}，护盾抵挡该扣血，抵挡后护盾值还剩：{2}，累计抵挡伤害：{3}";
                Shell.LogWarning_Game(LogType.Log_Robot, m_rdata.userid, info, m_robot.m_rdata.id, dmg, m_curShieldVal, deltaDefense);
                if (m_curShieldVal == 0)
                    SendMessage(m_rdata.userid);
                return 0;
            }
        }
        else
        {
            return _damageVal;
        }
    }
    /// <summary>
    /// Notifies all clients through BaseDefenceNotify. For robot 10 or 110 it also sends text to
    /// both sides: the owning side's clients get the red message and the other side's clients get
    /// the green one.
    /// </summary>
    void SendMessage(int robotid)
    {
        BaseDefenceNotify proto;
        proto = new BaseDefenceNotify();
        proto.baseid = (byte)robotid;
        PostProto(ProtoDef.BaseDefenceNotify, proto, UserID.CLIENTS_ALL);
        if (robotid == 10)
        {
            MessageManager.SendRed("我方虚拟护盾解除", UserID.PLAYER_CLIENTS_RED_ALL);
            MessageManager.SendGreen("敌方虚拟护盾解除", UserID.PLAYER_CLIENTS_BLUE_ALL);
        }

        if (robotid == 110)
        {
            MessageManager.SendRed("我方虚拟护盾解除", UserID.PLAYER_CLIENTS_BLUE_ALL);
            MessageManager.SendGreen("敌方虚拟护盾解除", UserID.PLAYER_CLIENTS_RED_ALL);
        }

    }
    /// <summary>
    /// Clears the copied shield value and notifies clients again, so a shield that already broke in
    /// CalculateDamage produces a second notification when the buff is removed.
    /// </summary>
    public override void OnDestroy()
    {
        PostEvent((int)PostType.eBroad, new LightEffectEvent(m_rdata.userid, LightEffetEnum.BaseInventedShield, false));
        if (m_rdata.userid == 10)
            DataManager.Instance.redBaseShield = 0;
        if (m_rdata.userid == 110)
            DataManager.Instance.blueBaseShield = 0;
        Shell.LogWarning_Game(LogType.Log_Robot, m_rdata.userid, "Robot{0}机器人失去了虚拟护盾buff 累计抵挡伤害：{1}", m_robot.m_rdata.id, deltaDefense);
        SendMessage(m_rdata.userid);
        base.OnDestroy();
    }
}







public class IslandBuff2020 : BattleRobotBuff
{

    public float validTime;
    public float addEnergyTimespan;
    public float addEnergyValue;

    Timer validTimer;
    Timer addTimespanTimer;

    public IslandBuff2020(Robot robot)
        : base(robot)
    {
    }

    public override void Start()
    {

        // Reads three parameters from the BuffConfig entry for buffKey. The int cast applies
        // before multiplying by 1000, so a validTime of 2.5 gives 2000.
        validTime = BuffConfig.GetBuffItemByKey(buffKey).param1;
        addEnergyTimespan = BuffConfig.GetBuffItemByKey(buffKey).param2;
        addEnergyValue = BuffConfig.GetBuffItemByKey(buffKey).param3;

        validTimer = new Timer((int)validTime * 1000, TimerStyle.Once);
        validTimer.Tick += OnStartTickAddEnergy;
        validTimer.Start();
    }

    /// <summary>
    /// Runs when the one-shot timer fires and starts a second Timer whose Tick adds energy, with
    /// its interval taken from addEnergyTimespan truncated the same way.
    /// </summary>
    public void OnStartTickAddEnergy()
    {
        addTimespanTimer = new Timer();
        addTimespanTimer.Interval = (int)addEnergyTimespan * 1000;
        addTimespanTimer.Tick += OnTickAddEnergy;
        addTimespanTimer.Start();
    }

    /// <summary>
    /// Team 1 feeds robot 6 and team 2 feeds robot 106, each cast to AirplaneRobot. Any other team
    /// id adds nothing.
    /// </summary>
    void OnTickAddEnergy()
    {
        AirplaneRobot air = null;
            if (m_rdata.teamId == 1)
                air = (AirplaneRobot)RobotManager.Instance.robots[6];
            if (m_rdata.teamId == 2)
                air = (AirplaneRobot)RobotManager.Instance.robots[106];
        if (air != null)
            air.AddEnergy(addEnergyValue);

    }

    /// <summary>
    /// Kills whichever timers exist; the second one exists only after the first has fired.
    /// </summary>
    public override void OnDestroy()
    {
        if (validTimer != null)
        {
            validTimer.Kill();
        }
        if(addTimespanTimer!=null)
        {
            addTimespanTimer.Kill();
        }
    }
}

/// <summary>
/// Adds no behaviour of its own and only passes the robot to the base buff.
/// </summary>
public class SnipeBuff : BattleRobotBuff
{
    public SnipeBuff(Robot robot) : base(robot)
    {
    }
}
