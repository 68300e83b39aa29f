/// <summary>
/// Decides a finished match's winner and records the outcome in the inherited m_data as Winner,
/// WinReason and winReasonID. The first class checks for elimination using each team's total
/// current HP. If neither team is eliminated, it compares damage tallies built from robot HP loss.
/// The second class settles a timeout through a chain of tie-breaks: base HP, then fortress HP, or
/// sentry HP when both fortresses are at zero. After that it compares the RedHits/BlueHits already
/// in m_data, then total team HP, and only then declares a draw.
/// </summary>
public class ResultOfGamingICRA : BaseResultCondition
{
    public override void ExcCalculateGameResult()
    {
        int RedCurHp = RobotManager.Instance.TeamTotalCurHP((int)eTeamType.RedTeam);
        int BlueCurHp = RobotManager.Instance.TeamTotalCurHP((int)eTeamType.BlueTeam);
        int RedTotalHurt = 0;
        int BlueTotalHurt = 0;
        // Requires non-null entries at indices 1–9 and 101–109, so the array must hold at least
        // 110 slots.
        Robot[] robots = RobotManager.Instance.robots;
        for (int i = 1; i < 10; i++)
        {
            // Robots that never joined are skipped, so unused slots add no damage even if their HP
            // fields differ.
            if (robots[i].m_rdata.m_robotStateMachine.JOINSTATE == false)
            {
                continue;
            }
            // Each joined robot adds the HP it has lost. For example, fixHp 200 with curhp 150
            // adds 50 to the tally.
            BlueTotalHurt += robots[i].m_rdata.fixHp - robots[i].m_rdata.curhp;
        }

        for (int i = 101; i < 110; i++)
        {
            if (robots[i].m_rdata.m_robotStateMachine.JOINSTATE == false)
            {
                continue;
            }
            RedTotalHurt += robots[i].m_rdata.fixHp - robots[i].m_rdata.curhp;
        }

        // The same tallies go both into the hit fields and into each teamInfo entry, with index 0
        // for red and 1 for blue.
        m_data.RedHits = RedTotalHurt;
        m_data.BlueHits = BlueTotalHurt;
        m_data.teamInfo[0].totalHurt = RedTotalHurt;
        m_data.teamInfo[1].totalHurt = BlueTotalHurt;

        // The both-zero case must be tested first. Otherwise the red-zero branch below would award
        // blue a win when both sides are wiped out.
        if (RedCurHp == 0 && BlueCurHp == 0)
        {
            m_data.Winner = (int)eTeamType.Flat;
            m_data.WinReason = "败方机器人已被全部歼灭";
            m_data.winReasonID = (int)eWinReasonICRA.C_Destroy;
        }
        else if (RedCurHp == 0)
        {
            m_data.Winner = (int)eTeamType.BlueTeam;
            m_data.WinReason = "败方机器人已被全部歼灭";
            m_data.winReasonID = (int)eWinReasonICRA.C_Destroy;
        }
        else if (BlueCurHp == 0)
        {
            m_data.Winner = (int)eTeamType.RedTeam;
            m_data.WinReason = "败方机器人已被全部歼灭";
            m_data.winReasonID = (int)eWinReasonICRA.C_Destroy;
        }
        else
        {
            // This branch is reached only when both teams still have HP. Whichever tally is larger
            // wins, and equal tallies give a draw.
            if (RedTotalHurt > BlueTotalHurt)
            {
                m_data.Winner = (int)eTeamType.RedTeam;
                m_data.WinReason = "时间到、按总伤害血量判定";
                m_data.winReasonID = (int)eWinReasonICRA.C_TimeOut_Campare_HurntPoint;
            }
            else if (RedTotalHurt < BlueTotalHurt)
            {
                m_data.Winner = (int)eTeamType.BlueTeam;
                m_data.WinReason = "时间到、按总伤害血量判定";
                m_data.winReasonID = (int)eWinReasonICRA.C_TimeOut_Campare_HurntPoint;
            }
            else
            {
                m_data.Winner = (int)eTeamType.Flat;
                m_data.WinReason = "时间到、按总伤害血量判定";
                m_data.winReasonID = (int)eWinReasonICRA.C_TimeOut_Campare_HurntPoint;
            }
        }
    }
}

public class ResultOfTimeOutAnd2020Season : BaseResultCondition
{
    public override void ExcCalculateGameResult()
    {
        // Base HP decides first. The later checks run only when both bases have exactly equal HP.
        if (m_data.robots[(int)eRobotType.RED_BASE].curhp > m_data.robots[(int)eRobotType.BLUE_BASE].curhp)
        {
            m_data.Winner = (int)eTeamType.RedTeam;
            m_data.winReasonID = (int)eWinReasonICRA.B_TimeOut_Campare_Result;
            m_data.WinReason = "时间到、按基地血量判定";
        }
        else if (m_data.robots[(int)eRobotType.RED_BASE].curhp < m_data.robots[(int)eRobotType.BLUE_BASE].curhp)
        {
            m_data.Winner = (int)eTeamType.BlueTeam;
            m_data.winReasonID = (int)eWinReasonICRA.B_TimeOut_Campare_Result;
            m_data.WinReason = "时间到、按基地血量判定";
        }
        else
        {
            // When both fortresses are at 0, sentry HP is compared instead. For example, bases at
            // 500/500, fortresses at 0/0 and sentries at 200/150 make red the winner.
            if (m_data.robots[(int)eRobotType.RED_FORTRESS].curhp == m_data.robots[(int)eRobotType.BLUE_FORTRESS].curhp &&
                m_data.robots[(int)eRobotType.BLUE_FORTRESS].curhp == 0)
            {
                if (m_data.robots[(int)eRobotType.RED_SENTRY].curhp > m_data.robots[(int)eRobotType.BLUE_SENTRY].curhp)
                {
                    m_data.Winner = (int)eTeamType.RedTeam;
                    m_data.winReasonID = (int)eWinReasonICRA.B_TimeOut_Campare_Sentry;
                    m_data.WinReason = "时间到、双方基地剩余血量一致且双方前哨站均被击毁，哨兵剩余血量高的一方获胜";
                }
                else if (m_data.robots[(int)eRobotType.RED_SENTRY].curhp < m_data.robots[(int)eRobotType.BLUE_SENTRY].curhp)
                {
                    m_data.Winner = (int)eTeamType.BlueTeam;
                    m_data.winReasonID = (int)eWinReasonICRA.B_TimeOut_Campare_Sentry;
                    m_data.WinReason = "时间到、双方基地剩余血量一致且双方前哨站均被击毁，哨兵剩余血量高的一方获胜";
                }
                else
                {
                    // Equal sentry HP falls through to the damage comparison, the same as equal
                    // nonzero fortress HP.
                    CompareTotalHurts();
                }
            }
            else if (m_data.robots[(int)eRobotType.RED_FORTRESS].curhp > m_data.robots[(int)eRobotType.BLUE_FORTRESS].curhp)
            {
                m_data.Winner = (int)eTeamType.RedTeam;
                m_data.winReasonID = (int)eWinReasonICRA.B_TimeOut_Campare_Outpost;
                m_data.WinReason = "时间到、双方基地剩余血量一致，前哨站剩余血量高的一方获胜";
            }
            else if (m_data.robots[(int)eRobotType.RED_FORTRESS].curhp < m_data.robots[(int)eRobotType.BLUE_FORTRESS].curhp)
            {
                m_data.Winner = (int)eTeamType.BlueTeam;
                m_data.winReasonID = (int)eWinReasonICRA.B_TimeOut_Campare_Outpost;
                m_data.WinReason = "时间到、双方基地剩余血量一致，前哨站剩余血量高的一方获胜";
            }
            else
            {
                CompareTotalHurts();
            }
        }
    }
    /// <summary>
    /// Compares the hit counts already stored in m_data. This method does not compute them itself.
    /// </summary>
    private void CompareTotalHurts()
    {
        float redHits = m_data.RedHits;
        float blueHits = m_data.BlueHits;
        // The reason is set before comparing. When the hits tie, CompareTotalHP overwrites both
        // reason fields.
        m_data.winReasonID = (int)eWinReasonICRA.B_TimeOut_Campare_HurntPoint;
        m_data.WinReason = "时间到、双方前哨站均未被击毁且前哨站剩余血量一致，全队伤害血量高的一方获";
        if (redHits > blueHits)
        {
            m_data.Winner = (int)eTeamType.RedTeam;
        }
        else if (redHits < blueHits)
        {
            m_data.Winner = (int)eTeamType.BlueTeam;
        }
        else
        {
            CompareTotalHP();
        }
    }
    /// <summary>
    /// Last tie-break: the team with more total current HP wins, and equal totals give a draw.
    /// </summary>
    private void CompareTotalHP()
    {
        int redCurHp = RobotManager.Instance.TeamTotalCurHP((int)eTeamType.RedTeam);
        int BlueCurHp = RobotManager.Instance.TeamTotalCurHP((int)eTeamType.BlueTeam);
        if (redCurHp > BlueCurHp)
        {
            m_data.Winner = (int)eTeamType.RedTeam;
        }
        else if (redCurHp < BlueCurHp)
        {
            m_data.Winner = (int)eTeamType.BlueTeam;
        }
        else
        {
            m_data.Winner = (int)eTeamType.Flat;
        }
        // Set after the comparison, so every outcome here, a draw included, carries this reason.
        m_data.winReasonID = (int)eWinReasonICRA.B_TimeOut_Campare_TotalHP;
        m_data.WinReason = "时间到、双方基地、前哨站、哨兵机器人剩余血量、伤害血量一致，总剩余血量高者胜利(总剩余血量一致,平局)";
    }
}
