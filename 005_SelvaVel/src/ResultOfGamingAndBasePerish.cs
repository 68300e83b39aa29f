/// <summary>
/// 比赛中并且基地死亡
/// </summary>
public class ResultOfGamingAndBasePerish: BaseResultCondition
{
    /// <summary>
    /// Decides on base HP at ids 10 and 110: both zero is a draw with reason 1, and a single zero
    /// loses. The reason becomes 10 when the destroyed base's CONNCETSTATE is false, and 1
    /// otherwise. With both bases above zero, Winner and reason are left untouched.
    /// </summary>
    public override void ExcCalculateGameResult()
    {
        if (m_data.robots[10].curhp == 0 && m_data.robots[110].curhp == 0)
        {
            m_data.Winner = (int)Winner.Equal;
            m_data.WinReason = "败方基地已被摧毁";
            m_data.winReasonID = 1;
        }
        else if (m_data.robots[10].curhp == 0)
        {
            m_data.Winner = (int)Winner.B_Team;
            if (!m_data.robots[10].m_robotStateMachine.CONNCETSTATE)
            {
                m_data.WinReason = "败方基地掉线时间过长";
                m_data.winReasonID = 10;
            }
            else
            {
                m_data.WinReason = "败方基地已被摧毁";
                m_data.winReasonID = 1;
            }
        }
        else if (m_data.robots[110].curhp == 0)
        {
            m_data.Winner = (int)Winner.R_Team;
            if (!m_data.robots[110].m_robotStateMachine.CONNCETSTATE)
            {
                m_data.WinReason = "败方基地掉线时间过长";
                m_data.winReasonID = 10;
            }
            else
            {
                m_data.WinReason = "败方基地已被摧毁";
                m_data.winReasonID = 1;
            }
        }
    }
}
