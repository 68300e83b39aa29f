/*
 * Settles a finished round inside the constructor, which GameProgress.SetState runs before it
 * announces the new phase. It caches team HP totals and copies each team's totalHurt into RedHits
 * and BlueHits. It then picks a winner through a BaseResultCondition rule, unless a judge already
 * chose, and updates score and duration. If record data exists it builds the OB analysis, then
 * sends the result to clients and an event to the record server, and starts the Excel export.
 * Start and Update add nothing beyond the base class.
 */
using System;
using System.Linq;
using System.Text;
/// <summary>
///  战斗开火验证阶段    结算
/// </summary>
public class BattleValidateState: ProgressBaseState
{
    private bool m_judge;
    /// <summary>
    /// bJudge arrives through SetState's params array. It is true when OnJudgeWinDirectly has
    /// already written Winner and the reason, and false when the battle timer or a robot death
    /// ended the round. Progress must be set here because SetState reads m_data.progress right
    /// after construction.
    /// </summary>
    public BattleValidateState(bool bJudge) {
        m_data.progress = ServerProgress.Progress_BattleValidate;
        m_data.isPaused = false;
        m_judge = bJudge;

        int rTotalFixHp = 0;
        int rTotalCurHp = 0;
        int bTotalFixHp = 0;
        int bTotalCurHp = 0;

        // Team totals are cached in teamInfo before RobotsHit, so the result packet reports HP as
        // it stood when the round ended.
        rTotalFixHp = RobotManager.Instance.TeamTotalFixHP((int)TeamType.R_Team);
        rTotalCurHp = RobotManager.Instance.TeamTotalCurHP((int)TeamType.R_Team);
        bTotalFixHp = RobotManager.Instance.TeamTotalFixHP(2);
        bTotalCurHp = RobotManager.Instance.TeamTotalCurHP(2);

        m_data.teamInfo[0].totalHP = rTotalFixHp;
        m_data.teamInfo[0].currentHP = rTotalCurHp;
        
        m_data.teamInfo[1].totalHP = bTotalFixHp;
        m_data.teamInfo[1].currentHP = bTotalCurHp;


        RobotsHit();
    }

    public override void Start()
    {
       
    }

    public override void Update()
    {
        base.Update();




    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        Shell.LogSuc_Debug(LogType.Log_Other, 0, "Validate state 成功释放");
    }

    private void RobotsLight()
    {

    }

    /// <summary>
    /// RedHits and BlueHits must be filled before GameResultAccount, because the hits criterion of
    /// ResultOfTimeOutAndFirstBaseHpThenAllHits compares them.
    /// </summary>
    private void RobotsHit()
    {
        //休息阶段最终判定胜负
        m_data.RedHits = m_data.teamInfo[0].totalHurt;
        m_data.BlueHits = m_data.teamInfo[1].totalHurt;
        // This call must precede the sends below, since it sets Winner, raises the winner's score
        // and computes gameLast, all of which appear in the outgoing messages.
        GameResultAccount();

        Shell.LogSuc_Game(LogType.Log_GameProc, 0, "比赛结果获胜方 " +m_data.Winner);
        Shell.LogSuc_Game(LogType.Log_GameProc, 0, "获胜原因 " + m_data.WinReason);


        //结算操作 - 从RecordComponet获取饼状图统计数据
        if (RecordManager.Instance.m_recordData != null)
        {
            // OB analysis runs only when RecordManager holds record data; without it the result is
            // still sent.
            OBAnalysis m_oBAnalysis = new OBAnalysis(RecordManager.Instance.m_recordData);
            m_oBAnalysis.CalculateOBAnalysisData();
        }

        //向客户端发送结算结果
        SendGameResultInfo();

        //向记录服务器发送一局比赛的基本数据
        SendGameInfoDataToRecordServive();

        //启动线程 将对局记录表导入到Excel
        MatchRecordFormToExl.Instance.StartWriteMatchRecordFormToExl();
    }

    /// <summary>
    /// 向客户端发送饼装图统计数据
    /// </summary>
    private void SendGameResultInfo()
    {
        // Builds one ResultDataInfo from DataManager and the robot data and posts it to every
        // client. It then notifies the student and game-system interfaces and tells the log server
        // the game finished.
        ResultDataInfo resultDataInfo = new ResultDataInfo();
        resultDataInfo.gameOrder = (byte)m_data.currentRound;
        resultDataInfo.total_round = (byte)m_data.totalRound;
        resultDataInfo.gameOverReasonID = (byte)m_data.winReasonID;

        // WinReason and gameStartTime are UTF-8 encoded into fixed zero-filled buffers of 512 and
        // 64 bytes, so unused trailing bytes stay zero.
        byte[] byteArr= System.Text.Encoding.UTF8.GetBytes(m_data.WinReason);
        resultDataInfo.gameOverReason = new byte[512];   
        Array.Copy(byteArr, 0, resultDataInfo.gameOverReason, 0, byteArr.Length);
        byte[] byteArrTime= System.Text.Encoding.UTF8.GetBytes(m_data.gameStartTime);
        resultDataInfo.startTime = new byte[64];
        Array.Copy(byteArrTime, 0, resultDataInfo.startTime, 0, byteArrTime.Length);
        resultDataInfo.GameID = m_data.game_id;
        
        resultDataInfo.durationTime =m_data.gameLast;
        resultDataInfo.winner = (byte)m_data.Winner;
        // Holds up to seven round winners copied from m_data.records, after which the current
        // round's slot is overwritten with this Winner. Example: currentRound 3 with records [1,2]
        // gives [1,2,Winner,0,0,0,0]. A round outside 1..7 leaves the copied list as is.
        resultDataInfo.records = new int[7];
        for (int i = 0; i < 7; i++)
        {
            if (m_data.records.Count <= i) break;
            resultDataInfo.records[i] = m_data.records[i];
        }
        if (m_data.currentRound > 0 && m_data.currentRound <= 7)
        {
            resultDataInfo.records[m_data.currentRound - 1] = m_data.Winner;
        }

        resultDataInfo.ScoreRed = m_data.teamInfo[0].score;
        resultDataInfo.redCurrentHP = m_data.teamInfo[0].currentHP;
        resultDataInfo.redTotalHP = m_data.teamInfo[0].totalHP;
        resultDataInfo.redWarning1 = m_data.teamInfo[0].warning1Count;
        resultDataInfo.redWarning2 = m_data.teamInfo[0].warning2Count;
        resultDataInfo.redWarning3 = m_data.teamInfo[0].warning3Count;
        resultDataInfo.ScoreBlue = m_data.teamInfo[1].score;
        resultDataInfo.blueCurrentHP = m_data.teamInfo[1].currentHP;
        resultDataInfo.blueTotalHP = m_data.teamInfo[1].totalHP;
        resultDataInfo.blueWarning1 = m_data.teamInfo[1].warning1Count;
        resultDataInfo.blueWarning2 = m_data.teamInfo[1].warning2Count;
        resultDataInfo.blueWarning3 = m_data.teamInfo[1].warning3Count;
        resultDataInfo.redHits = m_data.teamInfo[0].totalHurt;
        resultDataInfo.blueHits = m_data.teamInfo[1].totalHurt;
        resultDataInfo.redRuneCount = m_data.teamInfo[0].bigRuneCount + m_data.teamInfo[0].smallRuneCount;
        resultDataInfo.blueRuneCount = m_data.teamInfo[1].bigRuneCount + m_data.teamInfo[1].smallRuneCount;
        resultDataInfo.redKillCount = m_data.teamInfo[0].killNum;
        resultDataInfo.blueKillCount = m_data.teamInfo[1].killNum;
        // Has 22 slots. Each robot lands at the index UserIDConvertor gives for its id, and slots
        // without a robot keep default values.
        resultDataInfo.RobotsInfo = new RobotDataInfo[22];
        foreach (var robot in DataManager.Instance.GetRobotDataIterator())
        {
            int index = UserIDConvertor.GetRobotIndexByID(robot.id);
            resultDataInfo.RobotsInfo[index].RobotID = robot.id;
            resultDataInfo.RobotsInfo[index].RobotType = robot.type;
            resultDataInfo.RobotsInfo[index].MaxHP = robot.fixHp;
            resultDataInfo.RobotsInfo[index].CurHP = robot.curhp;
            resultDataInfo.RobotsInfo[index].isConnected = robot.m_robotStateMachine.JOINSTATE;
            resultDataInfo.RobotsInfo[index].deadReason = robot.deadReason;
            resultDataInfo.RobotsInfo[index].behitedVal = robot.byAttackTotal;
            resultDataInfo.RobotsInfo[index].totalAttack = GetTotalAttackValue(robot.id);
        }

        PostProto(ProtoDef.ResultDataAck, resultDataInfo, UserID.CLIENTS_ALL);
        StudentInterface.SendGameResult();
        GameSystemManager.Instance.SendGameResult();

        PostProto(ProtoDef.GameFinish, null, UserID.ServerLog);
        Shell.LogSuc_Game(LogType.Log_GameProc, 0, "结算饼状图已从服务器发送");
    }

    /// <summary>
    /// 获取机器人总伤害值
    /// </summary>
    public int GetTotalAttackValue(int robotid)
    {
        // Sums every entry of the robot's bullet and golf hurt arrays; robotid indexes
        // m_data.robots directly. Example: bullet [100, 50] and golf [30] give 180.
        int totalAttack = 0;

        int[] robot_bullet_hurt = m_data.robots[robotid].robot_bullet_hurt;
        int[] robot_golf_hurt = m_data.robots[robotid].robot_golf_hurt;

        for (int i = 0; i < robot_bullet_hurt.Length; i++)
        {
            totalAttack += robot_bullet_hurt[i];
        }
        for (int i = 0; i < robot_golf_hurt.Length; i++)
        {
            totalAttack += robot_golf_hurt[i];
        }
        return totalAttack;
    }

    public void GameResultAccount()
    {
        // When a judge decided, Winner is already set and no rule runs. Otherwise GameMode 2 uses
        // the ICRA rule and any other mode uses the standard rules in BattleAccount.
        if (!m_judge)
        {
            if(DataManager.Instance.GameMode == 2)
            {
                ICRAAccount();
            }
            else
            {
                BattleAccount();
            }
        }
        
       

        // Winner 1 credits teamInfo[0], the red side, and 2 credits teamInfo[1], the blue side.
        // Any other value, such as a draw, changes no score.
        if (m_data.Winner == 1)
        {
            m_data.teamInfo[0].score++;
        }
        else if (m_data.Winner == 2)
        {
            m_data.teamInfo[1].score++;
        }

        //计算比赛时长
        if (m_data.gameStartTime != null) //开始时间是否为null
        {
            if (m_data.gameStartTime != null)
            {
                // gameStartTime was written by BattleState as yyyy-MM-dd HH:mm:ss, so it parses
                // back to whole seconds, and the cast truncates. Example: start 10:00:00 and now
                // 10:07:05.8 give gameLast 425.
                DateTime dt1 = Convert.ToDateTime(m_data.gameStartTime);
                //datetime相减时间，返回TimeSpan类型
                TimeSpan ts = DateTime.Now - dt1;
                //获取两个时间相差秒数
                int m = (int)ts.TotalSeconds;
                m_data.gameLast = m;
            }
            else
            {
                m_data.gameLast = 0;
            }

        }
    }

    /// <summary>
    /// 向记录服务器发送一局比赛的基本信息
    /// </summary>
    private void SendGameInfoDataToRecordServive()
    {
        // Packs ids, team identities, scores, winner and reason for the record server. It runs
        // after scoring, so red_score and blue_score already include this round.
        GameInfoDataReqEvent gameInfoDataReqEvent = new GameInfoDataReqEvent(0);

        gameInfoDataReqEvent.gameInfoData.game_id = m_data.game_id;
        gameInfoDataReqEvent.gameInfoData.webID = m_data.webID;
        gameInfoDataReqEvent.gameInfoData.startTime = m_data.gameStartTime;
        gameInfoDataReqEvent.gameInfoData.stage = m_data.stage;
        gameInfoDataReqEvent.gameInfoData.round = m_data.currentRound;
        gameInfoDataReqEvent.gameInfoData.red_team_id = m_data.teamInfo[0].team_id;
        gameInfoDataReqEvent.gameInfoData.red_team_name = m_data.teamInfo[0].team_name;
        gameInfoDataReqEvent.gameInfoData.red_team_draw = m_data.teamInfo[0].team_draw;
        gameInfoDataReqEvent.gameInfoData.red_emblem = m_data.teamInfo[0].emblem;
        gameInfoDataReqEvent.gameInfoData.red_college_name = m_data.teamInfo[0].college_name;
        gameInfoDataReqEvent.gameInfoData.red_college_logo = m_data.teamInfo[0].college_logo;
        gameInfoDataReqEvent.gameInfoData.red_score = m_data.teamInfo[0].score;
        gameInfoDataReqEvent.gameInfoData.blue_team_id = m_data.teamInfo[1].team_id;
        gameInfoDataReqEvent.gameInfoData.blue_team_name = m_data.teamInfo[1].team_name;
        gameInfoDataReqEvent.gameInfoData.blue_team_draw = m_data.teamInfo[1].team_draw;
        gameInfoDataReqEvent.gameInfoData.blue_emblem = m_data.teamInfo[1].emblem;
        gameInfoDataReqEvent.gameInfoData.blue_college_name = m_data.teamInfo[1].college_name;
        gameInfoDataReqEvent.gameInfoData.blue_college_logo = m_data.teamInfo[1].college_logo;
        gameInfoDataReqEvent.gameInfoData.blue_score = m_data.teamInfo[1].score;
        gameInfoDataReqEvent.gameInfoData.winner_team = m_data.Winner;
        gameInfoDataReqEvent.gameInfoData.win_reason = m_data.WinReason;
        // game_duration comes from the battle clock passTime truncated to whole seconds, whereas
        // gameLast counts wall-clock seconds since the start stamp.
        gameInfoDataReqEvent.gameInfoData.game_duration = (int)m_data.passTime;

        SendEvent(gameInfoDataReqEvent);
    }

    /// <summary>
    /// leftTime at or below zero means the battle timer ran out, so ConditionTimeOver picks the
    /// rule; otherwise the round ended early and ConditionTimeNotOver picks it. Cases 3, 4 and 2
    /// set WinReason here, while cases 1, 5 and 6 leave it to the rule object.
    /// </summary>
    private void BattleAccount()
    {
        BaseResultCondition ruleObj = null;

        #region 时间结束
        if (m_data.leftTime <= 0)
        {
            switch (ServerProgressConfig.ConditionTimeOver)
            {
                // 3 时间结束直接按基地血量结算 基地血量一样，血量高者获胜
                case 3:
                    ruleObj = new ResultOfTimeOutAndBasePerish();
                    m_data.WinReason = "时间到、按基地血量（再按总血量，总血量一样则平局）";
                    m_data.winReasonID = 3;
                    break;
                //4 时间结束，按照机器人总血量判定
                case 4:
                    ruleObj = new ResultOfTimeOutAndAccordingTotal();
                    m_data.WinReason = "时间到、按总血量（总血量一样则平局）";
                    m_data.winReasonID = 4;
                    break;

                //5 时间到、优先判断基地剩余血量，然后判断前哨战基地剩余血量，
                //然后判断哨兵剩余血量，然后判断伤害总量，然后判断基地、机器人总剩余血量，总血量如依然相同判定平局。
                case 5:
                    // Settings 5 and 6 select the same rule class.
                    ruleObj = new ResultOfTimeOutAndFirstBaseHpThenAllHits();
                    break;
                //6 时间到、优先判断基地剩余血量，然后判断前哨战基地剩余血量，
                //然后判断哨兵剩余血量，然后判断伤害总量，然后判断基地、机器人总剩余血量，总血量如依然相同判定平局。
                case 6:
                    ruleObj = new ResultOfTimeOutAndFirstBaseHpThenAllHits();
                    break;
                default:
                    Shell.LogError_Game(LogType.Log_GameProc, 0, "结算方式异常");
                    break;
            }
        }
        #endregion

        #region 比赛
        else
        {
            switch (ServerProgressConfig.ConditionTimeNotOver)
            {
                //1 基地被消灭则失败
                case 1:
                    ruleObj = new ResultOfGamingAndBasePerish();
                    break;
                //2 击杀对方全部机器人胜利 总血量相等，平局
                case 2:
                    ruleObj = new ResultOfGamingAndAccordingTotal();
                    m_data.WinReason = "败方机器人已被全部歼灭";
                    m_data.winReasonID = 2;
                    break;
                default:
                    Shell.LogError_Game(LogType.Log_GameProc, 0, "结算方式异常");
                    break;
            }
        }
        #endregion

        // The chosen rule writes Winner, and for some rules the reason, into DataManager.
        ruleObj.ExcCalculateGameResult();

        //用于OB结算
        RobotResultAck robotResultAck = new RobotResultAck();
        // The outcome is also posted to every robot as a RobotResultAck with command id 6 and the
        // winner as a byte.
        robotResultAck.CmdID = 6;
        robotResultAck.Winner = Convert.ToByte(m_data.Winner);
        PostProto(ProtoDef.RobotResultAck, robotResultAck, UserID.ROBOTS_ALL);


        ruleObj = null;
    }

    /// <summary>
    /// ICRA mode has a single rule, followed by the same RobotResultAck broadcast as BattleAccount.
    /// </summary>
    private void ICRAAccount()
    {
        BaseResultCondition ruleObj = new ResultOfGamingICRA();
        ruleObj.ExcCalculateGameResult();

        //用于OB结算
        RobotResultAck robotResultAck = new RobotResultAck();
        robotResultAck.CmdID = 6;
        robotResultAck.Winner = Convert.ToByte(m_data.Winner);
        PostProto(ProtoDef.RobotResultAck, robotResultAck, UserID.ROBOTS_ALL);

        ruleObj = null;
    }

    /// <summary>
    /// Base-first comparison. The current HP of ids 10 and 110 decides, and only a tie falls back
    /// to team total current HP, where equality is a draw.
    /// </summary>
    private void AccountMethod3()
    {
        //分高判断过程
        //时间到直接按基地血量判断
        if (m_data.robots[10].curhp > m_data.robots[110].curhp)
        {
            m_data.Winner = (int)Winner.R_Team;
        }
        else if (m_data.robots[10].curhp < m_data.robots[110].curhp)
        {
            m_data.Winner = (int)Winner.B_Team;
        }
        else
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

    /// <summary>
    /// Compares team total current HP alone; equal totals, including both zero, give a draw.
    /// </summary>
    private void AccountMethod4()
    {
        //时间到判定胜负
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

            return;
        }
    }

    /// <summary>
    /// Decides only when a base at id 10 or 110 has zero HP: both zero is a draw and a single zero
    /// loses. With both alive, Winner is left unchanged.
    /// </summary>
    private void AccountMethod1()
    {
        if (m_data.robots[10].curhp == 0 && m_data.robots[110].curhp == 0)
        {
            m_data.Winner = (int)Winner.Equal;
        }
        else if (m_data.robots[10].curhp == 0)
        {
            m_data.Winner = (int)Winner.B_Team;
        }
        else if (m_data.robots[110].curhp == 0)
        {
            m_data.Winner = (int)Winner.R_Team;
        }

        return;
    }

    /// <summary>
    /// Applies the same pattern to team total current HP: a side at zero loses and both at zero
    /// draw. If both are above zero, Winner is not touched.
    /// </summary>
    private void AccountMethod2() 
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

        return;
    }

    /// <summary>
    /// ICRA模式 计分逻辑
    /// </summary>
    private void ICRAScoreAccount()
    {
        // 剩余红队机器人血量进行累加
        int totalRedHp = 0;
        // 红队损失血量
        int totalRedLoseHp = 0;
        int robotCount = 0;
        int blueLoseHp = 0;
        //剩余奖励时间
        int leftTime = 0;
        
        float score = 0.0f;
        // 遍历红队
        for (int i = 1; i < 7; i++)
        {
            // Red ids 1 to 6 count only when present and JOINSTATE is true. Each adds its lost HP
            // (fixHp minus curhp) and its remaining HP.
            if (m_data.robots[i] != null)
            {
                if (m_data.robots[i].m_robotStateMachine.JOINSTATE == true)
                {
                    totalRedLoseHp += (m_data.robots[i].fixHp - m_data.robots[i].curhp);
                    totalRedHp += m_data.robots[i].curhp;
                }
            }
        }
        // 遍历蓝队
        for (int i = 101; i < 107; i++)
        {
            // Blue ids 101 to 106 add lost HP and raise robotCount under the same presence and
            // JOINSTATE test.
            if (m_data.robots[i] != null)
            {
                if (m_data.robots[i].m_robotStateMachine.JOINSTATE == true)
                {
                    blueLoseHp += (m_data.robots[i].fixHp - m_data.robots[i].curhp);
                    robotCount++;
                }
            }
        }

        // Remaining time earns points only when red has no HP left, and m_data.leftTime is rounded
        // up, so 12.3 seconds counts as 13.
        if (totalRedHp <= 0)
        {
            leftTime = (int)Math.Ceiling(m_data.leftTime);
        }else
        {
            leftTime = 0;
        }
        // Example: red lost 600, two blue robots joined, leftTime 0 and blue lost 300. That gives
        // 600*6/6 = 600 minus 300*2/3 = 200, for a score of 400. A leftTime of 13 would add
        // 13*75/6 = 162.5.
        score = (float)((totalRedLoseHp * 6.0f / (4.0f + robotCount)) + (leftTime * 75.0f / (4.0f + robotCount)- (blueLoseHp * 2.0f / (1.0f + robotCount))));
        // 发送计分数据
        ICRAResultSync iCRAResultSync = new ICRAResultSync();
        iCRAResultSync.attendRobotNumber = robotCount;
        iCRAResultSync.blueTeamDamage = totalRedLoseHp;
        iCRAResultSync.gameLeftTime = leftTime;
        iCRAResultSync.redTeamDamage = blueLoseHp;
        iCRAResultSync.round = m_data.currentRound;
        iCRAResultSync.score = score;
        // The score is kept in DataManager.icraScore as well as posted to the server UI.
        m_data.icraScore = score;
        //打印结果
        Shell.LogSuc_Game(LogType.Log_GameProc, 0, "ICRA比赛结束， 蓝方伤害值:{0}, 出场机器人数量{1}， 剩余奖励时间:{2}，红方伤害值:{3}， 得分:{4}", 
            totalRedLoseHp, robotCount, leftTime, blueLoseHp, score);

        PostProto(ProtoDef.ICRAResultAck, iCRAResultSync, UserID.SERVERUI_ALL);
    }
}
