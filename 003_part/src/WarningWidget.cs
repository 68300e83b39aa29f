using UnityEngine;
using TMPro;

/// <summary>
/// The panel for a level 2 or 3 warning to one team ("red" or "blue"). The operator picks the warned
/// robot (btn_robots[i] is robot i + 1 of the team), then OK sends "-warning team level robot", as
/// the level 1 buttons send theirs, and starts the panel's countdown; either button closes it.
/// </summary>
public class WarningWidget : MonoBehaviour
{
    public TextMeshPro text;
    public ComplexBtn[] btn_robots;
    public ComplexBtn btn_ok;
    public ComplexBtn btn_cancel;

    private string m_team;
    private int m_level;
    private GameControlWidget m_control;
    private int m_robotID;

    public void Init(string team, int level, GameControlWidget control)
    {
        m_team = team;
        m_level = level;
        m_control = control;
        text.text = string.Format("Lv{0} WARN {1}", m_level, m_team);
    }

    void Start()
    {
        for (int i = 0; i < btn_robots.Length; i++)
        {
            int robotID = (m_team == "red" ? 0 : 100) + i + 1;
            btn_robots[i].AddListener(() => OnRobot(robotID));
        }
        btn_ok.AddListener(OnOk);
        btn_cancel.AddListener(OnCancel);
    }

    void OnRobot(int robotID)
    {
        m_robotID = robotID;
        text.text = string.Format("Lv{0} WARN {1}", m_level, GetRobotName());
    }

    /// <summary>
    /// The countdown is one second, as level 1's, labelled with the warned robot.
    /// </summary>
    void OnOk()
    {
        if (m_robotID == 0)
        {
            UIWidgetFactory.ShowMessageBox("请选择被警告的机器人");
            return;
        }
        GMWidget.SendGMComment("-warning {0} {1} {2}", m_team, m_level, m_robotID);
        m_control.SetCountdownTime(" " + GetRobotName(), 1, m_level, m_team == "red" ? 1 : 2);
        Destroy(gameObject);
    }

    void OnCancel()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// R3 for red 3, B3 for blue 103, as the robot rows name them.
    /// </summary>
    string GetRobotName()
    {
        return m_robotID < 100 ? "R" + m_robotID : "B" + (m_robotID - 100);
    }
}
