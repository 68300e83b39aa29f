using UnityEngine;

/// <summary>
/// The panel for a level 2 or 3 warning to one team ("red" or "blue").
/// </summary>
public class WarningWidget : MonoBehaviour
{
    private string m_team;
    private int m_level;
    private GameControlWidget m_control;

    public void Init(string team, int level, GameControlWidget control)
    {
        m_team = team;
        m_level = level;
        m_control = control;
    }
}
