/// <summary>
/// 时间结束、基地死亡
/// </summary>
public class ResultOfTimeOutAndBasePerish: BaseResultCondition
{
    /// <summary>
    /// Three tiers, each reached only on a tie: base HP at ids 10 and 110, then ids 11 and 111,
    /// then team total current HP, where equality is a draw. Example: bases 1500 and 1500 with ids
    /// 11 and 111 at 0 and 200 gives B_Team. Only Winner is written; the reason comes from the
    /// caller.
    /// </summary>
    public override void ExcCalculateGameResult()
    {
        if (m_data.robots[10].curhp > m_data.robots[110].curhp)
        {
            m_data.Winner = (int)Winner.R_Team;
        }
        else if (m_data.robots[10].curhp < m_data.robots[110].curhp)
        {
            m_data.Winner = (int)Winner.B_Team;
        }
        //基地血量相等，按前哨站血量判断
        else if (m_data.robots[11].curhp > m_data.robots[111].curhp)
        {
            m_data.Winner = (int)Winner.R_Team;
        }
        else if (m_data.robots[11].curhp < m_data.robots[111].curhp)
        {
            m_data.Winner = (int)Winner.B_Team;
        }
        else
        {
            //基地前哨站血量相等，按总血量判断
            int rTotalHp = RobotManager.Instance.TeamTotalCurHP((int)TeamType.R_Team);
            int bTotalHp = RobotManager.Instance.TeamTotalCurHP((int)TeamType.B_Team);

            if (rTotalHp > bTotalHp)
            {
                m_data.Winner = (int)Winner.R_Team;
            }
            else if (rTotalHp < bTotalHp)
            {
                m_data.Winner = (int)Winner.B_Team;
            }
            else
            {
                //总血量一样，平局
                m_data.Winner = (int)Winner.Equal;
            }
        }
    }
}
