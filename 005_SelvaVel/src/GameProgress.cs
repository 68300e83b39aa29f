/*
 * Drives the match phases as a singleton. SetState destroys the current ProgressBaseState,
 * constructs the next one with Activator, passing extra arguments to its constructor, and
 * broadcasts the progress value that constructor wrote into DataManager. Timed phases advance
 * themselves through m_parent.SetState. Handlers registered in the constructor pause or resume the
 * current phase, end a battle by judge decision, or end it early when robot deaths meet the
 * configured condition. Start enters FreeState.
 */
using System;

public class GameProgress : GameServiceObject
{
    #region 比赛阶段常量 (与DataManager.progress比较, 值见GameProgressType)
    /// <summary>
    /// Alias names for GameProgressType values, compared against DataManager.progress. Several
    /// share a value; for instance both round-end names map to BATTLE_CONFIRM.
    /// </summary>
    public const int GAME_READY = GameProgressType.SELFCHECK;
    public const int GAME_BATTLE = GameProgressType.BATTLE;
    public const int GAME_OVER_PRESENT = GameProgressType.BATTLE_VALIDATE;
    public const int GAME_ROUND_ONE_END = GameProgressType.BATTLE_CONFIRM;   // 休息阶段
    public const int GAME_ROUND_TWO_END = GameProgressType.BATTLE_CONFIRM;   // 休息阶段

    public const int AdjustState = GameProgressType.FREE;
    public const int WaitForStart = GameProgressType.PREPARE;
    public const int StartSelfTest = GameProgressType.SELFCHECK;
    public const int Countdown = GameProgressType.FREEZE;
    public const int MatchStarted = GameProgressType.BATTLE;
    public const int MatchEnded = GameProgressType.BATTLE_VALIDATE;

    public const int GameWaitStart = GameProgressType.FREE;
    public const int GameStart = GameProgressType.BATTLE;
    public const int GameOver = GameProgressType.BATTLE_VALIDATE;
    public const int GameTimeEnd = GameProgressType.BATTLE_VALIDATE;

    public const int S_Init = GameProgressType.FREE;
    public const int S_readyTime = GameProgressType.FREEZE;                  // 倒计时
    public const int S_setBeginMarking = GameProgressType.BATTLE;            // 比赛开始
    public const int S_finish = GameProgressType.BATTLE_VALIDATE;

    public const int start = GameProgressType.BATTLE;
    #endregion

    private ProgressBaseState m_curState;

    private TimeRemedyComponent m_remedyTimeComp;

    #region Init

    #region Instance
    private static GameProgress m_instance = null;
    public static GameProgress Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new GameProgress();
            }
            return m_instance;
        }
    }

    DataManager m_data = DataManager.Instance;
    private GameProgress()
    {
        // Handlers are registered once, when the singleton is built, so they stay subscribed
        // whichever phase is current; the battle handlers check progress themselves.
        m_remedyTimeComp = new TimeRemedyComponent();

        AddEvent(EventDef.RobotDeath, new Action<RobotDeathEvent>(OnRobotDeath));
        AddEvent(EventDef.JudgeWinDirect, new Action<GameJudgeWinDirectEvent>(OnJudgeWinDirectly));

        AddEvent(EventDef.PauseGame, new Action<PauseGameEvent>(OnPauseGame));
        AddEvent(EventDef.ResumeGame, new Action<ResumeGameEvent>(OnResumeGame));
       

    }
    #endregion

    #endregion

    public override void Start()
    {
        // Until Start runs, m_curState is null and pause or resume requests do nothing.
        SetState(typeof(FreeState));

        Shell.LogWarning_Game(LogType.Log_GameProc, 0, "Initial Set Free");
    }

    /// <summary>
    /// Pause is refused in progress values 7 and 8 and in the validate and free phases. Otherwise
    /// the current state is deactivated through ServiceObject.SetActive and isPaused is raised
    /// before clients are told.
    /// </summary>
    private void OnPauseGame(PauseGameEvent ev)
    {
        //处于休息阶段、复活阶段、结算阶段不处理
        if (m_data.progress == 7 ||
            m_data.progress == (int)ServerProgress.Progress_BattleValidate ||
            m_data.progress == (int)ServerProgress.Progress_Free ||
            m_data.progress == 8)
        {
            return;
        }

        if (m_curState != null)
        {
            ServiceObject.SetActive(m_curState, false);
            m_data.isPaused = true;

            CurrentProgress currentProgress;
            currentProgress.curProgress = (byte)m_data.progress;
            currentProgress.isPaused = m_data.isPaused;

            PostProto(ProtoDef.CurGameProgressAck, currentProgress, UserID.CLIENTS_ALL);
        }
    }

    /// <summary>
    /// Resume applies in any progress as long as a state exists, reactivating it and reporting
    /// isPaused false to all clients.
    /// </summary>
    private void OnResumeGame(ResumeGameEvent ev)
    {
        if (m_curState != null)
        {
            ServiceObject.SetActive(m_curState, true);
            m_data.isPaused = false;

            CurrentProgress currentProgress;
            currentProgress.curProgress = (byte)m_data.progress;
            currentProgress.isPaused = m_data.isPaused;

            PostProto(ProtoDef.CurGameProgressAck, currentProgress, UserID.CLIENTS_ALL);
        }
    }


    //比赛中，裁判判定胜负的情况
    private void OnJudgeWinDirectly(GameJudgeWinDirectEvent ev)
    {
        // A judge decision counts only during battle; the other side's listed robots lose their
        // remaining HP to the favoured team.
        if (m_data.progress == (int)ServerProgress.Progress_Battle)
        {
            var team = ev.teamId;

            switch (team)
            {
                case 1:
                    // For team 1, the current HP of robots 110, 111 and 107 is added to
                    // teamInfo[0].totalHurt and then zeroed, so 1200, 300 and 0 left adds 1500.
                    // Team 2 mirrors this with robots 10, 11 and 7.
                    m_data.teamInfo[0].totalHurt += RobotManager.Instance.robots[10 + 100].m_rdata.curhp;
                    m_data.teamInfo[0].totalHurt += RobotManager.Instance.robots[11 + 100].m_rdata.curhp;
                    m_data.teamInfo[0].totalHurt += RobotManager.Instance.robots[7 + 100].m_rdata.curhp;
                    RobotManager.Instance.robots[10 + 100].m_rdata.curhp = 0;
                    RobotManager.Instance.robots[11 + 100].m_rdata.curhp = 0;
                    RobotManager.Instance.robots[7 + 100].m_rdata.curhp = 0;

                    m_data.Winner = (int)Winner.R_Team;
                    m_data.WinReason = "主裁判手动判定胜负";
                    m_data.winReasonID = 6;
                    //主裁判可直接判定场间双方基地血量为0 调试代码
                    StudentInterface.SendWarning(193, 5, 0);
                    break;
                case 2:
                    m_data.teamInfo[1].totalHurt += RobotManager.Instance.robots[10].m_rdata.curhp;
                    m_data.teamInfo[1].totalHurt += RobotManager.Instance.robots[11].m_rdata.curhp;
                    m_data.teamInfo[1].totalHurt += RobotManager.Instance.robots[7].m_rdata.curhp;
                    RobotManager.Instance.robots[10].m_rdata.curhp = 0;
                    RobotManager.Instance.robots[11].m_rdata.curhp = 0;
                    RobotManager.Instance.robots[7].m_rdata.curhp = 0;

                    m_data.Winner = (int)Winner.B_Team;
                    m_data.WinReason = "主裁判手动判定胜负";
                    m_data.winReasonID = 7;
                    //主裁判可直接判定场间双方基地血量为0 调试代码
                    StudentInterface.SendWarning(192, 5, 0);
                    break;
                case 3:
                    // A draw zeroes current HP of ids 101 to 111 and 1 to 11 without changing
                    // totalHurt.
                    for (int i = 101; i < 112; i++)
                    {
                        m_data.robots[i].curhp = 0;
                    }
                    for (int i = 1; i < 12; i++)
                    {
                        m_data.robots[i].curhp = 0;
                    }

                    m_data.Winner = (int)Winner.Equal;
                    m_data.WinReason = "主裁判手动判定胜负";
                    m_data.winReasonID = 8;
                    break;
                default:
                    break;
            }

            // true tells BattleValidateState to keep the Winner set here. A team value other than
            // 1 to 3 still ends the battle with Winner as it was.
            SetState(typeof(BattleValidateState), true);

        }

    }

    /// <summary>
    /// With ConditionTimeNotOver 1, only the death of id 10 or 110 ends the round. With 2, a death
    /// in 1..7 or 101..107 ends it once every robot of that block has HP 0 or less. Example: robot
    /// 3 dies while robot 5 still has 200 HP, so nothing happens.
    /// </summary>
    private void OnRobotDeath(RobotDeathEvent ev)
    {
        var userid = ev.userid;
        //如果是在战斗阶段，出生进入死亡阶段，其他情况满足条件进入结算
        if ( m_data.progress == (int)ServerProgress.Progress_Battle)
        {
            if (ServerProgressConfig.ConditionTimeNotOver == 1)
            {
                if (userid == 10)
                {
                    SetState(typeof(BattleValidateState), false);
                }
                else if (userid == 110)
                {
                    SetState(typeof(BattleValidateState), false);
                }
            }

            //击杀对方全部机器人胜利 包含基地及嘲讽 总血量相等，平局
            else if (ServerProgressConfig.ConditionTimeNotOver == 2)
            {
                bool isDead = true;

                if (userid >= 1 && userid <= 7)
                {
                    for (int ii = 1; ii <= 7; ii++)
                    {
                        if (m_data.robots[ii].curhp > 0)
                        {
                            isDead = false;
                            break;
                        }
                    }

                    if (isDead)
                    {
                        SetState(typeof(BattleValidateState), false);
                    }
                }
                else if (userid >= 101 && userid <= 107)
                {
                    for (int ii = 101; ii <= 107; ii++)
                    {
                        if (m_data.robots[ii].curhp > 0)
                        {
                            isDead = false;
                            break;
                        }
                    }

                    if (isDead)
                    {
                        SetState(typeof(BattleValidateState), false);
                    }
                }
            }
        }
    }

    public override void Update()
    {
        
    }

    public void SetState(Type type, params object[] arryParas)
    {
        // The outgoing phase is destroyed before the next constructor runs.
        if (m_curState != null) ServiceObject.Destroy(m_curState);

        // arryParas is matched to a constructor of type, for instance (false) to
        // BattleValidateState(bool). That constructor must set m_data.progress, because the
        // notifications below read it.
        m_curState = Activator.CreateInstance(type, arryParas) as ProgressBaseState;

        //通知客户端当前状态
        NotifyGameProgressEvent notifyGameProgressEvent = new NotifyGameProgressEvent();
        notifyGameProgressEvent.progress = (byte)m_data.progress;
        SendEvent(notifyGameProgressEvent);

        CurrentProgress currentProgress;
        currentProgress.curProgress = (byte)m_data.progress;
        currentProgress.isPaused = m_data.isPaused;

        //比赛阶段
        PostProto(ProtoDef.CurGameProgressAck, currentProgress, UserID.CLIENTS_ALL);

        

        Type typeState = m_curState.GetType();

        if (typeState == typeof(BattleValidateState))
        {
           Shell.LogWarning_Game(LogType.Log_GameProc, 0, "比赛结束");
        }

        // GameStateDescription.dic must hold an entry for every state type passed in, since it
        // supplies the log code.
        Shell.LogWarning_Game(LogType.Log_GameProc, (int)GameStateDescription.dic[typeState], "比赛状态:{0}", m_curState.ToString());

        if (typeState == typeof(BattleState))
        {
            Shell.LogWarning_Game(LogType.Log_GameProc, 0, "比赛开始");
            Shell.LogWarning_Game(LogType.Log_GameProc, 0, "红队：{0} 蓝队：{1}", m_data.teamInfo[0].college_name, m_data.teamInfo[1].college_name);
        }
    }
}
