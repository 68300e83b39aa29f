/// <summary>
/// 时间到、直接按总血量判断
/// </summary>
public class ResultOfTimeOutAndAccordingTotal : BaseResultCondition
{
    /// <summary>
    /// Compares team total current HP; the higher total wins, and equal totals, including both
    /// zero, give a draw. WinReason and winReasonID are set by BattleValidateState before this
    /// runs.
    /// </summary>
    public override void ExcCalculateGameResult()
    {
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
            m_data.Winner = (int)Winner.Equal;
        }
    }
}
