/// <summary>
/// Time-out rule comparing pairs in order and falling through only on ties. The order is ids 10/110
/// (reason 5), then 11/111 (reason 12), then 7/107 (reason 13). After those comes RedHits against
/// BlueHits, which BattleValidateState copies from each team's totalHurt before this runs (reason
/// 9). Equal hits go to CompareTotalHP, which compares team total current HP, draws on equality and
/// overwrites the reason with 11. Example: bases 2000 each, ids 11/111 both 0, ids 7/107 both 100
/// and hits 3400 against 2900 give R_Team with reason 9.
/// </summary>
public class ResultOfTimeOutAndFirstBaseHpThenAllHits : BaseResultCondition
{
    /*
     *时间结束、按基地血量判断(如果相同按前哨站血量判断，
     *然后按双方全场打出的总伤害值判断[例如：剩3台，两台满血，一台1血，总伤害会高于剩一台满血的机器人；基于该情况]
     *（伤害的统计方式： 机器人自身一个血量值 + 此机器人打出伤害的总值）
     *然后按总血量按单独一台算哪边更高》
     */
    public override void ExcCalculateGameResult()
    {
        
        
        //第一判据：按基地血量判断，
        if (m_data.robots[10].curhp > m_data.robots[110].curhp)
        {
            m_data.Winner = (int)Winner.R_Team;
            m_data.WinReason = "时间到、按基地血量判定";
            m_data.winReasonID = 5;
        }
        else if (m_data.robots[10].curhp < m_data.robots[110].curhp)
        {
            m_data.Winner = (int)Winner.B_Team;
            m_data.WinReason = "时间到、按基地血量判定";
            m_data.winReasonID = 5;
        }

        //第二判据：如果第一判据相等，按前哨站剩余血量判断，
        else if (m_data.robots[11].curhp > m_data.robots[111].curhp)
        {
            m_data.Winner = (int)Winner.R_Team;
            m_data.WinReason = "时间到、双方基地剩余血量一致，前哨站剩余血量高的一方获胜";
            m_data.winReasonID = 12;
        }
        else if (m_data.robots[11].curhp < m_data.robots[111].curhp)
        {
            m_data.Winner = (int)Winner.B_Team;
            m_data.WinReason = "时间到、双方基地剩余血量一致，前哨站剩余血量高的一方获胜";
            m_data.winReasonID = 12;
        }
        //判据三：	如果双方基地剩余血量相等且双方前哨站都被击毁，按照哨兵剩余血量高低判断
        else if (m_data.robots[7].curhp > m_data.robots[107].curhp)
        {
            m_data.Winner = (int)Winner.R_Team;
            m_data.WinReason = "时间到、双方基地剩余血量一致且双方前哨站均被击毁，哨兵剩余血量高的一方获胜";
            m_data.winReasonID = 13;
        }
        else if (m_data.robots[7].curhp < m_data.robots[107].curhp)
        {
            m_data.Winner = (int)Winner.B_Team;
            m_data.WinReason = "时间到、双方基地剩余血量一致且双方前哨站均被击毁，哨兵剩余血量高的一方获胜";
            m_data.winReasonID = 13;
        }

        //第四判据: 按总伤害判定胜负
        else
        {
            float rTotalHits = m_data.RedHits;
            float bTotalHits = m_data.BlueHits;
            m_data.winReasonID = 9;
            m_data.WinReason = "时间到、按总伤害血量判定";
            
            //判据四，按总伤害处理
            if (rTotalHits > bTotalHits)
            {
                m_data.Winner = (int)Winner.R_Team;
                
                return;
            }
            else if (rTotalHits < bTotalHits)
            {
                m_data.Winner = (int)Winner.B_Team;
                
                return;
            }
            //如果两边总伤害相等，进行判据5
            else
            {
                CompareTotalHP();
            }

        }
    }

    //判据5 比较总血量，总血量一致就平局
    private void CompareTotalHP()
    {
        //第五判断：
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
        m_data.winReasonID = 11;
        m_data.WinReason = "时间到、基地血量和总伤害一致，按总血量判定胜负";
    }

}
