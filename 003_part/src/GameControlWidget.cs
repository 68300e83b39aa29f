/*
 * Drives the referee control panel: buttons send text commands through GMWidget.SendGMComment,
 * either directly or after a UIWidgetFactory.ConfirmOrder dialog, and the panel shows state from
 * DataManager and from GameProgressNotify messages. Start wires the button callbacks, caches the
 * DataManager and SpritesManager singletons, subscribes to progress notifications and hides the
 * six countdown texts. Each frame Update refreshes the six warning-count labels from teamInfos and
 * advances the countdown timers. Level 1 warnings start their countdown here, while level 2 and 3
 * open a WarningWidget panel, and SetCountdownTime is the public entry that starts the level 2 and
 * 3 countdowns.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;
using Message;

public class GameControlWidget : MonoBehaviour
{

    public ComplexBtn btn_skipStart;
    public ComplexBtn btn_resetGame;
    public ComplexBtn btn_reviveAllRobot;
    public ComplexBtn btn_killAllRobot;
    public ComplexBtn btn_openWebLog;
    public ComplexBtn btn_tieOrUnusualEnd;
    public ComplexBtn btn_resetBaseAmor;
    public ComplexBtn btn_Middle;

    public ComplexBtn btn_redLevel1;
    public ComplexBtn btn_redlevel2;
    public ComplexBtn btn_redLevel3;
    public ComplexBtn btn_bluelevel1;
    public ComplexBtn btn_bluelevel2;
    public ComplexBtn btn_bluelevel3;

    public TextMeshPro text_redWarningLevel1;
    public TextMeshPro text_redWarningLevel2;
    public TextMeshPro text_redWarningLevel3;

    public TextMeshPro text_blueWarningLevel1;
    public TextMeshPro text_blueWarningLevel2;
    public TextMeshPro text_blueWarningLevel3;

    public TextMeshPro text_redlevel1countdownTime;
    public TextMeshPro text_redlevel2countdownTime;
    public TextMeshPro text_redlevel3countdownTime;
    public TextMeshPro text_bluelevel1countdownTime;
    public TextMeshPro text_bluelevel2countdownTime;
    public TextMeshPro text_bluelevel3countdownTime;

    /// <summary>
    /// Remaining countdown seconds per team and warning level; zero means idle, and
    /// UpdateCountDownTime only ticks a timer while it is non-zero.
    /// </summary>
    private float red1;
    private float red2;
    private float red3;
    private float blue1;
    private float blue2;
    private float blue3;


    public SpriteRenderer sp_Middle;
    public TextMeshPro text_MiddlePro;

    public Collider2D collider_btn;

    private DataManager m_data;
    private SpritesManager m_spritsMgr;

    /// <summary>
    /// Last warning counts written to the labels, so each UpdateRedLevel and UpdateBlueLevel method
    /// rewrites its text only when DataManager's count has changed. They start at 0, so a count of
    /// 0 is never written and the label keeps its scene text until the first non-zero count
    /// arrives.
    /// </summary>
    private int red_warningLevel1Sum;
    private int red_warningLevel2Sum;
    private int red_warningLevel3Sum;

    private int blue_warningLevel1Sum;
    private int blue_warningLevel2Sum;
    private int blue_warningLevel3Sum;

    /// <summary>
    /// Suffix text shown after the level 2 and level 3 countdowns, set by SetCountdownTime.
    /// </summary>
    private string label_red2=string.Empty;
    private string label_red3 = string.Empty;
    private string label_blue2 = string.Empty;
    private string lable_blue3 = string.Empty;

    // Use this for initialization
    void Start()
    {
        InitButtonCallback();
        m_data = DataManager.Instance;
        m_spritsMgr = SpritesManager.Instance;
        //可重设按钮
        ThreadPool.MainLoop.RegisterMessage(EventDef.GameProgressNotify, OnGameProgressNotify);
        //开始隐藏计时
        text_redlevel1countdownTime.enabled = false;
        text_redlevel2countdownTime.enabled = false;
        text_redlevel3countdownTime.enabled = false;
        text_bluelevel1countdownTime.enabled = false;
        text_bluelevel2countdownTime.enabled = false;
        text_bluelevel3countdownTime.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Warning counts are polled from DataManager every frame; UpdateCountDownTime then
        // advances all six timers by Time.deltaTime.
        UpdateRedLevel1();
        UpdateRedLevel2();
        UpdateRedLevel3();
        UpdateBlueLevel1();
        UpdateBlueLevel2();
        UpdateBlueLevel3();
        UpdateCountDownTime();
    }

    void InitButtonCallback()
    {
        btn_Middle.AddListener(OnMiddleBtn);
        //警告按钮回调，修改文字内容
        btn_redLevel1.AddListener(OnRedLevel1);
        btn_redlevel2.AddListener(OnRedLevel2);
        btn_redLevel3.AddListener(OnCreateRedLevel3Panel);
        btn_bluelevel1.AddListener(OnBlueLevel1);
        btn_bluelevel2.AddListener(OnBlueLevel2);
        btn_bluelevel3.AddListener(OnCreateBlueLevel3Panel);
        //裁判操作 
        btn_skipStart.AddListener(OnSkipStart);
        btn_resetGame.AddListener(OnResetGame);
        btn_reviveAllRobot.AddListener(OnReviveAllRobot);
        btn_killAllRobot.AddListener(OnKillAllRobot);
        // btn_openWebLog is wired to OnKickRobotAll, so pressing it raises the kick-off-all
        // confirmation.
        btn_openWebLog.AddListener(OnKickRobotAll);
        btn_tieOrUnusualEnd.AddListener(OnTie);
        btn_resetBaseAmor.AddListener(OnResetBaseAmor);
    }

    /// <summary>
    /// Progress 5 disables the kill-all button and any other value enables it. This runs before the
    /// pause check, so it also applies while paused. A paused notification shows RESUME whatever
    /// the progress; otherwise the middle button follows the progress code, and codes outside 1 to
    /// 6 leave it unchanged.
    /// </summary>
    void OnGameProgressNotify(GameProgressNotify ev)
    {
        if (ev.curProgress == 5)
            btn_killAllRobot.SetIsAble(false);
        else
            btn_killAllRobot.SetIsAble(true);
        if (ev.isPause)
        {
            SetButtonResume();
            return;
        }
        switch (ev.curProgress)
        {
            case 1:
                SetButtonStart();
                break;
            case 2:
                SetButtonPause();
                break;
            case 3:
                SetButtonPause();
                break;
            case 4:
                SetButtonDisable();
                break;
            case 5:
                SetButtonMutualLevel1();
                break;
            case 6:
                SetButtonReset();
                break;
        }



    }


    #region Button Operation
    void OnMiddleBtn()
    {
        // Matches OnGameProgressNotify: the paused check comes first, so the middle button resumes
        // regardless of progress, and each progress code sends the command for the label set for
        // it. Progress 4 maps to -pause here, while SetButtonDisable turns off collider_btn for
        // that state.
        if (m_data.isPaused == true)
        {
            GMWidget.SendGMComment("-resume");
            return;
        }

        switch (m_data.progress)
        {
            case 1:
                GMWidget.SendGMComment("-pre");
                break;
            case 2:
                GMWidget.SendGMComment("-pause");
                break;
            case 3:
                GMWidget.SendGMComment("-pause");
                break;
            case 4:
                GMWidget.SendGMComment("-pause");
                break;
            case 5:
                // Issues level 1 warnings to both teams, blue first; both handlers pass their own
                // progress 5 check here.
                this.OnBlueLevel1();
                this.OnRedLevel1();
                break;
            case 6:
                GMWidget.SendGMComment("-free");
                break;
            default: break;

        }

    }

    /// <summary>
    /// Each SetButton method sets the label, sprite and collider_btn together. Only
    /// SetButtonDisable turns the collider off, and SetButtonResume, SetButtonReset and
    /// SetButtonMutualLevel1 reuse the start sprite.
    /// </summary>
    void SetButtonStart()
    {
        text_MiddlePro.text = "START";
        sp_Middle.sprite = m_spritsMgr.GetSprite("ctrl_btn_start_normal");
        collider_btn.enabled = true;
    }
    void SetButtonPause()
    {
        text_MiddlePro.text = "PAUSE";
        sp_Middle.sprite = m_spritsMgr.GetSprite("ctrl_btn_pause_normal");
        collider_btn.enabled = true;
    }
    void SetButtonResume()
    {
        text_MiddlePro.text = "RESUME";
        sp_Middle.sprite = m_spritsMgr.GetSprite("ctrl_btn_start_normal");
        collider_btn.enabled = true;
    }
    void SetButtonReset()
    {     
        text_MiddlePro.text = "RESET";
        sp_Middle.sprite = m_spritsMgr.GetSprite("ctrl_btn_start_normal");
        collider_btn.enabled = true;
    }
    void SetButtonDisable()
    {
        text_MiddlePro.text = "DISABLE";
        sp_Middle.sprite = m_spritsMgr.GetSprite("ctrl_btn_pause_gray");
        collider_btn.enabled = false;
    }
    void SetButtonMutualLevel1()
    {  
        text_MiddlePro.text = "双方一级";
        sp_Middle.sprite = m_spritsMgr.GetSprite("ctrl_btn_start_normal");
        collider_btn.enabled = true;
    }


    void OnRedLevel1()
    {
        // Level 1 warnings are only accepted at progress 5; otherwise a message box is shown and
        // no command is sent.
        if (m_data.progress != 5)
        {
            UIWidgetFactory.ShowMessageBox("Not started, Lv1 WARN to B invalid");
            return;
        }
        GMWidget.SendGMComment("-warning red 1 0");
        text_redlevel1countdownTime.enabled = true;
        // Starts a one-second countdown that UpdateCountDownTime decrements, hiding the text when
        // it runs out; pressing again restarts it from 1.
        red1 = 1;
        Debug.Log("Red Warnig 1");
    }

    void OnRedLevel2()
    {
        // Level 2 and 3 warnings open a panel instead of sending a command; the panel receives the
        // team name, the level and this widget.
        GameObject go = UIWidgetFactory.CreateWarningPanel();
        WarningWidget script = go.GetComponent<WarningWidget>();
        script.Init("red", 2, this);
    }

    void OnCreateRedLevel3Panel()
    {
        GameObject go = UIWidgetFactory.CreateWarningPanel();
        WarningWidget script = go.GetComponent<WarningWidget>();
        script.Init("red", 3, this);

    }

    void OnBlueLevel1()
    {
        if (m_data.progress != 5)
        {
            UIWidgetFactory.ShowMessageBox("Not started, Lv1 WARN to R invalid");
            return;
        }
        GMWidget.SendGMComment("-warning blue 1 0");
        text_bluelevel1countdownTime.enabled = true;
        blue1 = 1;
        Debug.Log("Blue Warnig 1");
    }
    void OnBlueLevel2()
    {
        GameObject go = UIWidgetFactory.CreateWarningPanel();
        WarningWidget script = go.GetComponent<WarningWidget>();
        script.Init("blue", 2, this);

    }
    void OnCreateBlueLevel3Panel()
    {
        GameObject go = UIWidgetFactory.CreateWarningPanel();
        WarningWidget script = go.GetComponent<WarningWidget>();
        script.Init("blue", 3, this);
    }

    void UpdateRedLevel1()
    {
        // Index 0 of teamInfos feeds the red labels and index 1 the blue ones, e.g. a
        // warning1Count of 2 shows "(2)".
        if (red_warningLevel1Sum == m_data.teamInfos[0].warning1Count)
            return;
        red_warningLevel1Sum = m_data.teamInfos[0].warning1Count;
        text_redWarningLevel1.text = "(" + red_warningLevel1Sum + ")";
    }
    void UpdateRedLevel2()
    {
        if (red_warningLevel2Sum == m_data.teamInfos[0].warning2Count)
            return;
        red_warningLevel2Sum = m_data.teamInfos[0].warning2Count;
        text_redWarningLevel2.text = "(" + red_warningLevel2Sum + ")";
    }
    void UpdateRedLevel3()
    {
        if (red_warningLevel3Sum == m_data.teamInfos[0].warning3Count)
            return;
        red_warningLevel3Sum = m_data.teamInfos[0].warning3Count;
        text_redWarningLevel3.text = "(" + red_warningLevel3Sum + ")";
    }

    void UpdateBlueLevel1()
    {
        if (blue_warningLevel1Sum == m_data.teamInfos[1].warning1Count)
            return;
        blue_warningLevel1Sum = m_data.teamInfos[1].warning1Count;
        text_blueWarningLevel1.text = "(" + blue_warningLevel1Sum + ")";
    }
    void UpdateBlueLevel2()
    {
        if (blue_warningLevel2Sum == m_data.teamInfos[1].warning2Count)
            return;
        blue_warningLevel2Sum = m_data.teamInfos[1].warning2Count;
        text_blueWarningLevel2.text = "(" + blue_warningLevel2Sum + ")";
    }
    void UpdateBlueLevel3()
    {
        if (blue_warningLevel3Sum == m_data.teamInfos[1].warning3Count)
            return;
        blue_warningLevel3Sum = m_data.teamInfos[1].warning3Count;
        text_blueWarningLevel3.text = "(" + blue_warningLevel3Sum + ")";
    }


    void UpdateCountDownTime()
    {
        // Each timer counts down by Time.deltaTime and is clamped to 0 once it goes negative,
        // which also hides its text. For example, red1 at 0.01 with a 0.016 frame becomes -0.006,
        // then 0, and the text reads "0.0" as it is hidden. Text uses one decimal place, with the
        // level 2 and 3 labels appended.
        if (red1 != 0)
        {
            red1 -= Time.deltaTime;
            if (red1 < 0)
            {
                red1 = 0;
                text_redlevel1countdownTime.enabled = false;
            }
            text_redlevel1countdownTime.text = string.Format("{0:F1}", red1);
        }
        if (red2 != 0)
        {
            red2 -= Time.deltaTime;
            if (red2 < 0)
            {
                red2 = 0;
                text_redlevel2countdownTime.enabled = false;
            }
            text_redlevel2countdownTime.text = string.Format("{0:F1}{1}", red2, label_red2);
        }
        if (red3 != 0)
        {
            red3 -= Time.deltaTime;
            if (red3 < 0)
            {
                red3 = 0;
                text_redlevel3countdownTime.enabled = false;
            }
            text_redlevel3countdownTime.text = string.Format("{0:F1}{1}", red3, label_red3);
        }
        if (blue1 != 0)
        {
            blue1 -= Time.deltaTime;
            if (blue1 < 0)
            {
                blue1 = 0;
                text_bluelevel1countdownTime.enabled = false;
            }
            text_bluelevel1countdownTime.text = string.Format("{0:F1}", blue1);
        }
        if (blue2 != 0)
        {
            blue2 -= Time.deltaTime;
            if (blue2 < 0)
            {
                blue2 = 0;
                text_bluelevel2countdownTime.enabled = false;
            }
            text_bluelevel2countdownTime.text = string.Format("{0:F1}{1}", blue2, label_blue2);
        }
        if (blue3 != 0)
        {
            blue3 -= Time.deltaTime;
            if (blue3 < 0)
            {
                blue3 = 0;
                text_bluelevel3countdownTime.enabled = false;
            }
            text_bluelevel3countdownTime.text = string.Format("{0:F1}{1}", blue3, lable_blue3);
        }

        // Hides any text left enabled while its timer is 0. For example, SetCountdownTime with a
        // time of 0 enables the text without starting a countdown, so the text is hidden on the
        // next call.
        if (red1 == 0 && text_redlevel1countdownTime.enabled == true)
            text_redlevel1countdownTime.enabled = false;
        if (red2 == 0 && text_redlevel2countdownTime.enabled == true)
            text_redlevel2countdownTime.enabled = false;
        if (red3 == 0 && text_redlevel3countdownTime.enabled == true)
            text_redlevel3countdownTime.enabled = false;
        if (blue1 == 0 && text_bluelevel1countdownTime.enabled == true)
            text_bluelevel1countdownTime.enabled = false;
        if (blue2 == 0 && text_bluelevel2countdownTime.enabled == true)
            text_bluelevel2countdownTime.enabled = false;
        if (blue3 == 0 && text_bluelevel3countdownTime.enabled == true)
            text_bluelevel3countdownTime.enabled = false;

    }

    void OnSkipStart()
    {
        // Progress 0 is treated as no server connection. Every judge action checks it first and
        // then passes a prompt and a command string to ConfirmOrder.
        if (m_data.progress == 0)
        {
            UIWidgetFactory.ShowMessageBox("Server not connected");
            return;
        }
        UIWidgetFactory.ConfirmOrder("Confirm Match Start", "-start");
    }

    void OnResetGame()
    {
        if (m_data.progress == 0)
        {
            UIWidgetFactory.ShowMessageBox("Server not connected");
            return;
        }
        UIWidgetFactory.ConfirmOrder("Confirm Match Reset", "-free");
    }

    void OnReviveAllRobot()
    {
        if (m_data.progress == 0)
        {
            UIWidgetFactory.ShowMessageBox("Server not connected");
            return;
        }
        UIWidgetFactory.ConfirmOrder("Confirm All Robots Reviveal", "-resetall");
    }

    void OnKillAllRobot()
    {
        if (m_data.progress == 0)
        {
            UIWidgetFactory.ShowMessageBox("Server not connected");
            return;
        }
        UIWidgetFactory.ConfirmOrder("Confirm All Robots Kill", "-killall");
    }

    void OnKickRobotAll()
    {
        if (m_data.progress == 0)
        {
            UIWidgetFactory.ShowMessageBox("Server not connected");
            return;
        }
        UIWidgetFactory.ConfirmOrder("Confirm All Robots Kick Off", "-kickoffallrobot");
    }

    void OnTie()
    {
        if (m_data.progress == 0)
        {
            UIWidgetFactory.ShowMessageBox("Server not connected");
            return;
        }
        UIWidgetFactory.ConfirmOrder("Confirm Draw", "-win 3");
    }

    void OnResetBaseAmor()
    {
        if (m_data.progress == 0)
        {
            UIWidgetFactory.ShowMessageBox("Server not connected");
            return;
        }
        // Unlike the other judge actions, the base armor reset is sent at once, with no
        // confirmation dialog.
        GMWidget.SendGMComment("-resetbaseamor");
    }
    #endregion

    /// <summary>
    /// Team 1 maps to the red timers and team 2 to the blue ones, for levels 2 and 3 only; any
    /// other team or level is ignored. time is in seconds and txt is shown after the remaining
    /// time, e.g. time 30 first displays "30.0" followed by txt, then counts down.
    /// </summary>
    public void SetCountdownTime(string txt, int time, int level, int team)
    {
        if (team == 1 && level == 2)
        {
            red2 = time;
            label_red2 = txt;
            text_redlevel2countdownTime.enabled = true;
        }
        else if (team == 1 && level == 3)
        {
            red3 = time;
            label_red3 = txt;
            text_redlevel3countdownTime.enabled = true;
        }
        else if (team == 2 && level == 2)
        {
            blue2 = time;
            label_blue2 = txt;
            text_bluelevel2countdownTime.enabled = true;
        }
        else if (team == 2 && level == 3)
        {
            blue3 = time;
            lable_blue3 = txt;
            text_bluelevel3countdownTime.enabled = true;
        }
    }


}
