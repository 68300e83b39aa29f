/// <summary>
/// Applies referee warnings at three levels. Each level bumps a per-team counter in
/// DataManager.teamInfo[teamid - 1]. Level 2 cuts HP across the team and deducts credit from the
/// offender. Level 3 also applies a separate HP cut to the offender. Every level ends in
/// WarningEvent, which notifies the student interface, broadcasts WarningAck to all clients and
/// sends a record event. Team ids 1 and 2 map to robot ranges starting at 1 and 101. Start must run
/// before any Level_* call, because every path uses the cached managers.
/// </summary>
public class WarningManager : GameServiceObject
{
    /// <summary>
    /// These are the level values WarningEvent compares. Only levels 1–3 have code paths in it.
    /// </summary>
    public const int WarningLevel_1 = 1;
    public const int WarningLevel_2 = 2;
    public const int WarningLevel_3 = 3;
    public const int WarningLevel_4 = 4;
    public const int WarningLevel_5 = 5;

    private DataManager m_dataMgr;
    private RobotManager m_robotMgr;
    private static WarningManager m_ins;

    private WarningManager() { }
    public static WarningManager Instance
    {
        get
        {
            if (m_ins == null)
                m_ins = new WarningManager();
            return m_ins;
        }
    }

    public override void Start()
    {
        m_dataMgr = DataManager.Instance;
        m_robotMgr = RobotManager.Instance;
    }





    /// <summary>
    /// Level 1 only counts and notifies. There is no HP or credit change, and the broadcast
    /// leftcredit stays unset.
    /// </summary>
    public void Level_1(int teamid, int robotid)
    {
        GetRangeRobotid(teamid, out int minid, out int maxid);
        // teamid is 1-based here: team 1 uses teamInfo[0] and team 2 uses teamInfo[1].
        m_dataMgr.teamInfo[teamid - 1].warning1Count++;
        WarningEvent(teamid, robotid, 1);
    }
    public void Level_2(int teamid, int robotid)
    {
        GetRangeRobotid(teamid, out int minid, out int maxid);
        m_dataMgr.teamInfo[teamid - 1].warning2Count++;
        // Every alive robot in the range, the offender included, loses round(0.05 × fixHp) HP
        // through SubHP. The offender then loses Level2DeductCredit.
        SubHP(minid, maxid, WarningConfig.Level2DeductHp);
        SubCredit(robotid, WarningConfig.Level2DeductCredit);
        WarningEvent(teamid, robotid, 2);
        string str = string.Format("对R{0}发起一次2级警告", robotid);
        Shell.LogWarning_Game(LogType.Log_Robot, robotid, str);
    }
    public void Level_3(int teamid, int robotid)
    {
        GetRangeRobotid(teamid, out int minid, out int maxid);
        m_dataMgr.teamInfo[teamid - 1].warning3Count++;
        // Credit is deducted before WarningEvent runs, so the broadcast leftcredit shows the
        // reduced value.
        SubCredit(robotid, WarningConfig.Level3DeductCredit);
        // The offender is excluded from the team-wide cut because it gets its own cut below, based
        // on Level3DeductHp.
        SubHP(minid, maxid, WarningConfig.Level2DeductHp, robotid);
        if (m_robotMgr.robots[robotid].m_rdata.curhp > 0)
        {
            // The cut is Level3DeductHp × fixHp, rounded half away from zero and capped at curhp −
            // 1. BuckleBloodByWarning receives it negated, and its return value is what
            // Proc_HitRecord records.
            int subHp = (int)System.Math.Round(WarningConfig.Level3DeductHp * m_robotMgr.robots[robotid].m_rdata.fixHp,
                System.MidpointRounding.AwayFromZero);
            //如果超出当前血量,按当前血量扣血
            if (subHp >= m_robotMgr.robots[robotid].m_rdata.curhp)
                subHp = m_robotMgr.robots[robotid].m_rdata.curhp - 1;
            subHp = m_robotMgr.robots[robotid].BuckleBloodByWarning(-subHp);
            bool death = m_robotMgr.robots[robotid].Proc_OnDeath((int)ProtomsgHealth.DamegeSourceID.SR2020_DS_violation);
            m_robotMgr.robots[robotid].Proc_HitRecord((int)ProtomsgRef.RefereeRuleHitBulletID.RH2020_HBID_unknown, subHp,
                (int)ProtomsgHealth.DamegeSourceID.SR2020_DS_violation, death);
        }
        WarningEvent(teamid, robotid, 3);
        string str = string.Format("对R{0}发起一次3级警告", robotid);
        Shell.LogWarning_Game(LogType.Log_Robot, robotid, str);
    }

    /// <summary>
    /// Ids outside 1–199, and ids with no robot, are ignored. Example: credit 4 minus 6 gives −2,
    /// which is clamped to 0, and the robot is removed through Proc_ServerKill; a result of exactly
    /// 0 is handled the same way.
    /// </summary>
    public void SubCredit(int robotid, int subVal)
    {
        if (robotid <= 0 || robotid >= 200) return;
        if (m_robotMgr.robots[robotid] == null) return;
        var rob = m_robotMgr.robots[robotid];

        //扣除驾照分
        rob.m_rdata.warningCredit -= subVal;
        string str = string.Format("对Robot{0}{1}扣了{2}分 剩余分数为{3}", robotid, Utility.GetRobotNameByRobotID(rob.m_rdata.type),
            subVal, rob.m_rdata.warningCredit);
        Shell.LogWarning_Game(LogType.Log_Robot, robotid, str);
        //罚下
        //驾照分为0
        if (rob.m_rdata.warningCredit <= 0)
        {
            rob.m_rdata.warningCredit = 0;
            rob.Proc_ServerKill();
            str = string.Format("Robot{0}{1}因驾照分为0，已自动被罚下", robotid, Utility.GetRobotNameByRobotID(rob.m_rdata.type));
            Shell.LogWarning_Game(LogType.Log_Robot, robotid, str);
        }
    }

    /// <summary>
    /// 按最大生命值比例对一方机器人扣血
    /// passRobotid: 扣血时要跳过的机器人，如果为0，则不跳过任何机器人
    /// </summary>
    public void SubHP(int min, int max, float subVal, int passRobotid = 0)
    {
        // The loop stops before max, so with the ranges from GetRangeRobotid it visits robots 1–9
        // or 101–109. Robots of type Perf, passRobotid, missing robots and robots already at 0 HP
        // are skipped.
        for (int id = min; id < max; id++)
        {
            // 复活甲的机器人跳过，该机器人收不到违规处罚扣血
            if (m_robotMgr.robots[id] != null && m_robotMgr.robots[id].m_rdata.type == RobotType.Perf) continue;
            // Since the ranges never include id 0, a passRobotid of 0 skips nobody.
            if (id == passRobotid) continue;
            Robot rob = m_robotMgr.robots[id];
            if (rob == null) continue;
            if (rob.m_rdata.curhp <= 0) continue;
            //扣血
            int subHp = (int)System.Math.Round(0.05f * rob.m_rdata.fixHp, System.MidpointRounding.AwayFromZero);
            //如果超出当前血量,按当前血量扣血
            if (subHp >= rob.m_rdata.curhp)
                subHp = rob.m_rdata.curhp - 1;
            // Example: fixHp 150 gives 7.5, which rounds away from zero to 8. With curhp 5 the cut
            // drops to 4, leaving 1 HP.
            subHp = rob.BuckleBloodByWarning(-subHp);
            bool death = rob.Proc_OnDeath((int)ProtomsgHealth.DamegeSourceID.SR2020_DS_violation);
            rob.Proc_HitRecord((int)ProtomsgRef.RefereeRuleHitBulletID.RH2020_HBID_unknown, subHp,
                (int)ProtomsgHealth.DamegeSourceID.SR2020_DS_violation, death);
        }
    }

    /// <summary>
    /// 警告事件(上通知)
    /// </summary>
    private void WarningEvent(int teamid, int robotid, int level)
    {
        //计算机器人ID范围及学生界面ID
        int minid = 0, maxid = 0;
        // sendId is 192 for team 1 and 193 for team 2. For any other teamid it stays 0 and the
        // loop below visits no robot.
        int sendId = 0;
        if (teamid == 1)
        {
            minid = 1;
            maxid = 10;
            sendId = 192;
        }
        if (teamid == 2)
        {
            minid = 101;
            maxid = 110;
            sendId = 193;
        }
        StudentInterface.SendWarning(sendId, (byte)level, (byte)robotid);


        //生成个人事件
        for (int id = minid; id < maxid; id++)
        {
            Robot rob = m_robotMgr.robots[id];
            if (rob == null) continue;

            if (level == WarningLevel_1)
            {
                RobotWarningNotify notify = new RobotWarningNotify(rob.m_rdata.userid, 1f, 1);
            }
            if (level == WarningLevel_2)
            {
                if (id == robotid)
                {
                    RobotWarningNotify notify = new RobotWarningNotify(rob.m_rdata.userid, 3f, 2);
                }
                else
                {
                    RobotWarningNotify notify = new RobotWarningNotify(rob.m_rdata.userid, 2f, 2);
                }
            }
            if (level == WarningLevel_3)
            {
                if (id == robotid)
                {
                    RobotWarningNotify notify = new RobotWarningNotify(rob.m_rdata.userid, 8f, 3);
                }
                else
                {
                    RobotWarningNotify notify = new RobotWarningNotify(rob.m_rdata.userid, 3f, 3);
                }
            }
        }

        //发送给引擎做反馈推送给自己
        var notifyData = new WarningNotify();
        notifyData.robotID = (byte)robotid;
        notifyData.type = (byte)level;
        notifyData.team = (byte)teamid;

        //如果不是违规类型1,才能反馈驾照分
        if (level != WarningLevel_1)
        {
            // The value is cast to byte and read after the caller's SubCredit. Level 1 leaves it
            // at its default.
            notifyData.leftcredit = (byte)m_robotMgr.robots[robotid].m_rdata.warningCredit;
        }

        // Broadcast to every client first. A record holding the game id, elapsed time, level, team
        // and robot is then sent as an event.
        PostProto(ProtoDef.WarningAck, notifyData, UserID.CLIENTS_ALL);

        //警告记录
        WarningNotifyRecordEvent ev = new WarningNotifyRecordEvent(0);
        ev.warningNotify = new WarningNotifyRecord();
        ev.warningNotify.gameID = m_dataMgr.game_id;
        ev.warningNotify.gameTime = m_dataMgr.passTime;
        ev.warningNotify.punishType = level;
        ev.warningNotify.teamID = teamid;
        ev.warningNotify.robotID = robotid;
        SendEvent(ev);
    }

    /// <summary>
    /// 根据队伍ID获得机器人ID范围
    /// </summary>
    private void GetRangeRobotid(int teamid, out int minid, out int maxid)
    {
        // Both outputs start at 0, so an unknown teamid yields an empty range and callers loop
        // over no robot.
        minid = 0; maxid = 0;
        if (teamid == 1)
        {
            minid = 1;
            maxid = 10;
        }
        if (teamid == 2)
        {
            minid = 101;
            maxid = 110;
        }
    }
}
