/*
 * Runs the ICRA defence zones, creating one DefenseBonusPoint for each team in Start. RFID reads
 * of official 低级_定点_0 cards are routed by the card's effect byte to the red or blue zone's Accept.
 * While progress is Progress_Start, a small state machine enables both zones at 0, 60 and 120
 * seconds of passTime and resets their state to Inactive each time. Progress changes to Match1,
 * Match2, Match4 or End disable both zones and stop the schedule, and a change to Start begins it
 * at Lv1.
 */
using System.Collections.Generic;

public class RFIDManager_ICRA : GameServiceObject
{
    //比赛进度
    DataManager m_data;
    //机器人和RFID碰撞
    private RobotManager m_RobotMgr;

    //防御增益点
    public DefenseBonusPoint redDefenseBonusLocMgr;
    public DefenseBonusPoint blueDefenseBonusLocMgr;
  
    //自动定点防御符激活时间点
    const float FixActTimeLv1 = 0f;
    /// <summary>
    /// Thresholds in seconds of passTime at which both defence zones are enabled again.
    /// </summary>
    const float FixActTimeLv2 = 60f;//60s
    const float FixActTimeLv3 = 120f;//120s

    private float m_time;

    /// <summary>
    /// Stays None until a Progress_Start notification, and ends at End after the third threshold;
    /// neither value triggers anything in the schedule.
    /// </summary>
    private ICRA_DefenseActiveLev curLvState = ICRA_DefenseActiveLev.None;

    /// <summary>
    /// Both zones are built here, so they are null until Start has run.
    /// </summary>
    public override void Start()
    {
        m_RobotMgr = RobotManager.Instance;
        m_data = DataManager.Instance;

        // 初始化定点RFID管理器
        redDefenseBonusLocMgr = new DefenseBonusPoint(TeamID.Red, LocEffectEnum.Red, 0, new List<string> { "ICRA小能量正符" });
        blueDefenseBonusLocMgr = new DefenseBonusPoint(TeamID.Blue, LocEffectEnum.Blue, 0, new List<string> { "ICRA小能量正符" });



        AddEvent(ProtoDef.RfidReq, (RecvProtoEvent ev) => OnRfidReq(ev));

        AddEvent(EventDef.NotifyGameProgress, (NotifyGameProgressEvent ev) => OnNotifyGameProgress(ev));
    }

    public override void OnDestroy()
    {
        RemoveEvent(ProtoDef.RfidReq, (RecvProtoEvent ev) => OnRfidReq(ev));
        RemoveEvent(EventDef.NotifyGameProgress, (NotifyGameProgressEvent ev) => OnNotifyGameProgress(ev));
    }

    public override void Update()
    {
        Updtae_DefenseBonusLoc();
    }

    /// <summary>
    /// Progress values not listed here leave the schedule and zones untouched.
    /// </summary>
    void OnNotifyGameProgress(NotifyGameProgressEvent ev)
    {
        if (ev.progress == (uint)ProgressEnum.Progress_Match1 ||
            ev.progress == (uint)ProgressEnum.Progress_Match2 ||
            ev.progress == (uint)ProgressEnum.Progress_Match4 ||
            ev.progress == (uint)ProgressEnum.Progress_End)
        {
            //重置自动定点激活时间点
            curLvState = ICRA_DefenseActiveLev.None;

            //重置ICRA防御增益点
            SetDefenseBonousLocActive(false);
            redDefenseBonusLocMgr.state = DefenseBonusPoint.ICRADefenceLocState.Inactive;
            blueDefenseBonusLocMgr.state = DefenseBonusPoint.ICRADefenceLocState.Inactive;
        }

        if (ev.progress == (uint)ProgressEnum.Progress_Start)
        {
            curLvState = ICRA_DefenseActiveLev.Lv1;
        }
    }

    /// <summary>
    /// Cards not marked official are logged and dropped, and other card types are ignored.
    /// </summary>
    void OnRfidReq(RecvProtoEvent ev)
    {
        RobotRfidData info = (RobotRfidData)ev.proto;
        if (info.ifOffocoal != 1)
        {
            Shell.LogError_Game(LogType.Log_Robot, ev.userid, "非官方RFID卡,不做处理");
            return;
        }

        if (info.type == (int)RuneType.低级_定点_0)
        {
            StepOn_ICRA_BigRune_Card(info.effect, ev.userid);

            return;
        }
    }

    /// <summary>
    /// The side is chosen by the card's effect byte, not by the team of the robot that read it.
    /// </summary>
    void StepOn_ICRA_BigRune_Card(byte effect, int userid)
    {
        if (effect == (byte)LocEffectEnum.Red)  // 红方
        {
            redDefenseBonusLocMgr.Accept(userid);
        }
        else if (effect == (byte)LocEffectEnum.Blue)  // 蓝方
        {
            blueDefenseBonusLocMgr.Accept(userid);
        }
        else
        {
            Shell.LogError_Game(LogType.Log_Other, 0, "ICRA防御区卡的哪一方类型错误:{0}", effect);
        }
    }

    //防御符自动激活相关
    void Updtae_DefenseBonusLoc()
    {
        // Advances at most one level per frame; e.g. if passTime is already 65 when Lv1 runs, the
        // Lv2 step follows on the next frame, and each step re-enables both zones.
        if (m_data.progress != (byte)ProgressEnum.Progress_Start) return;
        
       switch (curLvState)
        {
            case ICRA_DefenseActiveLev.Lv1:
                if (m_data.passTime >= FixActTimeLv1)
                {
                    curLvState = ICRA_DefenseActiveLev.Lv2;
                    SetDefenseBonousLocActive(true);
                    Shell.LogSuc_Game(LogType.Log_Other, 0, "第{0}s防御区可激活!", m_data.passTime);

                    //重置状态
                    redDefenseBonusLocMgr.state = DefenseBonusPoint.ICRADefenceLocState.Inactive;
                    blueDefenseBonusLocMgr.state = DefenseBonusPoint.ICRADefenceLocState.Inactive;
                }
                break;
            case ICRA_DefenseActiveLev.Lv2:
                if (m_data.passTime >= FixActTimeLv2)
                {
                    curLvState = ICRA_DefenseActiveLev.Lv3;
                    SetDefenseBonousLocActive(true);
                    Shell.LogSuc_Game(LogType.Log_Other, 0, "第{0}s防御区可激活!", m_data.passTime);

                    //重置状态
                    redDefenseBonusLocMgr.state = DefenseBonusPoint.ICRADefenceLocState.Inactive;
                    blueDefenseBonusLocMgr.state = DefenseBonusPoint.ICRADefenceLocState.Inactive;
                }
                break;
            case ICRA_DefenseActiveLev.Lv3:
                if (m_data.passTime >= FixActTimeLv3)
                {
                    curLvState = ICRA_DefenseActiveLev.End;
                    SetDefenseBonousLocActive(true);
                    Shell.LogSuc_Game(LogType.Log_Other, 0, "第{0}s防御区可激活!", m_data.passTime);

                    //重置状态
                    redDefenseBonusLocMgr.state = DefenseBonusPoint.ICRADefenceLocState.Inactive;
                    blueDefenseBonusLocMgr.state = DefenseBonusPoint.ICRADefenceLocState.Inactive;
                }
                break;
 
        }

    }
    /// <summary>
    /// Always sets both zones together; DefenseBonusPoint clears its own flag after it activates,
    /// so each call gives a fresh chance.
    /// </summary>
    void SetDefenseBonousLocActive(bool bActive)
    {
        redDefenseBonusLocMgr.bActive = bActive;
        blueDefenseBonusLocMgr.bActive = bActive;
    }

}
