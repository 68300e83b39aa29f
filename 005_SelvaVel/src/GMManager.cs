/*
 * Turns text game-master commands that arrive as network messages into calls on the game's manager
 * singletons. Start subscribes OnGMCommand to ProtoDef.GMCommand and fills a table that maps
 * lowercase command words to handlers. Each message is decoded as UTF-8, cut to its stated length
 * and split on spaces, and the first token picks the handler. The handler receives the whole token
 * array, so its arguments start at index 1. Handlers parse their arguments with int, float, ushort
 * or byte Parse, and ExcuteCommand catches and prints any exception a handler throws. Besides
 * forwarding to RobotManager, DataManager, GameProgress, EnvManager and other managers, the class
 * owns at most one SimulateHit, which Update advances each tick.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

/// <summary>
/// Reached only through Instance because the constructor is private; the command table and the
/// manager caches exist only after Start has run.
/// </summary>
public class GMManager:GameServiceObject
{
    //其他管理器
    private static GMManager m_instance;
    /// <summary>
    /// Cached in Start from RobotManager.Instance; many handlers index its robots array directly by
    /// robot ID.
    /// </summary>
    private RobotManager m_robotMgr;
    /// <summary>
    /// The single active hit simulation, or null; StartSimulateHit replaces it, EndSimulateHit
    /// clears it and Update ticks it.
    /// </summary>
    private SimulateHit m_simulateHit;
    /// <summary>
    /// DataManager cached in Start; handlers read or write its game mode, progress, round, team
    /// scores and yaw offset through this field.
    /// </summary>
    private DataManager m_dateMgr;


    //处理GM命令的方法
    private Dictionary<string, Delegate> m_gmDic;

    #region 杀掉当前客户端
    private void KickClient(string[] paramArr)
    {
        if (paramArr.Length < 1)
        {
            return;
        }
        // The client ID comes from the first argument, e.g. '-kickclient 7' kicks client 7 through
        // RobotManager.
        int clientId = int.Parse(paramArr[1]);
        m_robotMgr.KickClient(clientId);
    } 
    #endregion

    #region 杀掉所有客户端
    private void KickAllClient(string[] paramArr)
    {
        // Ignores its arguments and passes the fixed value 191 to the same RobotManager.KickClient
        // call that KickClient makes with a parsed ID.
        m_robotMgr.KickClient(191);
    }  
    #endregion

    #region 修改小地图偏移角
    private void OnMapOffset(string[] paramArr)
    {
        // Needs exactly one argument: '-mapoffset 12.5' passes, while a missing or extra token
        // makes the command do nothing.
        if (paramArr.Length != 2)
        {
            return;
        }

        // float.Parse uses the current culture, so the decimal separator it accepts depends on the
        // server's locale.
        float yawOffset = float.Parse(paramArr[1]);
        
        //更新配置数据
        MapOffsetConfig.UpdateValue(yawOffset);
        m_dateMgr.CourtYawOffset = yawOffset;
        // The offset is persisted only after both in-memory copies are updated, then logged, and
        // only then sent to all clients as MapOffsetAck.
        MapOffsetConfig.WriteConfig();
        Shell.LogError_Game(LogType.Log_Other, 0, "小地图偏移角设置为{0:0.00}", yawOffset);

        //发送给客户端
        MapAngleOffset mapAngleOffset = default(MapAngleOffset);
        mapAngleOffset.yawOffset = yawOffset;
        PostProto(ProtoDef.MapOffsetAck, mapAngleOffset, UserID.CLIENTS_ALL);
    }
    #endregion

    #region 查询客户端版本
    private void OnClientVersionQuery(string[] paramArr)
    {
        // A default ClientVersion is sent under the ClientVersionQuery proto to all clients; no
        // field of it is set here, so the message acts only as a query.
        ClientVersion clientVersion = default(ClientVersion);

        PostProto(ProtoDef.ClientVersionQuery, clientVersion, UserID.CLIENTS_ALL);
    }
    #endregion

    #region GameSystem 模拟测试登录
    private void OnGameSystemLogin(string[] paramArr)
    {
        // Arguments are ignored; the login is done by GameSystemManager.
        GameSystemManager.Instance.LoginGameSys();
    } 
    #endregion

    #region 打开查看日志的网页
    private void OnOpenLogWeb(string[] paramArr)
    {
        // Launches explorer.exe with a fixed local address, so the shell opens the log page;
        // arguments are ignored.
        Process.Start("explorer.exe", "http://127.0.0.1:8088/");
    } 
    #endregion

    #region 设置机器人性能
    private void OnPerformance(string[] paramArr)
    {
        if (paramArr.Length < 2)
            return;
        // Expects '-performance <robotID> <performanceId>'; both are parsed as int and handed to
        // RobotManager.UpPerformance.
        int robotID = int.Parse(paramArr[1]);
        int performanceId = int.Parse(paramArr[2]);
        RobotManager.Instance.UpPerformance(robotID, performanceId);

    } 
    #endregion

    #region 进入自由比赛状态
    //进入自由状态
    private void FreeGame(string[] paramArr)
    {
        // Robots are reinitialised before the state change, so FreeState starts from fresh robot
        // data.
        ResetRobots();
        GameProgress.Instance.SetState(typeof(FreeState));
    }  
    #endregion

    #region 进入准备状态
    //进入准备状态
    private void PrepareGame(string[] paramArr)
    {
        
        GameProgress.Instance.SetState(typeof(PrepareState));
    } 
    #endregion

    #region 进入自检状态
    //进入自检状态
    private void SelfCheckGame(string[] paramArr)
    {
        GameProgress.Instance.SetState(typeof(SelfcheckState));
    } 
    #endregion

    #region 进入开始状态(倒计时)
    //进入开始状态
    private void StartGame(string[] paramArr)
    {
        // The '-start' command maps to FreezeState, not BattleState; '-battle' is the command that
        // sets BattleState.
        GameProgress.Instance.SetState(typeof(FreezeState));
    }  
    #endregion

    #region 比赛暂停
    //暂停比赛
    private void PauseGame(string[] paramArr)
    {
        PauseGameEvent pauseGameEvent = new PauseGameEvent();
        // Pause and resume go out as events through SendEvent, whereas the other match commands
        // call GameProgress.SetState directly.
        SendEvent(pauseGameEvent);
        Shell.LogInfo_Game(LogType.Log_GameProc, 0, "技术暂停");
    } 
    #endregion

    #region 比赛继续
    //比赛继续
    private void ResumeGame(string[] paramArr)
    {
        ResumeGameEvent resumeGameEvent = new ResumeGameEvent();
        SendEvent(resumeGameEvent);
        Shell.LogInfo_Game(LogType.Log_GameProc, 0, "技术继续");
    }
    #endregion

    #region 开始战斗
    //开始战斗
    private void StartBattle(string[] paramArr)
    {
        GameProgress.Instance.SetState(typeof(BattleState));
    } 
    #endregion

    #region 验证比赛
    //验证比赛
    private void ValidateGame(string[] paramArr)
    {
        GameJudgeWinDirectEvent judge = new GameJudgeWinDirectEvent();
        // Posts the same event as '-win' with teamId fixed to 3, so '-validate' behaves like '-win
        // 3'.
        judge.teamId = 3;
        PostEvent(ServiceModuleID.MODULE_PROGRESS, judge);
    } 
    #endregion

    #region 直接判断比赛获胜类型
    //直接判断比赛获胜类型
    private void JudgeWinDirect(string[] paramArr)
    {
        if (paramArr.Length < 1)
            return;
        GameJudgeWinDirectEvent judge = new GameJudgeWinDirectEvent();

        // Only 1 to 3 is accepted: '-win 4' throws here, ExcuteCommand catches and prints the
        // exception, and no event is posted.
        judge.teamId = int.Parse(paramArr[1]);
        if (judge.teamId < 1 || judge.teamId > 3)
        {
            throw new Exception("比赛获胜类型有误");
        }

        PostEvent(ServiceModuleID.MODULE_PROGRESS, judge);
    }
    #endregion

    #region 警告分数扣除
    private void Warning(string[] paramArr)
    {
        if (paramArr.Length < 4)
            return;
        // Expects '-warning <red|blue> <level> <count>'. Both numbers are parsed before the colour
        // check, so a bad number fails even when the colour is also wrong.
        string teamColor = paramArr[1];
        int level = int.Parse(paramArr[2]);
        int wardCount = int.Parse(paramArr[3]);
        // The colour match is case-sensitive, because ExcuteCommand lowercases only the command
        // word; 'Red' is rejected.
        if (teamColor != "red" && teamColor != "blue") return;
        int tid = 0;
        // red maps to team 1 and blue to team 2; the check above means tid is never still 0 past
        // this point.
        if (teamColor == "red") tid = 1;
        if (teamColor == "blue") tid = 2;
        // Levels 1 to 3 pick the WarningManager method; any other level only logs a warning, so
        // '-warning red 4 1' changes nothing.
        if (level == 1) WarningManager.Instance.Level_1(tid, wardCount);
        else if (level == 2) WarningManager.Instance.Level_2(tid, wardCount);
        else if (level == 3) WarningManager.Instance.Level_3(tid, wardCount);
        else Shell.LogWarning_Game(LogType.Log_GameProc, 0, "WarningEvent Error");
    }   
    #endregion

    #region 配置数据:设置机器人积分扣除
    //配置数据:设置机器人积分扣除
    private void Credit(string[] paramArr)
    {
        if(paramArr.Length<3)
            return ;
        // '-credit 3 50' calls SubCredit(3, 50); the amount is passed as parsed, with no sign or
        // range check here.
        int robotID = int.Parse(paramArr[1]);
        int minus = int.Parse(paramArr[2]);
        RobotManager.Instance.SubCredit(robotID,minus);
    }
    #endregion

    #region 隐藏代码:各大类消息发送
    //隐藏代码:各大类消息发送
    private void SendMsgToAll(string[] paramArr)
    {
        if (paramArr.Length < 1)
            return;
        // The split on spaces means only the first word is sent: '-sendmsgtoall hello world'
        // delivers 'hello'.
        string msg = paramArr[1];
        m_robotMgr.SendJudgeMsg(ClientType.ALL, msg);
    }
    #endregion

    #region 隐藏代码:发送小队消息
    private void SendMsgToTeam(string[] paramArr)
    {
        if (paramArr.Length < 2)
            return;
        // Team 1 goes to TEAMRED and team 2 to TEAMBLUE; any other number sends nothing and logs
        // nothing. As in SendMsgToAll, the message is the single token after the team.
        int teamId = int.Parse(paramArr[1]);
        string msg = paramArr[2];

        if (teamId == 1)
            m_robotMgr.SendJudgeMsg(ClientType.TEAMRED, msg);
        else if (teamId == 2)
            m_robotMgr.SendJudgeMsg(ClientType.TEAMBLUE, msg);
    } 
    #endregion

    #region 隐藏代码:发送消息客户端
    private void SendMsgToClient(string[] paramArr)
    {
        if (paramArr.Length < 2)
            return;
        // The message goes to one client by numeric ID; only the token after the ID is sent.
        int clientId = int.Parse(paramArr[1]);
        string msg = paramArr[2];
        m_robotMgr.SendJudgeMsg(clientId, msg);
    } 
    #endregion

    #region 设置测试模式
    //设置测试模式 1：进入测试模式 0：退出测试模式
    private void OnSetTestMode(string[] paramArr)
    {
        if (paramArr.Length < 1)
            return;
        // Only 1 turns test mode on; 0, 2 or any other integer turns it off. SyncTestMode still
        // receives the raw number together with the fixed value 195.
        int type = int.Parse(paramArr[1]);
        DataManager.Instance.isTestMode = type == 1 ? true : false;
        //将测试模式同步到客户端
        ServerClientManager.Instance.SyncTestMode(type, 195);
    } 
    #endregion

    #region 切换赛制
    private void OnGameMode(string[] paramArr)
    {
        if (paramArr.Length < 2)
            return;
        // The guards run in order: the same mode as now, a mode outside 1 to 7, or a progress
        // other than RESULT each return silently. E.g. '-mode 3' while the mode is 1 and progress
        // is RESULT passes all three.
        int mode = int.Parse(paramArr[1]);
        if (mode == m_dateMgr.GameMode)
            return;
        if (mode < 1 || mode > 7)
            return;
        if (m_dateMgr.progress != (int)ServerProgress.RESULT)
            return;
       
        //记录赛制
        m_dateMgr.GameMode = mode;
        // The in-memory assignment above does not survive the kill at the end, so this config
        // write is what keeps the change.
        ConfigManager.Instance.WriteGameMode(mode);
        string strMode = "";
        // The label is used only for the log line; a value that matches no case gets the default
        // text.
        switch (mode)
        {
            case (int)GameMode.NORMAL:
                strMode = "标准赛";
                break;

            case (int)GameMode.ICRA:
                strMode = "ICRA赛";
                break;

            case (int)GameMode.CHALLEGE:
                strMode = "技术挑战赛";
                break;

            case (int)GameMode.STUDENT:
                strMode = "学生模式";
                break;

            case (int)GameMode.ROUGHB:
                strMode = "自定义A模式";
                break;

            case (int)GameMode.SINGLE:
                strMode = "自定义A模式";
                break;
            case (int)GameMode.DISTANCE:
                strMode = "单项赛";
                break;
            default:
                strMode = "标准赛";
                break;
        }
        Shell.LogInfo_Game(LogType.Log_GameProc, 0, "赛制切换成功：" + strMode);

        //通知服务器退出程序
        CloseServer();
    } 
    #endregion

    #region 切换为第一轮次
    private void OnResetRound(string[] paramArr)
    {
        // Sets round 1 and zeroes both teams' scores in teamInfo[0] and [1]; no progress state or
        // robot data is touched, and arguments are ignored.
        m_dateMgr.currentRound = 1;
        m_dateMgr.teamInfo[0].score = 0;
        m_dateMgr.teamInfo[1].score = 0;
    } 
    #endregion

    #region 设置胜利判断方法
    private void OnGameWinMode(string[] paramArr)
    {
        if (paramArr.Length < 2)
            return;
        int mode = int.Parse(paramArr[1]);
    }
    #endregion

    private void CloseServer()
    {
        // Kill ends the process at once: no finally blocks, Dispose calls or shutdown handlers
        // run, so anything not already persisted is lost.
        Process.GetCurrentProcess().Kill();
    }

    /// <summary>
    /// 模拟击打
    /// </summary>
    /// <param name="HitType">击打类型（1小弹丸 2大弹丸 3打击异常）</param>
    /// <param name="robotID">机器人id</param>
    /// <param name="hitNum">模拟击打次数</param>
    public void StartSimulateHit(int HitType, int robotID, int hitNum)
    {
        // Robot IDs 1 to 200 are accepted; an ID outside that range, or an empty slot, ignores the
        // request.
        if (robotID < 1 || robotID > 200)
        {
            return;
        }
        if (m_robotMgr.robots[robotID] == null)
        {
            return;
        }

        // Ending the current simulation first keeps at most one SimulateHit alive, so a new
        // '-hitsmall' replaces a running simulation rather than joining it.
        if (m_simulateHit != null)
            EndSimulateHit();
        //生成该击打对象
        m_simulateHit = new SimulateHit(HitType, robotID, hitNum);
        //开始击打
        m_simulateHit.Start();
    }

    /// <summary>
    /// 移除击打
    /// </summary>
    public void EndSimulateHit()
    {
        // Does nothing when no simulation is active; after OnDestroy the field is nulled, so
        // Update stops ticking it.
        if (m_simulateHit != null)
        {
            m_simulateHit.OnDestroy();
            m_simulateHit = null;
        }
    }

    #region 模拟击打
    private void StartSimulateHitDel(string[] paramArr)
    {
        if (paramArr.Length < 2)
        {
            return;
        }
        // '-hitsmall 5 10' asks for 10 simulated hits of type 1 on robot 5.
        int robotID = int.Parse(paramArr[1]);
        int HitNum = int.Parse(paramArr[2]);
        //开始模拟击打
        StartSimulateHit(1, robotID, HitNum);
    }
    #endregion

    #region 大弹丸 模拟击打
    private void StartSimulateBigHitDel(string[] paramArr)
    {
        if (paramArr.Length < 2)
        {
            return;
        }
        // Takes the same arguments as '-hitsmall' but passes hit type 2.
        int robotID = int.Parse(paramArr[1]);
        int HitNum = int.Parse(paramArr[2]);
        //开始模拟击打
        StartSimulateHit(2, robotID, HitNum);
    }
    #endregion

    #region 飞镖 模拟击打
    /// <summary>
    /// 模拟飞镖击打
    /// </summary>
    /// <param name="paramArr"></param>
    private void StartSimulateDart(string[] paramArr)
    {
        if (paramArr.Length < 2)
        {
            return;
        }
        int robotID = int.Parse(paramArr[1]);
        // The hit type is ArmorHittedType.ARMOR_HITTED_ENV1 cast to int, not the literal 1 or 2
        // that the other two hit commands use.
        int HitNum = int.Parse(paramArr[2]);
        //开始模拟击打
        StartSimulateHit((int)ArmorHittedType.ARMOR_HITTED_ENV1, robotID, HitNum);
        // The console line is written after StartSimulateHit returns, even when that method
        // rejected the robot ID.
        Shell.LogErrorOnConsole("开始模拟飞镖打击, 机器人id：{0}\t打击次数：{1}",
            robotID,  HitNum);
    }
    #endregion

    #region 上行 时延
    private void OnTestUpDelay(string[] paramArr)
    {
        if (paramArr.Length < 3)
        {
            return;
        }
        int robotId = int.Parse(paramArr[1]);
        // Seconds become whole milliseconds by truncation: '-up 3 0.25' gives 250 ms, and 0.0004
        // gives 0.
        float s = float.Parse(paramArr[2]);
        TestTimeDelayManager.Instance.StartUpTestDelay(robotId, (int)(s * 1000));
    } 
    #endregion

    #region 下行 时延
    private void OnTestDownDelay(string[] paramArr)
    {
        if (paramArr.Length < 3)
        {
            return;
        }
        int robotId = int.Parse(paramArr[1]);
        // Uses the same seconds-to-milliseconds conversion as the uplink test; only the
        // TestTimeDelayManager method differs.
        float s = float.Parse(paramArr[2]);
        TestTimeDelayManager.Instance.StartDownTestDelay(robotId, (int)(s * 1000));
    }
    #endregion

    #region 通信检查
    /// <summary>
    /// 客户端 时延
    /// </summary>
    /// <param name="paramArr"></param>
    public void OnTestClientDelay(string[] paramArr)
    {
        if (paramArr.Length < 3)
        {
            return;
        }
        int robotId = int.Parse(paramArr[1]);
        float s = float.Parse(paramArr[2]);
        // Same argument shape and millisecond conversion as '-up' and '-down', sent to the
        // client-delay test.
        TestTimeDelayManager.Instance.StartClientTestDelay(robotId, (int)(s * 1000));
    }
    #endregion

    #region 环境响应时延
    /// <summary>
    /// 环境响应 时延
    /// </summary>
    /// <param name="paramArr"></param>
    public void OnTestEnvDelay(string[] paramArr)
    {
        if (paramArr.Length < 3)
        {
            return;
        }
        int robotId = int.Parse(paramArr[1]);
        float s = float.Parse(paramArr[2]);
        // Same conversion again, started as the environment-response delay test.
        TestTimeDelayManager.Instance.StartEnvTestDelay(robotId, (int)(s * 1000));
    }
    #endregion

    #region 环境卡机
    public void OnTestEnvStick(string[] paramArr)
    {
        if (paramArr.Length < 3)
        {
            return;
        }
        // Three tokens are required, yet only the first argument, the index, is read.
        int index = int.Parse(paramArr[1]);
        TestTimeDelayManager.Instance.StartEnvStickTest(index);
    }
    #endregion

    #region 客户端时延
    private void OnCommunicationTest(string[] paramArr)
    {
        // Arguments are ignored; CommunicationTestManager runs the whole test.
        CommunicationTestManager.Instance.StartTest();
    }
    #endregion

    #region 重置机器人
    //重置机器人
    private void ResetRobots()
    {
        // Shared by FreeGame; it does the same as '-resetall'.
        m_robotMgr.InitRobots();
    } 
    #endregion

    #region 杀死某个机器人
    //杀死某个机器人
    private void KillRobotDel(string[] paramArr)
    {
        if (paramArr.Length < 1)
            return;
        int robotId = int.Parse(paramArr[1]);

        // Valid slots here are 0 to 199, while StartSimulateHit accepts 1 to 200.
        if (robotId < 0 || robotId >= 200)
            return;

        if (m_robotMgr.robots[robotId] == null)
            return;

        Robot robot = m_robotMgr.robots[robotId];
        if (robot == null)
            return;
        // The kill goes through the robot's own Proc_ServerKill, the same call that
        // KillAllRobotDel makes for every occupied slot.
        robot.Proc_ServerKill();



    } 
    #endregion

    #region 杀死所有的机器人
    //杀死所有的机器人
    private void KillAllRobotDel(string[] paramArr)
    {
        int robLen = m_robotMgr.robots.Length;

        // Walks the whole robots array and skips empty slots, so no ID range is assumed here.
        for (int index = 0; index < robLen; index++)
        {
            Robot robot = m_robotMgr.robots[index];
            if (robot == null)
                continue;
            robot.Proc_ServerKill();

        }
    } 
    #endregion

    #region 重置某个机器人
    //重置某个机器人
    private void ReSetRobotDel(string[] paramArr)
    {
        if (paramArr.Length < 1)
            return;
        int robotId = int.Parse(paramArr[1]);
        // '-reset 7' reinitialises robot 7 via InitRobotByID; unlike '-kill', this method has no
        // range or null check.
        m_robotMgr.InitRobotByID(robotId);
    } 
    #endregion

    #region 重置所有的机器人
    //重置所有的机器人
    private void ReSetAllRobotDel(string[] paramArr)
    {
        m_robotMgr.InitRobots();
    }  
    #endregion

    #region 复活命令
    private void Resurgence(string[] paramArr)
    {
        if (paramArr.Length < 2)
            return;
        int robotId = int.Parse(paramArr[1]);
        // A robot whose death substate is 8 is refused, and a warning is logged instead of
        // reviving it.
        if (m_robotMgr.robots[robotId].m_rdata.m_robotStateMachine.DEATHSUBSTATE == 8)
        {
            Shell.LogWarning_Game(LogType.Log_GameProc, 0, "服务器杀死，不予复活!");
            return;
        }

        m_robotMgr.robots[robotId].Resurgence();
    } 
    #endregion

    #region 查找某个机器人
    //查找某个机器人
    private void FindRobotDel(string[] paramArr)
    {
        if (paramArr.Length < 1)
            return;
        int robotId = int.Parse(paramArr[1]);
        // Uses the int overload of FindRobot, while FindAllRobot calls the ClientType overload.
        m_robotMgr.FindRobot(robotId);
    }  
    #endregion

    #region 查找双方机器人
    private void FindAllRobot(string[] paramArr)
    {
        // Exactly two tokens select one team: '-findall red' finds red and '-findall green' does
        // nothing. Any other count finds every robot, so '-findall' and even '-findall red x' both
        // use ClientType.ALL.
        if (paramArr.Length == 2)
        {
            if (string.Equals(paramArr[1], "red"))
                m_robotMgr.FindRobot(ClientType.TEAMRED);
            else if (string.Equals(paramArr[1], "blue"))
                m_robotMgr.FindRobot(ClientType.TEAMBLUE);
        }
        else
        {
            if (paramArr.Length < 1)
                return;
            m_robotMgr.FindRobot(ClientType.ALL);
        }
    } 
    #endregion

    #region 踢掉某个机器人
    //踢掉某个机器人
    private void KickRobotDel(string[] paramArr)
    {
        if (paramArr.Length < 1)
            return;
        int robotId = int.Parse(paramArr[1]);
        // Kicks through RobotManager.KickRobot; '-kickoffrobot' takes a different path, the
        // robot's controlModule.KickOffRobot.
        m_robotMgr.KickRobot(robotId);

    } 
    #endregion

    #region 踢掉所有机器人
    //踢掉所有机器人
    private void KickAllRobotDel(string[] paramArr)
    {
        // Uses the ClientType overload of KickRobot with ALL, the same selector that FindAllRobot
        // and QueryAllRobotInfo pass for every robot.
        m_robotMgr.KickRobot(ClientType.ALL);
    } 
    #endregion

    #region 给某个机器人添加buff
    //给某个机器人添加buff
    private void AddBuffToRobotDel(string[] paramArr)
    {
        if (paramArr.Length < 2)
            return;

        int robotId = int.Parse(paramArr[1]);
        int buffType = int.Parse(paramArr[2]);
        // '-addbuff 3 2' adds buff type 2 to robot 3 through AddBuffInTop; the buff number is
        // passed as parsed.
        m_robotMgr.AddBuffInTop(robotId, buffType);

    } 
    #endregion

    #region 给某个机器人删除buff
    //给某个机器人删除buff
    private void RemoveBuffToRobotDel(string[] paramArr)
    {
        if (paramArr.Length < 2)
            return;

        int robotId = int.Parse(paramArr[1]);
        int buffType = int.Parse(paramArr[2]);
        // Mirror of AddBuffToRobotDel: it removes one buff type with RemoveBuffInTop.
        m_robotMgr.RemoveBuffInTop(robotId, buffType);

    }  
    #endregion

    #region 给某个机器人清空buff
    //给某个机器人清空buff
    private void RemoveAllBuffToRobotDel(string[] paramArr)
    {
        if (paramArr.Length < 1)
            return;
        int robotId = int.Parse(paramArr[1]);
        // Clears every buff of the robot; only the robot ID is read.
        m_robotMgr.ClearBuffInTop(robotId);
    } 
    #endregion

    #region 查询机器人信息
    // 查询机器人信息
    private void QueryRobotInfo(string[] paramArr)
    {
        if (paramArr.Length < 1)
            return;
        //robotId-->指机器人ID，若为-191，则打印己方所有机器人，若为-192，则打印敌方所有机器人
        int robotId = int.Parse(paramArr[1]);
        // The negative values from the note above go through the same int parameter, so no
        // separate command is needed for them.
        m_robotMgr.OnQueryRobotInfo(robotId);

    } 
    #endregion

    #region 查询所有机器人信息
    //查询所有机器人信息
    private void QueryAllRobotInfo(string[] paramArr)
    {
        Shell.LogWarning_Debug(LogType.Log_GameProc, 0, "GMCommand : QueryAllRobotInfo");
        // Logs the command first, then queries with ClientType.ALL.
        m_robotMgr.OnQueryRobotInfo(ClientType.ALL);
    } 
    #endregion

    #region 机器人升级
    //机器人升级
    private void OnRobotUpgrade(string[] paramArr)
    {
        if (paramArr.Length < 3)
            return;
        int robotId = int.Parse(paramArr[1]);
        float exp = float.Parse(paramArr[2]);
        // The experience is parsed as float and added with AddExp; the robot slot is indexed
        // directly by the parsed ID.
        m_robotMgr.robots[robotId].AddExp(exp);

    } 
    #endregion

    #region 装甲寿命查询
    private void OnAmorLifeQuery(string[] paramArr)
    {
        // Needs exactly one argument, the robot ID, which also fills the robot field of the log
        // call.
        if (paramArr.Length != 2)
            return;
        int robotId = int.Parse(paramArr[1]);
        m_robotMgr.OnQueryAmorLife(robotId);
        Shell.LogInfo_Game(LogType.Log_Robot, robotId, "装甲寿命查询{0}号机器人", robotId);
    } 
    #endregion

    #region 重置基地血量
    private void OnRestartBaseAmor(string[] paramArr)
    {
        Shell.LogInfo_Game(LogType.Log_Other, 0, "重置基地装甲");
        // Called once for each of two fixed IDs; the command takes no arguments.
        m_robotMgr.OnRestartBaseAmor(10);
        m_robotMgr.OnRestartBaseAmor(110);
    } 
    #endregion

    #region 发射武器
    private void OnWeaoponFire(string[] paramArr)
    {
    }
    #endregion

    #region 模拟哨兵发弹
    private void OnMissleFire(string[] paramArr)
    {
        // Expects exactly '-misslefire <team> <bulletType> <num>': team 1 uses silo1, team 2 uses
        // silo2, and other teams do nothing.
        if (paramArr.Length != 4)
            return;
        int teamId = int.Parse(paramArr[1]);
        int bulletType = int.Parse(paramArr[2]);
        int num = int.Parse(paramArr[3]);

        if (teamId == 1)
        {
            // The casts to ushort wrap in an unchecked context, so a negative number such as -1
            // arrives as 65535.
            EnvManager.Instance.silo1.SimulatorMissileDataReq((ushort)bulletType, (ushort)num);
        }
        else if (teamId == 2)
        {
            EnvManager.Instance.silo2.SimulatorMissileDataReq((ushort)bulletType, (ushort)num);
        }
    } 
    #endregion

    #region 去掉额外枪口
    private void OnReduceExShooter(string[] paramArr)
    {
        // Exactly one argument, the robot ID, is required; the extra shooter is removed through
        // the robot's controlModule.
        if (paramArr.Length != 2)
            return;
        int robotId = int.Parse(paramArr[1]);
        m_robotMgr.robots[robotId].controlModule.ReduceExShooter();
        Shell.LogInfo_Game(LogType.Log_Robot, robotId, "机器人{0} 去掉额外枪口", robotId);
    }
    #endregion

    #region 添加额外枪口
    private void OnAddExShooter(string[] paramArr)
    {
        // Same single robot-ID argument as OnReduceExShooter; the extra shooter is added through
        // controlModule.
        if (paramArr.Length != 2)
            return;
        int robotId = int.Parse(paramArr[1]);
        m_robotMgr.robots[robotId].controlModule.AddExShooter();
        Shell.LogInfo_Game(LogType.Log_Robot, robotId, "机器人{0} 添加额外枪口", robotId);
    } 
    #endregion

    #region 底盘震荡
    private void OnChassisShock(string[] paramArr)
    {
        if (paramArr.Length != 3)
            return;
        int robotId = int.Parse(paramArr[1]);
        int shock = int.Parse(paramArr[2]);

        if (m_robotMgr.robots[robotId] == null)
            return;

        // Only 1 powers the chassis off; 0 or any other value powers it up, so '-shock 5 2' acts
        // like '-shock 5 0'.
        if (shock == 1)
        {
            m_robotMgr.robots[robotId].controlModule.PowerOff();
        }
        else
        {
            m_robotMgr.robots[robotId].controlModule.PowerUp();
        }

    } 
    #endregion

    #region 云台停转
    private void OnGimbalShock(string[] paramArr)
    {
        if (paramArr.Length != 3)
            return;
        int robotId = int.Parse(paramArr[1]);
        int shock = int.Parse(paramArr[2]);

        if (m_robotMgr.robots[robotId] == null)
            return;

        // Applies the same 1-means-off rule as OnChassisShock to the gimbal power.
        if (shock == 1)
        {
            m_robotMgr.robots[robotId].controlModule.GimbalPowerOff();
        }
        else
        {
            m_robotMgr.robots[robotId].controlModule.GimbalPowerUp();
        }

    } 
    #endregion

    #region 踢掉某个机器人
    private void OnKickOffRobot(string[] paramArr)
    {
        if (paramArr.Length != 2)
            return;
        int robotId = int.Parse(paramArr[1]);

        if (m_robotMgr.robots[robotId] == null)
            return;

        // This kick goes through the robot's controlModule, unlike '-kickrobot', and it is logged
        // at debug level.
        m_robotMgr.robots[robotId].controlModule.KickOffRobot();
        Shell.LogWarning_Debug(LogType.Log_GameProc, 0, "GMCommand : KickOffRobot {0}", robotId);


    } 
    #endregion

    #region 踢掉某个机器人按照指定时间
    private void OnKickByTime(string[] paramArr)
    {
        if (paramArr.Length != 3)
            return;
        int robotId = int.Parse(paramArr[1]);
        int time = int.Parse(paramArr[2]);

        if (m_robotMgr.robots[robotId] == null)
        {
            return;
        }
        // The time value is passed unchanged to KickOffRobotBytime, which decides its unit.
        m_robotMgr.robots[robotId].controlModule.KickOffRobotBytime(time);
        Shell.LogWarning_Debug(LogType.Log_GameProc, 0, "GMCommand : KickOffRobotByTime {0} {1}", robotId, time);

    } 
    #endregion

    #region 踢掉所有机器人
    private void OnKickOffAllRobot(string[] obj)
    {
        // Only slots 1 to 9 and 101 to 109 are visited, because both upper bounds are exclusive;
        // slots 10 and 110 and all others are skipped.
        for (int index = 1; index < 10; index++)
        {
            if (m_robotMgr.robots[index] != null)
            {
                m_robotMgr.robots[index].controlModule.KickOffRobot();
            }
        }
        for (int index = 101; index < 110; index++)
        {
            if (m_robotMgr.robots[index] != null)
            {
                m_robotMgr.robots[index].controlModule.KickOffRobot();
            }
        }
        Shell.LogWarning_Debug(LogType.Log_GameProc, 0, "GMCommand : KickOffAllRobot ");
    } 
    #endregion

    #region 减热量模块震荡
    private void OnShooterShock(string[] paramArr)
    {
        if (paramArr.Length != 3)
            return;
        int robotId = int.Parse(paramArr[1]);
        int shock = int.Parse(paramArr[2]);

        if (m_robotMgr.robots[robotId] == null)
            return;

        // Applies the same 1-means-off rule as the chassis and gimbal commands to the shooter
        // power.
        if (shock == 1)
        {
            m_robotMgr.robots[robotId].controlModule.ShootPowerOff();
        }
        else
        {
            m_robotMgr.robots[robotId].controlModule.ShootPowerUp();
        }
    } 
    #endregion

    #region 弹仓
    private void Magazine(string[] paramArr)
    {
        if (paramArr.Length < 2)
            return;
        string strteam = paramArr[1];
        int bulletValue = int.Parse(paramArr[2]);
        // '-magzine red 50' adds 50 to magazine1, and 'blue' uses magazine2; the team text is
        // case-sensitive, and anything else does nothing. The table spells the command word
        // 'magzine'.
        if (strteam == "red")
        {
            EnvManager.Instance.magazine1.ManualAddBullet(bulletValue);
        }
        else if (strteam == "blue")
        {
            EnvManager.Instance.magazine2.ManualAddBullet(bulletValue);
        }
        return;
    }
    #endregion

    #region 能量机关
    private void Rune(string[] paramArr)
    {
        //rune 1 1
        //rune team statusIndex
        if (paramArr.Length < 2)
            return;
        int team = int.Parse(paramArr[1]);
        int statusIndex = int.Parse(paramArr[2]);
        // Team 1 drives AttackEnergyRune1 and team 2 AttackEnergyRune2; the freeze timer is reset
        // before the state is set by index.
        if (team == 1)
        {
            EnvManager.Instance.AttackEnergyRune1.ResetFreezeTimer();
            EnvManager.Instance.AttackEnergyRune1.SetStateById(statusIndex);
        }
        else if (team == 2)
        {
            EnvManager.Instance.AttackEnergyRune2.ResetFreezeTimer();
            EnvManager.Instance.AttackEnergyRune2.SetStateById(statusIndex);
        }
        return;
    }
    #endregion

    #region 能量机关set
    private void OnRuneSet(string[] paramArr)
    {
        if (paramArr.Length < 2)
            return;
        int team = int.Parse(paramArr[1]);
        // The number chooses an action rather than a team: 1 calls SetID, 2 SetSelfCheck and 3
        // SetReset, and each acts on AttackEnergyRune1. Other numbers do nothing.
        if (team == 1)
        {
            EnvManager.Instance.AttackEnergyRune1.SetID();
        }
        else if (team == 2)
        {
            EnvManager.Instance.AttackEnergyRune1.SetSelfCheck();
        }
        else if (team == 3)
        {
            EnvManager.Instance.AttackEnergyRune1.SetReset();
        }
    }
    #endregion

    #region 能量机关round
    private void OnRuneRound(string[] paramArr)
    {
        if (paramArr.Length < 2)
            return;
        int type = int.Parse(paramArr[1]);
        // Type 1 sets bRound to true, and with RuneDirection 1 it makes LogicArmDirect 0; any
        // other type sets bRound to false and makes LogicArmDirect 1. With RuneDirection 0 or
        // below, the two direction values swap.
        if (type == 1)
        {
            EnvManager.Instance.bRound = true;
            EnvManager.Instance.LogicArmDirect = AttackRuneConfig.RuneDirection > 0 ? (byte)0 : (byte)1;

            EnvManager.Instance.AttackEnergyRune1.ResetFreezeTimer();
            // Both branches then reset the freeze timer and set state 4 on AttackEnergyRune1, so
            // only bRound and LogicArmDirect differ between them.
            EnvManager.Instance.AttackEnergyRune1.SetStateById(4);

            Shell.LogWarning_Debug(LogType.Log_Env, 0, "能量机关正转");
        }
        else
        {
            EnvManager.Instance.bRound = false;
            EnvManager.Instance.LogicArmDirect = AttackRuneConfig.RuneDirection > 0 ? (byte)1 : (byte)0;

            EnvManager.Instance.AttackEnergyRune1.ResetFreezeTimer();
            EnvManager.Instance.AttackEnergyRune1.SetStateById(4);

            Shell.LogWarning_Debug(LogType.Log_Env, 0, "能量机关反转");
        }
    }
    #endregion

    #region 基地哨兵
    private void BaseDevControl(string[] paramArr)
    {
        if (paramArr.Length < 2)
            return;
        int team = int.Parse(paramArr[1]);
        int type = int.Parse(paramArr[2]);
        //1 自检 2 进入防御 3 进入前冲 4 正常
        if (team == 1)
        {
            // type is cast to byte; its values follow the code list in the comment above.
            EnvManager.Instance.baseRoboDev1.setBaseDevStatus((byte)type);
        }
        else if (team == 2)
        {
            EnvManager.Instance.baseRoboDev2.setBaseDevStatus((byte)type);
        }
    }
    #endregion

    #region 电梯
    private void OnControlSingle_Elevator(string[] paramArr)
    {
        if (paramArr.Length < 2)
            return;
        // '-elevatorsingle <index> <type>' controls one elevator; both numbers go to
        // Control_Single unchanged.
        int index = int.Parse(paramArr[1]);
        int type = int.Parse(paramArr[2]);
        /// 控制单个电梯
        EnvManager.Instance.elevatorEnv.Control_Single(index, type);
    }

    private void OnControlAll_Elevator(string[] paramArr)
    {
        if (paramArr.Length < 1)
            return;
        // ushort.Parse rejects negative values and values above 65535 with an OverflowException,
        // which ExcuteCommand catches.
        ushort type = ushort.Parse(paramArr[1]);

        /// 控制所有电梯
        EnvManager.Instance.elevatorEnv.Control_Multi(type);
    }
    #endregion

    #region 飞机场
    private void OnControl_Airport(string[] paramArr)
    {
        if (paramArr.Length < 3)
            return;
        int index = int.Parse(paramArr[1]);
        // Both control values are parsed as byte, so anything outside 0 to 255 throws before any
        // airport is touched.
        int type = byte.Parse(paramArr[2]);
        int type2 = byte.Parse(paramArr[3]);

        // Index 24 selects airPort1 and 25 selects airPort2; any other index does nothing.
        if (index == 24)
            EnvManager.Instance.airPort1.SetStateAndCtrlType((byte)type, (byte)type2);
        if (index == 25)
            EnvManager.Instance.airPort2.SetStateAndCtrlType((byte)type, (byte)type2);
    }

    private void OnNotCan(string[] paramArr)

    {
        if (paramArr.Length < 1)
            return;
        int index = int.Parse(paramArr[1]);
        // Uses the same 24 and 25 mapping as OnControl_Airport and sets isCanMakeBullet to false
        // on that airport.
        if (index == 24)
            EnvManager.Instance.airPort1.isCanMakeBullet = false;
        if (index == 25)
            EnvManager.Instance.airPort2.isCanMakeBullet = false;
    }
    #endregion

    #region safety
    private void OnSafetyControl(string[] paramArr)
    {
        if (paramArr.Length < 2)
            return;
        int air = int.Parse(paramArr[1]);
        int type = int.Parse(paramArr[2]);

        // Both numbers go unchanged to safetyMgr.ControlSafety.
        EnvManager.Instance.safetyMgr.ControlSafety(air, type);
    }
    #endregion

    #region 飞机测试
    private void OnTestFlycat(string[] paramArr)
    {
    }

    private void OnTestLift(string[] paramArr)
    {
    }
    private void OnStopTest(string[] paramArr)
    {
    }
    private void OnStartTest(string[] paramArr)
    {
    }
    #endregion

    #region 补给区
    private void OnReloadSupply(string[] paramArr)
    {
        if (paramArr.Length < 3)
            return;

        int index = int.Parse(paramArr[1]);
        int type = int.Parse(paramArr[2]);
        // '-supplyreload <index> <type>' forwards to SupplyManager; the other supply commands
        // follow the same pattern with one number more or fewer.
        SupplyManager.Instance.OnControl_ReloadBullets(index, type);
    }

    private void OnFreedSupply(string[] paramArr)
    {
        if (paramArr.Length < 4)
            return;

        int index = int.Parse(paramArr[1]);
        int type = int.Parse(paramArr[2]);
        int type2 = int.Parse(paramArr[3]);
        // Takes three numbers after the command, so four tokens in all.
        SupplyManager.Instance.OnControl_FreedBullets(index, type, type2);
    }

    private void OnRestartSupply(string[] paramArr)
    {
        if (paramArr.Length < 1)
            return;
        int index = int.Parse(paramArr[1]);
        SupplyManager.Instance.OnControl_Restart(index);
    }

    private void OnResetSupply(string[] paramArr)
    {
        if (paramArr.Length < 1)
            return;
        int index = int.Parse(paramArr[1]);
        SupplyManager.Instance.OnControl_Reset(index);
    }
    #endregion

    #region 哨兵打弹控制
    private void OnSiloControl(string[] paramArr)
    {
        if (paramArr.Length < 3)
        {
            return;
        }
        int index = int.Parse(paramArr[1]);
        int type = int.Parse(paramArr[2]);
        // Only control types 0 and 1 pass, and only silos 1 and 2 are addressed; every other
        // combination is ignored.
        if (type == 1 || type == 0)
        {
            if (index == 1) EnvManager.Instance.silo1.ControlSilo(type);
            if (index == 2) EnvManager.Instance.silo2.ControlSilo(type);
        }
    }
    #endregion

    #region 扫雷卡
    private void OnEnableSapperCard(string[] paramArr)
    {
        //enablesappercard 1 1
        if (paramArr.Length < 3)
        {
            return;
        }
        int team = int.Parse(paramArr[1]);
        int enableType = int.Parse(paramArr[2]);

        // 1 enables the sapper card for that team, and any other number disables it.
        bool enable = enableType == 1 ? true : false;
        if (team == 1 || team == 2)
        {
            if (team == 1)
                RFIDManager2020.Instance.RedSapperOfferedLocMgr.SetValidity(enable);
            if (team == 2)
                RFIDManager2020.Instance.BlueSapperOfferedLocMgr.SetValidity(enable);

            // Once either team's card is updated, the state is synced to clients with the fixed
            // value 195.
            ServerClientManager.Instance.SyncRecoverCard(195);
        }
    }
    #endregion

    #region 电梯口
    private void OnMotoDoorCtrl(string[] paramArr)
    {
        if (paramArr.Length < 3)
        {
            return;
        }
        int index = int.Parse(paramArr[1]);
        int type = int.Parse(paramArr[2]);

        // Doors 1 and 2 map to motodoor1 and motodoor2; type is cast to byte for OpenMotoDoor.
        if (index == 1 || index == 2)
        {
            if (index == 1) EnvManager.Instance.motodoor1.OpenMotoDoor((byte)type);
            if (index == 2) EnvManager.Instance.motodoor2.OpenMotoDoor((byte)type);
        }
    }
    #endregion





    #region 初始化
    public static GMManager Instance {
        get
        {
            // Created on first access, but the constructor does nothing more, so Start must still
            // be called before the instance can handle commands.
            if (m_instance == null)
            {
                m_instance = new GMManager();
            }
            return m_instance;
        }
    }

    private GMManager()
        : base()
    {
    }

    public override void Start()
    {
        // The message handler is registered first; the manager caches and the command table are
        // filled later in the same call.
        AddEvent(ProtoDef.GMCommand, OnGMCommand);
        m_robotMgr = RobotManager.Instance;
        m_dateMgr = DataManager.Instance;



        //给代理类赋值操作
        m_gmDic = new Dictionary<string, Delegate>();

        // Dictionary.Add throws on a repeated key, so every command word must be unique or Start
        // fails partway through.
        m_gmDic.Add("-kill", new Action<string[]>(KillRobotDel));
        m_gmDic.Add("-killall", new Action<string[]>(KillAllRobotDel));
        m_gmDic.Add("-reset", new Action<string[]>(ReSetRobotDel));
        m_gmDic.Add("-resetall", new Action<string[]>(ReSetAllRobotDel));
        m_gmDic.Add("-resurgence", new Action<string[]>(Resurgence));
        m_gmDic.Add("-find", new Action<string[]>(FindRobotDel));
        m_gmDic.Add("-findall", new Action<string[]>(FindAllRobot));
        m_gmDic.Add("-kickrobot", new Action<string[]>(KickRobotDel));
        m_gmDic.Add("-kickallrobot", new Action<string[]>(KickAllRobotDel));
        m_gmDic.Add("-kickclient", new Action<string[]>(KickClient));
        m_gmDic.Add("-kickallclient", new Action<string[]>(KickAllClient));
        m_gmDic.Add("-addbuff", new Action<string[]>(AddBuffToRobotDel));
        m_gmDic.Add("-rmbuff", new Action<string[]>(RemoveBuffToRobotDel));
        m_gmDic.Add("-clearbuff", new Action<string[]>(RemoveAllBuffToRobotDel));
        m_gmDic.Add("-hitsmall", new Action<string[]>(StartSimulateHitDel));
        m_gmDic.Add("-hitbig", new Action<string[]>(StartSimulateBigHitDel));
        m_gmDic.Add("-hitdart", new Action<string[]>(StartSimulateDart));

        m_gmDic.Add("-query", new Action<string[]>(QueryRobotInfo));
        m_gmDic.Add("-queryall", new Action<string[]>(QueryAllRobotInfo));
        m_gmDic.Add("-upgrade", new Action<string[]>(OnRobotUpgrade));
        m_gmDic.Add("-amorlife", new Action<string[]>(OnAmorLifeQuery));
        m_gmDic.Add("-shock", new Action<string[]>(OnChassisShock));
        m_gmDic.Add("-shooter", new Action<string[]>(OnShooterShock));
        m_gmDic.Add("-gimbal", new Action<string[]>(OnGimbalShock));
        m_gmDic.Add("-kickoffrobot", new Action<string[]>(OnKickOffRobot));
        m_gmDic.Add("-kickoffallrobot", new Action<string[]>(OnKickOffAllRobot));
        m_gmDic.Add("-kickbytime", new Action<string[]>(OnKickByTime));
        m_gmDic.Add("-resetbaseamor", new Action<string[]>(OnRestartBaseAmor));
        m_gmDic.Add("-weaponfire", new Action<string[]>(OnWeaoponFire));
        m_gmDic.Add("-misslefire", new Action<string[]>(OnMissleFire));
        m_gmDic.Add("-addshooter", new Action<string[]>(OnAddExShooter));
        m_gmDic.Add("-reduceshooter", new Action<string[]>(OnReduceExShooter));

        m_gmDic.Add("-free", new Action<string[]>(FreeGame));
        m_gmDic.Add("-pre", new Action<string[]>(PrepareGame));
        m_gmDic.Add("-check", new Action<string[]>(SelfCheckGame));
        m_gmDic.Add("-start", new Action<string[]>(StartGame));
        m_gmDic.Add("-pause", new Action<string[]>(PauseGame));
        m_gmDic.Add("-resume", new Action<string[]>(ResumeGame));
        m_gmDic.Add("-battle", new Action<string[]>(StartBattle));
        m_gmDic.Add("-validate", new Action<string[]>(ValidateGame));
        m_gmDic.Add("-win", new Action<string[]>(JudgeWinDirect));
        m_gmDic.Add("-warning", new Action<string[]>(Warning));
        m_gmDic.Add("-credit", new Action<string[]>(Credit));
        m_gmDic.Add("-performance", new Action<string[]>(OnPerformance));

        m_gmDic.Add("-sendmsgtoall", new Action<string[]>(SendMsgToAll));
        m_gmDic.Add("-sendmsgtoteam", new Action<string[]>(SendMsgToTeam));
        m_gmDic.Add("-sendmsgtoclient", new Action<string[]>(SendMsgToClient));
        m_gmDic.Add("-testmode", new Action<string[]>(OnSetTestMode));
        m_gmDic.Add("-magzine", new Action<string[]>(Magazine));
        m_gmDic.Add("-rune", new Action<string[]>(Rune));

        m_gmDic.Add("-basedev", new Action<string[]>(BaseDevControl));
        m_gmDic.Add("-supplyreload", new Action<string[]>(OnReloadSupply));
        m_gmDic.Add("-supplyfreed", new Action<string[]>(OnFreedSupply));
        m_gmDic.Add("-supplyrestart", new Action<string[]>(OnRestartSupply));
        m_gmDic.Add("-supplyreset", new Action<string[]>(OnResetSupply));
        m_gmDic.Add("-elevatorsingle", new Action<string[]>(OnControlSingle_Elevator));
        m_gmDic.Add("-elevatormulti", new Action<string[]>(OnControlAll_Elevator));
        m_gmDic.Add("-airport", new Action<string[]>(OnControl_Airport));
        m_gmDic.Add("-airportnotcan", new Action<string[]>(OnNotCan));
        m_gmDic.Add("-safety", new Action<string[]>(OnSafetyControl));
        m_gmDic.Add("-silo", new Action<string[]>(OnSiloControl));
        m_gmDic.Add("-enablesappercard", new Action<string[]>(OnEnableSapperCard));
        m_gmDic.Add("-motodoor", new Action<string[]>(OnMotoDoorCtrl));
        m_gmDic.Add("-runeset", new Action<string[]>(OnRuneSet));
        m_gmDic.Add("-runeround", new Action<string[]>(OnRuneRound));

        m_gmDic.Add("-mode", new Action<string[]>(OnGameMode));
        // Registered without the leading dash, so this command is typed as 'winmode'.
        m_gmDic.Add("winmode", new Action<string[]>(OnGameWinMode));

        m_gmDic.Add("-down", new Action<string[]>(OnTestDownDelay));
        m_gmDic.Add("-up", new Action<string[]>(OnTestUpDelay));
        m_gmDic.Add("-communication", new Action<string[]>(OnCommunicationTest));
        m_gmDic.Add("-client", new Action<string[]>(OnTestClientDelay));
        m_gmDic.Add("-env", new Action<string[]>(OnTestEnvDelay));
        m_gmDic.Add("-envstick", new Action<string[]>(OnTestEnvStick));
        m_gmDic.Add("-resetround", new Action<string[]>(OnResetRound));
        m_gmDic.Add("-mapoffset", new Action<string[]>(OnMapOffset));

        m_gmDic.Add("-queryclient", new Action<string[]>(OnClientVersionQuery));

        m_gmDic.Add("-gslogin", new Action<string[]>(OnGameSystemLogin));
        m_gmDic.Add("-logweb", new Action<string[]>(OnOpenLogWeb));

        m_gmDic.Add("-testflycat", new Action<string[]>(OnTestFlycat));
        m_gmDic.Add("-testlift", new Action<string[]>(OnTestLift));
        m_gmDic.Add("-stop", new Action<string[]>(OnStopTest));
        m_gmDic.Add("-test", new Action<string[]>(OnStartTest));
        
    }
    #endregion

    #region 逻辑更新
    public override void Update()
    {
        //当击打不为空时，进行击打sim判断
        if (m_simulateHit != null)
        {
            // Advances the active hit simulation once per service tick; nothing runs while none is
            // set.
            m_simulateHit.Update();
        }
    }
    #endregion

    #region GM命令处理方法
    private void OnGMCommand(RecvProtoEvent ev)
    {
        GameMangerCommand gm = ev.proto as GameMangerCommand;

        // The whole cmd array is decoded; len, used below, decides how much of the text counts.
        string strcmd = Encoding.UTF8.GetString(gm.cmd);
        ParseCommand(strcmd, gm.len);
    }
    #endregion

    #region 分解方法
    //分解方法
    private void ParseCommand(string strcmd,byte len)
    {
        // Substring counts characters of the decoded text, which match the bytes only for ASCII. A
        // len longer than the text throws here, outside ExcuteCommand's try.
        strcmd = strcmd.Substring(0, len);
        // Splitting on single spaces keeps empty tokens: '-kill  3' gives '-kill', '' and '3', and
        // int.Parse of the empty token throws, which ExcuteCommand catches.
        string[] strarr = strcmd.Split(' ');
        ExcuteCommand(strarr);
    }
    #endregion

    #region 执行方法
    //执行方法
    private void ExcuteCommand(params string[] paramArr)
    {
        // Only the command word is lowercased; argument tokens keep their case.
        string key = paramArr[0].ToLower();
        if (m_gmDic.ContainsKey(key))
        {
            Delegate del = m_gmDic[key];
            if (del != null)
            {
                try
                {
                    // The array is wrapped in object[] so that DynamicInvoke passes it as the
                    // single string[] parameter instead of spreading its items.
                    del.DynamicInvoke(new object[] { paramArr });
                }
                catch (Exception e)
                {
                    // DynamicInvoke wraps a handler's exception in TargetInvocationException, so
                    // that wrapper is what gets printed, with the real cause as its
                    // InnerException.
                    Utility.PrintException(e);
                }

            }
        }
        else
        {
            // An unknown word is logged with its lowercased key and otherwise ignored.
            Shell.LogError_Debug(LogType.Log_Other, 0, "收到未注册的GM命令：{0}", key);
        }
    } 
    #endregion
}
