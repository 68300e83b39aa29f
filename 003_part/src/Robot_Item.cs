/*
 * Drives one robot's status row. SetRobotID fixes the index into DataManager's robots, and every
 * updater reads that entry, so it should be called before the first Update. Each frame Update
 * polls that record and redraws the name, HP bar, experience, level, killer, connection, survival,
 * signal, warning credit, speed and shooter icon. Most updaters cache the last value and redraw
 * only on change. The buttons send text commands through ConfirmOrder or GMWidget after guard
 * checks. A click on the header or body either opens the power panel or sends a pending judge
 * message to this robot's client.
 */
using UnityEngine;
using TMPro;
using System;

public class Robot_Item : MonoBehaviour
{
    public TextMeshPro robot_id;
    public TextMeshPro robot_name;
    public TextMeshPro robot_level;
    public TextMeshPro robot_exp;
    public SpriteRenderer client_connection;
    public SpriteRenderer warning_image;
    public TextMeshPro warning_credit;
    public TextMeshPro robot_connection_state;
    public TextMeshPro robot_survival_state;
    public TextMeshPro robot_muderer;
    public TextMeshPro robot_rssi;
    public TextMeshPro client_speed;
    public ComplexBtn btn_reset;
    public ComplexBtn btn_revive;
    public ComplexBtn btn_kill;
    public ComplexBtn btn_kickClient;
    public ComplexBtn btn_header;
    public ComplexBtn btn_item;
    public TextMeshPro robot_hp;
    public SpriteRenderer robot_hp_slider;
    public SpriteRenderer background;
    public BuffManager buffWidget;
    public GameObject prefPowerSubPanel;
    public GameObject robotHPCommponent;
    public GameObject airplaneCommponent;
    public TextMeshPro airplaneLabel;
    public ComplexBtn airplaneBtn;
    public SpriteRenderer smallShooter;
    public Color color_red;
    public Color color_blue;
    public Color color_airplane;

    [HideInInspector]
    public int m_robotID;
    /// <summary>
    /// The -1 starting values differ from typical data, so the first Update normally draws these
    /// fields.
    /// </summary>
    private int m_robotHP = -1;
    private int m_roboiFixHP = -1;
    private int m_robotLevel;
    private int m_robotType;
    private float m_robotExp = -1;
    private float m_robotFixExp;
    private int m_robotDeathState = -1;
    private byte m_robotRssi;
    private bool m_robotConnectionState;
    private bool m_robotSurvivalState;
    private int m_warningCredit;
    private int m_murderid = -1;

    /// <summary>
    /// Starts at 2, so the first status of 0 or 1 sets the sprite.
    /// </summary>
    private int m_client_connection_state = 2;
    /// <summary>
    /// passTime recorded when the connection drops while progress is 5. UpdateOfflineTime counts
    /// from it.
    /// </summary>
    private float m_offline_time;
    private bool m_offline_state;
    private DataManager m_data;
    private MainUI m_mainUI;
    // Use this for initialization
    void Start ()
    {
        m_data = DataManager.Instance;
        m_mainUI = MainUI.Instance;
        // Shown at first. UpdateRobotSurvivalState hides it while the robot is alive.
        robot_muderer.enabled = true;
        robot_level.enabled = false;
        robot_exp.enabled = false;
        InitButtonsCallBack();
    }
	
	// Update is called once per frame
	void Update ()
    {
        UpdateRobotType();
        UpdateRobotHP();
        UpdateRobotExp();
        UpdateRobotLevel();
        UpdateRobotConnectionState();
        UpdateRobotSurvivalState();
        UpdateBMuderer();
        UpdateClientConnectionState();
        UpdateRobotRssi();
        UpdateOfflineTime();
        UpdateWarningCredit();
        UpdateClientSpeed();
        UpdateSmallShooterStatus();

        // Only the two airplane ids show the resupply text, each reading its own team's flag.
        if(m_robotID == RobotUserID.ROBOT_REDAIRPLANE)
        {
            if(m_data.redCanAdd)
            {
                airplaneLabel.text = "无人机可以补弹";
            }
            else
            {
                airplaneLabel.text = "无人机不可以补弹";
            }
        }

        if (m_robotID == RobotUserID.ROBOT_BLUEAIRPLANE)
        {
            if (m_data.blueCanAdd)
            {
                airplaneLabel.text = "无人机可以补弹";
            }
            else
            {
                airplaneLabel.text = "无人机不可以补弹";
            }
        }
    }

    public void SetRobotID(int id)
    {
        m_robotID = id;
        buffWidget.RobotID = m_robotID;

        // Ids below 12 are red and named directly. Other ids are blue with 100 subtracted, so 103
        // shows "B3".
        if (id < 12)
        {
            robot_id.text = "R" + id;
            robot_hp_slider.color = color_red;
        }
        else
        {
            robot_id.text = "B" + (id - 100);
            robot_hp_slider.color = color_blue;
        }

        // Airplane rows take the airplane tint, show the airplane controls and hide the HP text.
        if(id == RobotUserID.ROBOT_REDAIRPLANE || id == RobotUserID.ROBOT_BLUEAIRPLANE)
        {
            background.color = color_airplane;
            airplaneCommponent.SetActive(true);
            robot_hp.gameObject.SetActive(false);
        }

    }

    void UpdateRobotType()
    {
        // The type starts at 0, so the first nonzero type is drawn. Unlisted types leave the
        // previous name and visibility in place.
        if (m_robotType == m_data.robots[m_robotID].type) { return; }

        m_robotType = m_data.robots[m_robotID].type;
        switch (m_robotType)
        {
            case 2:
                robot_name.text = "Hero";
                robot_exp.enabled = true;
                robot_level.enabled = true;
                client_connection.gameObject.SetActive(true);
                break;
            case 3:
                robot_name.text = "Engineer";
                robot_exp.enabled = false;
                robot_level.enabled = false;
                client_connection.gameObject.SetActive(true);
                break;
            case 4:
                robot_name.text = "Sentry";
                robot_exp.enabled = false;
                robot_level.enabled = false;
                client_connection.gameObject.SetActive(false);
                break;
            case 5:
                robot_name.text = "Aerial";
                robot_exp.enabled = false;
                robot_level.enabled = false;
                client_connection.gameObject.SetActive(true);
                break;
            case 128:
                robot_name.text = "Base";
                robot_exp.enabled = false;
                robot_level.enabled = false;
                client_connection.gameObject.SetActive(false);
                break;
            case 1:
                robot_name.text = "Standard";
                robot_exp.enabled = true;
                robot_level.enabled = true;
                client_connection.gameObject.SetActive(true);
                break;
            case 6:
                robot_name.text = "Missile";
                robot_exp.enabled = false;
                robot_level.enabled = false;
                client_connection.gameObject.SetActive(false);
                break;
            case 7:
                robot_name.text = "Radar";
                robot_exp.enabled = false;
                robot_level.enabled = false;
                client_connection.gameObject.SetActive(false);
                break;
            case 8:
                robot_name.text = "  OutPost";
                robot_exp.enabled = false;
                robot_level.enabled = false;
                client_connection.gameObject.SetActive(false);
                break;
        }
    }

    void UpdateRobotHP()
    {
        // Redraws when either the current or the maximum HP changes.
        if (m_robotHP == m_data.robots[m_robotID].curhp && m_roboiFixHP == m_data.robots[m_robotID].fixHp) { return; }

        m_robotHP = m_data.robots[m_robotID].curhp;
        m_roboiFixHP = m_data.robots[m_robotID].fixHp;
        Vector3 temp = robot_hp_slider.transform.localScale;
        // A zero maximum gives an empty bar instead of a division by zero.
        if (m_robotHP == 0 || m_data.robots[m_robotID].fixHp == 0)
        {
            temp.x = 0;
        }
        else
        {
            temp.x = (float)m_robotHP / m_data.robots[m_robotID].fixHp;
        }
        // A full bar is 3 scale units wide, so 150 / 300 HP gives 0.5 * 3 = 1.5.
        temp.x *= 3.0f;
        robot_hp_slider.transform.localScale = temp;
        robot_hp.text = m_robotHP + "/" + m_data.robots[m_robotID].fixHp;
    }

    void UpdateRobotLevel()
    {
        if (m_robotLevel == m_data.robots[m_robotID].level) { return; }

        m_robotLevel = m_data.robots[m_robotID].level;
        robot_level.text = "Lv:" + m_robotLevel;
    }

    void UpdateRobotExp()
    {
        // The value is stored and then rounded to one decimal, half away from zero, so 12.25 shows
        // as 12.3.
        if (m_robotExp == m_data.robots[m_robotID].curExp && m_robotFixExp == m_data.robots[m_robotID].fixExpUpgradeNeed) { return; }
        m_robotExp = m_data.robots[m_robotID].curExp;
        m_robotFixExp = m_data.robots[m_robotID].fixExpUpgradeNeed;
        m_robotExp = (float)Math.Round((Double)m_robotExp, 1, MidpointRounding.AwayFromZero);
        robot_exp.text = m_robotExp + "/" + m_robotFixExp;
    }

    void UpdateBMuderer()
    {
        if (m_murderid == m_data.robots[m_robotID].murderId) { return; }

        m_murderid = m_data.robots[m_robotID].murderId;
        // Zero or below means no known killer. Ids below 10 are red. Larger ids are blue less 100,
        // so 105 shows "Killer:B5".
        if (m_murderid <= 0)
        {
            robot_muderer.text = "K: UNK";
        }
        else if (m_murderid < 10)
        {
            robot_muderer.text = "Killer:R" + m_murderid;
        }
        else
        {
            robot_muderer.text = "Killer:B" + (m_murderid - 100);
        }
    }

    void UpdateRobotConnectionState()
    {
        if (m_robotConnectionState == m_data.robots[m_robotID].robotStatus.connState) { return; }
        m_robotConnectionState = m_data.robots[m_robotID].robotStatus.connState;

        if (m_robotConnectionState)
        {
            robot_connection_state.text = "Online";
            robot_connection_state.color = Color.white;
        }
        else
        {
            // A drop while progress is 5 is shown as an exception and timestamped. At other
            // progress values it reads only "Offline".
            if (m_data.progress == 5)
            {
                robot_connection_state.text = "Connect Exception";
                m_offline_time = m_data.passTime;
            }
            else { robot_connection_state.text = "Offline"; }
            robot_connection_state.color = color_red;
        }
    }

    void UpdateClientConnectionState()
    {
        if (m_client_connection_state == m_data.robots[m_robotID].clientStatusData) { return; }

        m_client_connection_state = m_data.robots[m_robotID].clientStatusData;
        // Status 1 shows the normal sprite, and any other value shows the error sprite.
        if (m_client_connection_state == 1)
        {
            client_connection.sprite = SpritesManager.GetSprite_Static("robot_clientloginstatus_narmal");
        }
        else
        {
            client_connection.sprite = SpritesManager.GetSprite_Static("robot_error");
        }
    }

    void UpdateRobotSurvivalState()
    {
        // Runs every frame with no cache, so the revive countdown keeps updating.
        m_robotSurvivalState = m_data.robots[m_robotID].robotStatus.survivalState;
        m_robotDeathState = m_data.robots[m_robotID].robotStatus.deathSubState;

        if (m_robotSurvivalState)
        {
            robot_muderer.enabled = false;
            robot_survival_state.text = "Alive";
        }
        else
        {
            robot_muderer.enabled = true;
            switch (m_robotDeathState)
            {
                case 5:
                    // Sub-state 5 shows the remaining revive time truncated to whole seconds.
                    robot_survival_state.text = (int)m_data.robots[m_robotID].remaindReviveTime + string.Empty; break;
                case 6:
                    robot_survival_state.text = "REVal"; break;
                case 7:
                    robot_survival_state.text = "To REV"; break;
                case 8:
                    robot_survival_state.text = "NonREV"; break;
                default:
                    robot_survival_state.text = "UNK ST"; break;
            }
        }
    }

    void UpdateRobotRssi()
    {
        if (m_robotRssi != m_data.robots[m_robotID].rssi)
        {
            m_robotRssi = m_data.robots[m_robotID].rssi;
            robot_rssi.text = string.Empty + m_robotRssi;
        }
    }

    void UpdateOfflineTime()
    {
        // Runs after UpdateRobotConnectionState in each frame and overwrites its text while the
        // robot is offline but alive. For example, passTime 130.4 with an offline time of 100
        // shows "Connect Exception-30" followed by the seconds suffix.
        if (m_data.progress == 5 
            && !m_robotConnectionState
            && m_robotSurvivalState)
        {
            m_offline_state = true;
            robot_connection_state.text = "Connect Exception-" + Mathf.RoundToInt(m_data.passTime - m_offline_time) + "秒";
        }
    }

    void UpdateWarningCredit()
    {
        if (m_warningCredit == m_data.robots[m_robotID].warningCredit) { return; }

        m_warningCredit = m_data.robots[m_robotID].warningCredit;
        // Above 5 the icon is hidden. From 3 to 5 a yellow icon is shown at scale 0.2. At 2 or
        // below a red icon is shown at scale 0.07. The number is shown in every case.
        if (m_warningCredit > 5)
        {
            warning_image.enabled = false;
        }
        else if (m_warningCredit > 2)
        {
            warning_image.sprite = SpritesManager.GetSprite_Static("robot_warning_yellow");
            warning_image.enabled = true;
            warning_image.transform.localScale = new Vector3(0.2f, 0.2f);
        }
        else
        {
            warning_image.sprite = SpritesManager.GetSprite_Static("robot_warning_red");
            warning_image.enabled = true;
            warning_image.transform.localScale = new Vector3(0.07f, 0.07f);
        }

        warning_credit.text = m_warningCredit + string.Empty;
    }

    void UpdateClientSpeed()
    {
        int speed = m_data.robots[m_robotID].vtmData.current_speed_rate;

        // A nonzero speed below 15000 is drawn red. Zero stays white.
        if (speed < 15000 && speed != 0)
        {
            client_speed.color = Color.red;
        }
        else
        {
            client_speed.color = Color.white;
        }
        client_speed.text = "v:" + speed;

        // Types 4 and 128, Sentry and Base in UpdateRobotType, show no speed text.
        if (m_data.robots[m_robotID].type == 4 || m_data.robots[m_robotID].type == 128)
        {
            client_speed.text = string.Empty;
        }
    }

    void UpdateSmallShooterStatus()
    {
        // Uses the connection state cached earlier in this frame by UpdateRobotConnectionState, so
        // the call order in Update matters. A transparent colour hides the icon.
        RobotModuleErrorInfo data = m_data.robots[m_robotID].moduleInfo;

        if (m_robotConnectionState)
        {
            if (m_data.robots[m_robotID].type == 1)
            {
                // Type 1 is green with two small shooters. It is red only when both detect flags 0
                // and 2 are set and one shooter is counted.
                if (data.smallShooterNum == 2)
                {
                    smallShooter.color = Color.green;
                }
                else
                {
                    if (m_data.robots[m_robotID].shooterDetect0 && m_data.robots[m_robotID].shooterDetect2 && data.smallShooterNum == 1)
                    {
                        smallShooter.color = Color.red;
                    }
                    else
                    {
                        smallShooter.color = new Color(1, 1, 1, 0);
                    }
                }
            }
            else if (m_data.robots[m_robotID].type == 2 || m_data.robots[m_robotID].type == 3)
            {
                // Types 2 and 3 are green with one small shooter. They are red when detect flag 0
                // is set and none is counted.
                if (data.smallShooterNum == 1)
                {
                    smallShooter.color = Color.green;
                }
                else
                {
                    if (m_data.robots[m_robotID].shooterDetect0 && data.smallShooterNum == 0)
                    {
                        smallShooter.color = Color.red;
                    }
                    else
                    {
                        smallShooter.color = new Color(1, 1, 1, 0);
                    }
                }
            }
            else
            {
                smallShooter.color = new Color(1, 1, 1, 0);
            }

        }
        else
        {
            smallShooter.color = new Color(1, 1, 1, 0);
        }
    }

    void InitButtonsCallBack()
    {
        btn_reset.AddListener(OnResetRobot);
        btn_revive.AddListener(OnReviveRobot);
        btn_kill.AddListener(OnKillRobot);
        btn_kickClient.AddListener(OnKickClient);
        // The header and the body both lead to the same click handler.
        btn_header.AddListener(OnRobotItemClickEvent);
        btn_item.AddListener(OnRobotItemClickEvent);
        airplaneBtn.AddListener(OnNotCanAdd);
    }

    private void OnNotCanAdd()
    {
        // Returns before sending if Utility reports no server connection.
        if (!Utility.IsConnectServer())
        {
            UIWidgetFactory.ShowMessageBox("未连接服务器");
            return;
        }

        // Each airplane id maps to its own airport id. On a row with neither id, no command is
        // sent, but the sent message still appears.
        if (m_robotID == RobotUserID.ROBOT_REDAIRPLANE)
        {
            GMWidget.SendGMComment("-airportnotcan {0}", UserID.ENV_AIRPORT1);
        }
        
        if(m_robotID == RobotUserID.ROBOT_BLUEAIRPLANE)
        {
            GMWidget.SendGMComment("-airportnotcan {0}", UserID.ENV_AIRPORT2);
        }

        UIWidgetFactory.ShowMessageBox("已发送不可加弹请求", 1.0f);
    }

    void OnResetRobot()
    {        
        // Reset, revive and kill all pass CheckException before a confirmation dialog is shown.
        if (CheckException()) { return; }
        UIWidgetFactory.ConfirmOrder("Confirm {0} Robot Reset", "-reset {0}", m_robotID);
    }

    void OnReviveRobot()
    {
        if (CheckException()) { return; }
        UIWidgetFactory.ConfirmOrder("Revive {0}", "-resurgence {0}", m_robotID);
    }

    void OnKillRobot()
    {
        if (CheckException()) { return; }
        UIWidgetFactory.ConfirmOrder("Confirm {0} Robot Defeat", "-kill {0}", m_robotID);

    }

    void OnKickClient()
    {
        // Kicking the client is not guarded by CheckException.
        UIWidgetFactory.ConfirmOrder("Confirm {0} Robot Ejection", "-kickclient {0}", m_robotID);
    }

    private bool CheckException()
    {
        // Checks run in order: progress 0, then this robot's connection, then its join state. The
        // first failure shows its message and returns true to stop the caller.
        if (m_data.progress == 0)
        {
            UIWidgetFactory.ShowMessageBox("Server not connected");
            return true;
        }

        if (!m_data.robots[m_robotID].robotStatus.connState)
        {
            UIWidgetFactory.ShowMessageBox("该机器人未连接服务器");
            return true;
        }

        if (!m_data.robots[m_robotID].robotStatus.joinState)
        {
            UIWidgetFactory.ShowMessageBox("This robot has not entered the stage");
            return true;
        }

        return false;
    }

    //处理机器人点击事件
    private void OnRobotItemClickEvent()
    {

        // With no judge widget open, a click opens the power panel. Otherwise the click delivers
        // the widget's message to this robot.
        if (m_mainUI.m_judgeWidget == null)
        {
            OnHeaderShowPower();
        } else
        {
            OnSendJudgeMessage();
        }
    }

    private void OnHeaderShowPower()
    {
        // Both the panel and its PowerPlot child get this robot's id.
        GameObject panel = PannelManager.CreatePannel("Prefabs/PowerSubPanel/PowerSubpanel");
        panel.GetComponent<PowerSubPanel>().robotID = m_robotID;
        panel.GetComponentInChildren<PowerPlot>().robotID = m_robotID;
    }

    private void OnSendJudgeMessage()
    {
        string message = m_mainUI.m_judgeWidget.GetMessage();
        GMWidget.SendGMComment("-sendmsgtoclient {0} {1}", m_robotID, message);
        // The widget is destroyed and its reference cleared, so the next click opens the power
        // panel again.
        GameObject.Destroy(m_mainUI.m_judgeWidget.gameObject);
        m_mainUI.m_judgeWidget = null;
    }
}
