/*
 * Gives a centre bonus point that, after a 60-second countdown during the running match, lets at
 * most one robot per team hold the top buff named by buffkeys[0]. Accept is called on each RFID
 * read and marks the robot as present by resetting its entry in leaveTimeArray. It grants the buff
 * only when the robot's team flag (m_bRedBuffOk or m_bBlueBuffOk) is clear. Update releases robots
 * whose absence time passes 2 and rebuilds the team flags from the buffs robots still carry.
 * Attack events reduce the team's centre-point energy while that team holds the point.
 */
using System.Collections.Generic;

public class CenterPoint : LocationBase, IRfidFilter
{
    /// <summary>
    /// Set while a Red robot holds the centre buff; Accept grants the buff to a Red robot only
    /// while this is false, and m_bBlueBuffOk does the same for Blue.
    /// </summary>
    public bool m_bRedBuffOk = false;
    public bool m_bBlueBuffOk = false;
    public int m_state_cp = 0;   // 0为激活状态, 1为可获取状态
    /// <summary>
    /// Counted down by GameService.deltaTime in Update, which runs only while progress is
    /// Progress_Start; e.g. at 0.02 s per frame it reaches zero after 3000 frames.
    /// </summary>
    public float m_timer_activate = 60.0f;  // 中心增益无敌激活计时器, 比赛开始后过60秒中心增益点激活

    public CenterPoint(TeamID _teamid, List<string> _buffkeys):base(_teamid)
    {
        buffkeys = _buffkeys;
        notify_state();

        AddEvent(EventDef.RobotBeAttack, (RobotBeAttackEvent ev) => OnRobotBeAttackEvent(ev)); //RobotBase extends ServiceObject

        AddEvent(EventDef.RobotDeath, (RobotDeathEvent ev) => OnRobotDeath(ev));
    }

    /// <summary>
    /// Returns true when the robot is on an active point and either its team already holds the buff
    /// or it has just been given it; returns false before activation or for a dead robot.
    /// </summary>
    public bool Accept(int robotid)
    {
        // Before activation, reads are not even recorded as presence.
        if (m_state_cp == 0) return false;   

        // Each read restarts the robot's absence timer at 0; Update releases the robot once that
        // value exceeds 2.
        if (ownerIdArray[robotid])
        {
            leaveTimeArray[robotid] = 0;
            //最后一次敌方机器人碰撞时间计时器清零
        }
        else
        {
            ownerIdArray[robotid] = true;
            leaveTimeArray[robotid] = 0;
        }

        // A dead robot loses the buff and its team flag is recomputed from the robots still
        // carrying it, so a living teammate can claim the buff on its next read.
        if (rbMgr.robots[robotid].m_rdata.curhp <= 0)  // 死亡
        {    
            rbMgr.RemoveBuffInTop(robotid, buffkeys[0]);

            // 死亡则处于各方增益点对应队伍的相关数据进行初始化
            TeamID rbteamid = LocationBase.GetTeamID(robotid);
            if (rbteamid == TeamID.Red)
            {
                m_bRedBuffOk = IsTeamHaveBuff(rbteamid);
            }
                
            if (rbteamid == TeamID.Blue)
            {
                m_bBlueBuffOk = IsTeamHaveBuff(rbteamid);
            }

            return false; 
        }

        // If a teammate already holds the buff, the robot is accepted without a buff; e.g. Red
        // robot 1 steps on first and takes it, then Red robot 3 steps on and gets true but nothing
        // else.
        TeamID reteamid = LocationBase.GetTeamID(robotid);
        if (reteamid == TeamID.Red)
        {
            if (m_bRedBuffOk) return true;    // 当前队伍有车子拥有增益点
        }

        if (reteamid == TeamID.Blue)
        {
            if (m_bBlueBuffOk) return true;  // 当前队伍有车子拥有增益点
        }

        rbMgr.AddBuffInTop(robotid, buffkeys[0]);   // 队伍无车子拥有增益点则进行赋值
        if (LocationBase.GetTeamID(robotid) == TeamID.Red) m_bRedBuffOk = true;     // 保证该队只有一个车子有增益点
        if (LocationBase.GetTeamID(robotid) == TeamID.Blue) m_bBlueBuffOk = true;

        Shell.LogInfo_Game(LogType.Log_Robot, robotid, "Robot{0}踩上中心增益点{1}, 并获得中心增益点Buff:{2} {3} {4}",
            robotid, Shell.ConverRobotIdToName(rfidId), buffkeys[0], m_bRedBuffOk, m_bBlueBuffOk);
        return true;
    }

    /// <summary>
    /// Does nothing outside Progress_Start; otherwise releases absent robots, then advances the
    /// activation countdown.
    /// </summary>
    public override void Update()
    {
        if (DataManager.Instance.progress != (uint)ProgressEnum.Progress_Start) return;
        base.Update();

        // Ids 0 to 199 are scanned; a value above 2 releases the robot, and -1 marks the slot as
        // already released so it is not released again.
        for (int i = 0; i < 200; ++i)
        {
            if (leaveTimeArray[i] > 2)
            {
                //最近一次碰到敌方车计时器已有超过2.0f秒的时间
                //当前车辆离开增益点
                leaveTimeArray[i] = -1;
                ownerIdArray[i] = false;
                Shell.LogInfo_Game(LogType.Log_Robot, i, "Robot{0}离开Rfid:{1}", i, rfidId);
                rbMgr.RemoveBuffInTop(i, buffkeys[0]);
                Shell.LogInfo_Game(LogType.Log_Robot, i, "Robot{0}移除Buff:{1}", i, buffkeys[0]);

                // 只有激活相关设置相关数据才有效
                if (m_state_cp == 1)
                {
                    // Rebuilding the team flag here lets the next robot of that team take the buff once no teammate holds it.
                    if (LocationBase.GetTeamID(i) == TeamID.Red) m_bRedBuffOk = IsTeamHaveBuff(TeamID.Red);
                    if (LocationBase.GetTeamID(i) == TeamID.Blue) m_bBlueBuffOk = IsTeamHaveBuff(TeamID.Blue);
                }
            }

            
        }

        // 中心增益点激活计时器处理
        if (m_timer_activate > 0.0f)
        {
            // The enclosing check keeps this to a single activation: it fires on the frame the
            // timer first drops to or below zero, and Clear sets it back to 60.
            m_timer_activate -= GameService.deltaTime;
            if (m_timer_activate <= 0.0f && m_state_cp == 0)
            {
                // 计时器大于0.0f是为了当机器人处在中心增益点时, 计时器结束需要移除机器人的相应TopBuff
                for (int k = 0; k < 200; ++k)
                {
                    // Strips this buff from all 200 ids and clears both flags so the newly
                    // activated point starts with no holder.
                    rbMgr.RemoveBuffInTop(k, buffkeys[0]);
                }
                m_bRedBuffOk = false;
                m_bBlueBuffOk = false;

                m_state_cp = 1;
                notify_state();
            }
        }
    }

    /// <summary>
    /// Returns the point to its pre-activation state with a fresh 60-second countdown.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        m_bRedBuffOk = false;
        m_bBlueBuffOk = false;
        m_state_cp = 0;
        notify_state();
        m_timer_activate = 60.0f;
    }

    public void notify_state()
    {
        S2C_中心增益点_Notify_状态切换 info;
    }

    /// <summary>
    /// The event's userid is handed on, and the callee's team and presence checks are made against
    /// that id.
    /// </summary>
    void OnRobotBeAttackEvent(RobotBeAttackEvent ev)
    {
        func_减少中心增益点能量(ev.userid, ev.hittype);
    }

    void OnRobotDeath(RobotDeathEvent ev)
    {

    }

    // 士兵攻击对方中心增益点增益时, 对方队伍的中心增益点额定输出功率减去一定能量
    void func_减少中心增益点能量(int userid, int hittype)
    {
        int ret = 1;
        try
        {
            // Only these two attack types change energy; any other hit type returns at once.
            if (hittype != (int)AttackType_Enum.AT_品字飞镖 && hittype != (int)AttackType_Enum.AT_枪杆抽击) { ret = 0; return; }

            int userRobotId = userid;
            TeamID teamId = LocationBase.GetTeamID(userRobotId);
            // Robots that belong to neither Red nor Blue are ignored.
            if (teamId != TeamID.Red && teamId != TeamID.Blue) { ret = -1; return; }

            if (teamId == TeamID.Red)
            {
                if (!m_bRedBuffOk) { ret = -2; return; } // 该方无车上中心增益点返回
            }
            if (teamId == TeamID.Blue)
            {
                if (!m_bBlueBuffOk) { ret = -3; return; }
            }

            if(!ownerIdArray[userRobotId]) { ret = -4; return;}//只有停留在中心增益点上的小车可以被攻击,才可以扣减能量
            
            // Team data is indexed by the TeamID value minus one.
            TeamInfoData teamInfo = DataManager.Instance.teamInfo[(int)teamId - 1];
            // A 品字飞镖 hit costs 20 and a 枪杆抽击 hit costs 2; e.g. energy 15 hit by 品字飞镖 gives -5,
            // which the check below clamps to 0.
            if (hittype == (int)AttackType_Enum.AT_品字飞镖)
            {
                teamInfo.m_中心增益点能量 -= 20; 
            }
            else if (hittype == (int)AttackType_Enum.AT_枪杆抽击)
            {
                teamInfo.m_中心增益点能量 -= 2;
            }


            // 能量下限为0
            if (teamInfo.m_中心增益点能量 < 0) teamInfo.m_中心增益点能量 = 0;

            Shell.LogInfo_Game(LogType.Log_Robot, userRobotId, "---------Robot{0}所属队伍{1}剩余{2}点中心增益点能量-------------", userid, teamId, teamInfo.m_中心增益点能量);
        }
        catch (System.Exception ex)
        {
        }
        finally
        {
        }
    }

    /// <summary>
    /// Returns true as soon as one robot of the team carries buffkeys[0]: ids 1 to 11 for Red and
    /// 101 to 111 for any other team.
    /// </summary>
    bool IsTeamHaveBuff(TeamID teamid)
    {
        if (teamid == TeamID.Red)
        {
            for (int k = 1; k < 12; ++k)
            {
                bool temp = rbMgr.robots[k].CheckBuffExist(buffkeys[0]);
                if (temp == true) return temp;
            }
        }
        else
        {
            for (int k = 101; k < 112; ++k)
            {
                bool temp = rbMgr.robots[k].CheckBuffExist(buffkeys[0]);
                if (temp == true) return temp;
            }
        }
        return false;
    }

}
