/// <summary>
/// Early-end rule on team total current HP: a side at zero loses, and both at zero is a draw. If
/// neither is zero, Winner stays unchanged; the reason text is set by BattleValidateState.
/// </summary>
public class ResultOfGamingAndAccordingTotal: BaseResultCondition
{
    public override void ExcCalculateGameResult()
    {
        int rTotalHp = RobotManager.Instance.TeamTotalCurHP((int)TeamType.R_Team);
        int bTotalHp = RobotManager.Instance.TeamTotalCurHP((int)TeamType.B_Team);

        if (rTotalHp == 0 && bTotalHp == 0)
        {
            m_data.Winner = (int)Winner.Equal;
        }
        else if (rTotalHp == 0)
        {
            m_data.Winner = (int)Winner.B_Team;
        }
        else if (bTotalHp == 0)
        {
            m_data.Winner = (int)Winner.R_Team;
        }
    }

}
