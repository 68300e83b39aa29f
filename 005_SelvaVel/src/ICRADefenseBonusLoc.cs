/*
 * Handles ICRA defence-zone RFID cards. Each team has a DefenseBonusLocManager that accepts robots
 * stepping on its card, and a timed state machine reopens both zones at fixed match times. Start
 * must run first, because it builds both managers and subscribes OnRfidReq and
 * OnNotifyGameProgress, which use them. Progress values 1, 2, 4 and 6 reset everything to
 * inactive. Progress 5 arms Lv1, and Update then moves through Lv1, Lv2, Lv3 and End as passTime
 * reaches 0, 60 and 120 seconds.
 */
using System.Collections.Generic;
/// <summary>
/// 激活等级
/// </summary>
public enum ICRA_DefenseActiveLev
{
    None = 0, 
    Lv1 = 1,
    Lv2 = 2,
    Lv3 = 3,
    /// <summary>
    /// End is terminal: Update has no case for End or for None.
    /// </summary>
    End = 4,
}

/// <summary>
/// ICRA赛场
/// 触碰防御区rfid卡
/// </summary>
public class ICRA_RFIDManager : GameServiceObject
{
    private RobotManager    m_RobotMgr  = null;
    private DataManager     m_data      = null;

    public DefenseBonusLocManager redDefenseBonusLocMgr=null;
    public DefenseBonusLocManager blueDefenseBonusLocMgr = null;


    #region //ICRA 防御区卡 小增益生效时间SetByDesinger
    /// <summary>
    /// 比赛开始立即生效
    /// </summary>
    const float FixActTimeLv1 = 0f;
    /// <summary>
    /// Values of passTime, in seconds, at which the second and third windows open.
    /// </summary>
    const float FixActTimeLv2 = 60f;
    const float FixActTimeLv3 = 120f;
    #endregion

    private float m_time;
    /// <summary>
    /// Stays None until progress 5; only Updtae_DefenseBonusLoc moves it forward.
    /// </summary>
    private ICRA_DefenseActiveLev curLvState = ICRA_DefenseActiveLev.None;
    
    public ICRA_RFIDManager()
    {}

    public override void Start()
    {
        m_RobotMgr = RobotManager.Instance;
        m_data = DataManager.Instance;
        redDefenseBonusLocMgr = new DefenseBonusLocManager(TeamID.Red,
                                                            LocEffectEnum.Red,
                                                            0,
                                                            new List<string>{"ICRA小能量正符"});
        blueDefenseBonusLocMgr = new DefenseBonusLocManager(TeamID.Blue,
                                                            LocEffectEnum.Blue,
                                                            0,
                                                            new List<string>{"ICRA小能量正符"});

        // The handlers are registered only after both managers exist, because both handlers use
        // them.
        AddEvent(ProtoDef.RfidReq, OnRfidReq);
        AddEvent(EventDef.NotifyGameProgress, OnNotifyGameProgress);
    }

    public override void OnDestroy()
    {
        RemoveEvent(ProtoDef.RfidReq, OnRfidReq);
        RemoveEvent(EventDef.NotifyGameProgress, OnNotifyGameProgress);
    }

    public override void Update()
    {
        Updtae_DefenseBonusLoc();
    }

    #region Game Progress
    void OnNotifyGameProgress(NotifyGameProgressEvent ev)
    {
        // Progress 3, and any other value not listed, leaves the level and the zones unchanged.
        if(ev.progress == 1 || ev.progress == 2 || ev.progress == 4 || ev.progress == 6)
        {
            curLvState = ICRA_DefenseActiveLev.None;
            SetDefenseBonousLocActive(false);
            redDefenseBonusLocMgr.state = 0;
            blueDefenseBonusLocMgr.state = 0;
        }

        if (ev.progress == 5)
        {
            curLvState = ICRA_DefenseActiveLev.Lv1;
        }
    }
    #endregion
    #region RFID card
    //卡牌检查
    private void OnRfidReq(RecvProtoEvent ev)
    {
        RobotRfidData data = (RobotRfidData)ev.proto;
        // Only cards flagged as official (value 1) are processed; all others are logged and
        // dropped.
        if (data.ifOffocoal != 1)
        {
            Shell.LogError_Game(LogType.Log_Robot,ev.userid,"非官方RFID卡,不做处理");
            return;
        }
        else
        {
            //不同比赛分化处理
            switch (data.type)
            {
                // Any other card type is ignored without a log entry.
                case RFIDCardType.Type_10://ICRA小增益
                    {
                        StepOn_ICRA_BigRune_Card(data.effect,ev.userid);
                        break;
                    }
            }
        }
    }
    void StepOn_ICRA_BigRune_Card(byte effect,int userid)
    {
        // An effect of 0 goes to the red manager and 1 to the blue manager; any other value is
        // logged.
        if (effect == 0)//0.蓝方
        {
            redDefenseBonusLocMgr.Accept(userid);
        }
        else if (effect == 1)//1.红方
        {
            blueDefenseBonusLocMgr.Accept(userid);
        }
        else
        {
            Shell.LogError_Game(LogType.Log_Other, 0, "ICRA防御区卡的哪一方类型错误:{0}", effect);
        }

    }

    void Updtae_DefenseBonusLoc()
    {
        // Nothing moves forward outside progress 5.
        if (m_data.progress != 5) return;
        // Each call advances at most one level. For example, if passTime is already 130 when Lv1
        // is armed, it takes three updates in a row to reach End. Each step sets both zones active
        // and resets their state to 0, so each window can be claimed again.
        switch (curLvState)
        {
            case ICRA_DefenseActiveLev.Lv1:
            {
                if (m_data.passTime >= FixActTimeLv1)
                {
                    curLvState = ICRA_DefenseActiveLev.Lv2;
                    SetDefenseBonousLocActive(true);
                    Shell.LogSuc_Game(LogType.Log_Other, 0, "第{0}s防御区可激活!", m_data.passTime);
                    redDefenseBonusLocMgr.state = 0;
                    blueDefenseBonusLocMgr.state = 0;
                }
                break;
            }
            case ICRA_DefenseActiveLev.Lv2:
            {
                //60s
                if (m_data.passTime >= FixActTimeLv2)
                {
                    curLvState = ICRA_DefenseActiveLev.Lv3;
                    SetDefenseBonousLocActive(true);
                    Shell.LogSuc_Game(LogType.Log_Other, 0, "第{0}s防御区可激活!", m_data.passTime);
                    redDefenseBonusLocMgr.state = 0;
                    blueDefenseBonusLocMgr.state = 0;
                }
                break;
            }
            case ICRA_DefenseActiveLev.Lv3:
            {
                if (m_data.passTime >= FixActTimeLv3)
                {
                    curLvState = ICRA_DefenseActiveLev.End;
                    SetDefenseBonousLocActive(true);
                    Shell.LogSuc_Game(LogType.Log_Other, 0, "第{0}s防御区可激活!", m_data.passTime);
                    redDefenseBonusLocMgr.state = 0;
                    blueDefenseBonusLocMgr.state = 0;
                }
                break;
            }
        }
    }

    void SetDefenseBonousLocActive(bool bActive)
    {
        redDefenseBonusLocMgr.bActive = bActive;
        blueDefenseBonusLocMgr.bActive = bActive;
    }
    #endregion
}
