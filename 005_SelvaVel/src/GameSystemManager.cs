/*
 * Connects the match server to an external game-system web service by posting request events to
 * the GameSystem module: login, divisions, schedule and end-of-match results. Start reads the
 * token from configuration and caches the DataManager. Every web request is limited to Normal and
 * ICRA modes. Schedule and result requests also need a non-empty token, and result posts skip
 * referee-decided games and a zero webID. Update polls the schedule every five seconds outside the
 * freeze and fight phases. SendGameResultData builds one result payload from DataManager and
 * RobotManager, records it locally, then posts it.
 */
using System;

/// <summary>
/// Endpoint paths relative to the service. Result URLs are built as URL_RESULT_HEAD, then the game
/// web id, then a tail; for example, web id 123 gives api/games/123/result.json.
/// </summary>
public class GameSysUrl
{
	public const string URL_LOGIN = "api/users/login.json";
	public const string URL_SCHEDULE = "api/games/schedule.json?";
	public const string URL_DIVISIONS = "api/divisions.json";
	public const string URL_RESULT_HEAD = "api/games/";
	public const string URL_RESULT_TAIL = "/result.json";
	public const string URL_RESULT_DATA_TAIL = "/result_data.json";
}

public class GameSystemManager : GameServiceObject
{
	private static GameSystemManager m_instance;
	public static GameSystemManager Instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new GameSystemManager();
			}
			return m_instance;
		}
	}

	DataManager m_data;

	/// <summary>
	/// Seconds built up toward the next schedule poll.
	/// </summary>
	private float TimeCount;

	/// <summary>
	/// Empty until Start runs. While it is empty, schedule polling and both result posts stop
	/// early.
	/// </summary>
	public string token = "";

	public override void Start()
	{
		// A null configured token becomes empty so the later Length checks work. The log shows
		// only whether a token is set.
		token = GameSystemManagerConfig.GToken;
		if (token == null)
			token = "";
		Shell.LogWarning_Debug(LogType.Log_Other, 0, "GameSystem Token：" + (token.Length > 0 ? "***" : ""));
		m_data = DataManager.Instance;
		TimeCount = 0;
		AddEvent(EventDef.PreheatEndNofity, OnHTTPPreheatEnd);
	}

	private void OnHTTPPreheatEnd(PreheatEndNotifyEvent obj)
	{
		
	}

	public void Division()
	{

		if (m_data.GameMode != (int)GameMode.GameMode_Normal && m_data.GameMode != (int)GameMode.GameMode_ICRA)
			return;
		GameSystemGetEvent env = new GameSystemGetEvent();
		env.url = GameSysUrl.URL_DIVISIONS;
		env.requestType = (int)RequestType.RT_GET_DIVISIONINFO;
		PostEvent((int)ModuleId.GameSystem, env);

	}

	public void LoginGameSys()
    {
		if (m_data.GameMode != (int)GameMode.GameMode_Normal && m_data.GameMode != (int)GameMode.GameMode_ICRA)
			return;
		GameSystemPostEvent env = new GameSystemPostEvent();
		env.url = GameSysUrl.URL_LOGIN;
		env.requestType = (int)RequestType.RT_LOGIN;
		PostEvent((int)ModuleId.GameSystem, env);
	}

	public void RequestSchedule()
	{
		if (token.Length == 0)
			return;
		if (m_data.GameMode != (int)GameMode.GameMode_Normal && m_data.GameMode != (int)GameMode.GameMode_ICRA)
			return;
		GameSystemGetEvent env = new GameSystemGetEvent();
		env.url = GameSysUrl.URL_SCHEDULE;
		env.requestType = (int)RequestType.RT_GET_SCHEDULE;
		PostEvent((int)ModuleId.GameSystem, env);
	}

	/// <summary>
	/// The local record is sent before any of the checks below, so the result is stored even when
	/// nothing goes to the web service.
	/// </summary>
	public void SendGameResultData()
	{
		OB.GameResultDataRequest evb = new OB.GameResultDataRequest();
		evb.GameId = m_data.webID;
		//红蓝双方信息
		evb.RedTeamData = GetResultTeamInfo(OB.TeamType.RedTeam);
		evb.BlueTeamData = GetResultTeamInfo(OB.TeamType.BlueTeam);

		evb.ResultAdvantageGraph = new OB.ResultAdvantageGraph();
		for(int i = 0;i<m_data.economyMap.Count;i++)
		{
			evb.ResultAdvantageGraph.AdvantageGraph.Add(m_data.economyMap[i]);
		}

		//同一份结果数据记入本局记录, 写进数据库的robotresultdata和teamresultData
		GameResultDataReqEvent record = new GameResultDataReqEvent();
		record.resultGameData = GetGameResultData(evb);
		SendEvent(record);

		if (m_data.winReasonID == (int)GameWinReason.EvaluatedResult) //裁判判定 赛事系统服务器暂时不保存此结果，必须得手动报道服务器
		{
			Shell.LogError_Game(LogType.Log_GameProc, 0, "裁判判定胜负，不发往赛事系统");
			return;
		}
		if (token.Length == 0)
		{
			Shell.LogError_Game(LogType.Log_GameProc, 0, "发送赛事比赛结果错误，token 为0");
			return;
		}
		if (m_data.GameMode != (int)GameMode.GameMode_Normal && m_data.GameMode != (int)GameMode.GameMode_ICRA)
		{
			Shell.LogError_Game(LogType.Log_GameProc, 0, "比赛模式错误");
			return;
		}
		if (m_data.webID == 0)
		{
			Shell.LogError_Game(LogType.Log_GameProc, 0, "比赛ID为0");
			return;
		}

		GameSystemPostEvent env = new GameSystemPostEvent();
		env.eventData = evb;
		// For example, web id 123 gives api/games/123/result_data.json.
		env.url = GameSysUrl.URL_RESULT_HEAD + m_data.webID + GameSysUrl.URL_RESULT_DATA_TAIL ;

		env.requestType = (int)RequestType.RT_POST_RESULT_DATA;
		PostEvent((int)ModuleId.GameSystem, env);
	}

	/// <summary>
	/// 结果数据的数据库形式: 机器人按GetRobotIndexByID排进22个位置(未上报的不参赛), 红蓝两队
	/// </summary>
	private GameResultData GetGameResultData(OB.GameResultDataRequest evb)
	{
		// All 22 robot slots start as default entries, so robots missing from the report stay as
		// non-joined records. Team slot 0 is red with team_id 1, and slot 1 is blue with team_id
		// 2.
		GameResultData result = new GameResultData();
		result.GameID = m_data.game_id;
		result.robotsData = new GameResultData.RobotResult[22];
		for (int i = 0; i < result.robotsData.Length; i++)
			result.robotsData[i] = new GameResultData.RobotResult();
		result.teamData = new GameResultData.TeamResult[2];
		OB.ResultTeamInfo[] teams = { evb.RedTeamData, evb.BlueTeamData };
		for (int t = 0; t < 2; t++)
		{
			OB.ResultTeamInfo team = teams[t];
			result.teamData[t] = new GameResultData.TeamResult
			{
				team_id = t + 1, score = team.Score, current_hp = team.CurrentHp, total_hp = team.TotalHp,
				warning1 = team.Warning1, warning2 = team.Warning2, kill_count = team.KillCount,
				small_rune_count = team.SmallRuneCount, big_rune_count = team.BigRuneCount, hits = team.Hits,
				team_web_id = team.TeamId, shoot_num = team.ShootNum, reborn_num = team.RebornNum,
				assist_num = team.AssistNum, dead_num = team.DeadNum
			};
			foreach (OB.RobotDataInfo role in team.Roles)
			{
				//上报的RobotId是队内编号, 蓝方加100还原
				int robotid = role.RobotId + t * 100;
				// The restored id also indexes m_data.robots for cur_level. Both is_joined and
				// is_connected are taken from IsConnected.
				result.robotsData[UserIDConvertor.GetRobotIndexByID(robotid)] = new GameResultData.RobotResult
				{
					is_joined = role.IsConnected ? 1 : 0, robot_id = robotid, robot_type = (int)role.RobotType,
					cur_hp = role.CurHp, max_hp = role.MaxHp, is_connected = role.IsConnected ? 1 : 0,
					dead_reason = role.DeadReason, be_hited_val = role.BeHitedVal, shoot_num = role.ShootNum,
					kill_num = role.KillNum, dead_num = role.DeadNum, reborn_num = role.RebornNum,
					cur_level = m_data.robots[robotid].level, assist_num = role.AssistNum,
					small_hit_num = role.SmallHitNum, big_hit_num = role.BigHitNum,
					hit_base_bullet_num = role.HitBaseBulletNum, hit_base_golf_num = role.HitBaseGolfNum,
					warning2 = role.Warning2, warning3 = role.Warning3
				};
			}
		}
		return result;
	}

	/// <summary>
	/// Team index 0 reads red's teamInfo and 1 reads blue's. Any other team reads index 0 and gets
	/// no roles.
	/// </summary>
	private OB.ResultTeamInfo GetResultTeamInfo(OB.TeamType team)
	{
		int teamidex = 0;
		if (team == OB.TeamType.RedTeam)
			teamidex = 0;
		if (team == OB.TeamType.BlueTeam)
			teamidex = 1;
		OB.ResultTeamInfo evb = new OB.ResultTeamInfo();
		evb.Score = m_data.teamInfo[teamidex].score;
		evb.CurrentHp = m_data.teamInfo[teamidex].currentHP;
		evb.TotalHp = m_data.teamInfo[teamidex].totalHP;
		evb.Warning1 = m_data.teamInfo[teamidex].warning1Count;
		evb.Warning2 = m_data.teamInfo[teamidex].warning2Count;
		evb.KillCount = m_data.teamInfo[teamidex].killNum;
		evb.SmallRuneCount = m_data.teamInfo[teamidex].smallRuneCount;
		evb.BigRuneCount = m_data.teamInfo[teamidex].bigRuneCount;
		evb.Hits = m_data.teamInfo[teamidex].totalHurt;
		evb.TeamId = m_data.teamInfo[teamidex].team_web_id;
		evb.DeadNum = m_data.teamInfo[teamidex].deadNum;
		evb.AssistNum = m_data.teamInfo[teamidex].assistNum;
		evb.RebornNum = m_data.teamInfo[teamidex].rebornNum;
		evb.ShootNum = m_data.teamInfo[teamidex].shootNum;
		evb.SmallBullet = m_data.teamInfo[teamidex].smallNum;
		evb.BigBullet = m_data.teamInfo[teamidex].bigNum;

		if(team == OB.TeamType.RedTeam)
		{
			// Every id in the inclusive range is reported, whether or not that robot joined.
			for (int i = (int)RobotId.ID_RI1; i <= (int)RobotId.ID_RSENTRY; i++)
				evb.Roles.Add(GetRobotDataInfo(i));
		}
		if (team == OB.TeamType.BlueTeam)
		{
			for (int i = (int)RobotId.ID_BI1; i <= (int)RobotId.ID_BSENTRY; i++)
				evb.Roles.Add(GetRobotDataInfo(i));
		}
		return evb;
	}

	/// <summary>
	/// Hp, counts and hit figures come from the DataManager robot record. ShootNum is bullets plus
	/// golf shots.
	/// </summary>
	private OB.RobotDataInfo GetRobotDataInfo(int robotid)
	{
		OB.RobotDataInfo evb = new OB.RobotDataInfo();
		evb.RobotId = GetRobotid(m_data.robots[robotid].userid);
		evb.RobotType = GetRobotType(m_data.robots[robotid].type);
		evb.CurHp = m_data.robots[robotid].curhp;
		evb.MaxHp = m_data.robots[robotid].fixHp;
		evb.IsConnected = m_data.robots[robotid].m_robotStateMachine.JOINSTATE;
		evb.DeadReason = m_data.robots[robotid].deadReason;
		evb.BeHitedVal = m_data.robots[robotid].byAttackTotal;
		evb.ShootNum = m_data.robots[robotid].bulletSum + m_data.robots[robotid].golfSum;
		evb.KillNum = m_data.robots[robotid].killNum;
		evb.DeadNum = m_data.robots[robotid].deadNum;
		evb.AssistNum = m_data.robots[robotid].assistNum;
		evb.RebornNum = m_data.robots[robotid].rebornNum;
		evb.BigBullet = m_data.robots[robotid].golfSum;
		evb.SmallBullet = m_data.robots[robotid].bulletSum;
		evb.SmallRune = m_data.robots[robotid].small_rune;
		evb.BigRune = m_data.robots[robotid].big_rune;
		evb.RescueNum = m_data.robots[robotid].rescue_num;
		evb.SmallHitNum = m_data.robots[robotid].small_hit_num;
		evb.BigHitNum = m_data.robots[robotid].big_hit_num;
		evb.HitBaseBulletNum = m_data.robots[robotid].small_base_hit_num;
		evb.HitBaseGolfNum = m_data.robots[robotid].big_base_hit_num;
		evb.Warning2 = m_data.robots[robotid].warning2;
		evb.Warning3 = m_data.robots[robotid].warning3;

		// Only ID_RLOT and ID_BLOT, read as GuardRobot, report LiveTime: 420 while still alive,
		// otherwise the robot's aliveTime.
		if (robotid == (int)RobotId.ID_RLOT || robotid == (int)RobotId.ID_BLOT)
		{
			GuardRobot robot = ((GuardRobot)(RobotManager.Instance.robots[robotid]));
			if (robot.m_rdata.m_robotStateMachine.SURVIVALSTATE)
				evb.LiveTime = 420;
			else
				evb.LiveTime = robot.aliveTime;
		}
		else
		{
			evb.LiveTime = 0;
		}

		int start = 0;
		int end = 0;
		OB.TeamType type = OB.TeamType.InvalidTeam;

		// Damages list one entry per robot of the other team. A red robot gets the blue ids ID_BI1
		// through ID_BSENTRY tagged BlueTeam, and the reverse for blue. The end bound is
		// exclusive, hence the +1.
		if (robotid >= (int)RobotId.ID_RI1 && robotid <= (int)RobotId.ID_RSENTRY)
		{
			start = (int)RobotId.ID_BI1;
			end = (int)RobotId.ID_BSENTRY + 1;
			type = OB.TeamType.BlueTeam;
		}
		if (robotid >= (int)RobotId.ID_BI1 && robotid <= (int)RobotId.ID_BSENTRY + 1)
		{
			start = (int)RobotId.ID_RI1;
			end = (int)RobotId.ID_RSENTRY + 1;
			type = OB.TeamType.RedTeam;
		}
		for (int i = start; i < end; i++)
		{
			evb.Damages.Add(GetDamage(robotid, i, type));
		}

		return evb;
	}

	/// <summary>
	/// Id and type describe damageid. The four figures are read from robotid's own per-robot arrays
	/// at index damageid.
	/// </summary>
	private OB.Damage GetDamage(int robotid, int damageid, OB.TeamType type)
	{
		OB.Damage evb = new OB.Damage();
		evb.RobotId = GetRobotid(damageid);
		evb.RobotType = GetRobotType(RobotManager.Instance.robots[damageid].GetRobotType());
		evb.TeamType = type;
		evb.BulletDamage = RobotManager.Instance.robots[robotid].m_rdata.robot_bullet_hurt[damageid];
		evb.BulletNum = RobotManager.Instance.robots[robotid].m_rdata.robot_bullet_number[damageid];
		evb.GolfDamage = RobotManager.Instance.robots[robotid].m_rdata.robot_golf_hurt[damageid];
		evb.GolfNum = RobotManager.Instance.robots[robotid].m_rdata.robot_golf_number[damageid];

		return evb;
	}

	/// <summary>
	/// Posts the summary result. It applies the same four guards as SendGameResultData but records
	/// nothing locally and puts the token in the payload.
	/// </summary>
	public void SendGameResult()
    {
		if (m_data.winReasonID == (int)GameWinReason.EvaluatedResult) //裁判判定 赛事系统服务器暂时不保存此结果，必须得手动报道服务器
		{
			Shell.LogError_Game(LogType.Log_GameProc, 0, "裁判判定胜负，不发往赛事系统");
			return;
		}
		if (token.Length == 0)
		{
			Shell.LogError_Game(LogType.Log_GameProc, 0, "发送赛事比赛结果错误，token 为0");
			return;
		}
		if (m_data.GameMode != (int)GameMode.GameMode_Normal && m_data.GameMode != (int)GameMode.GameMode_ICRA)
		{
			Shell.LogError_Game(LogType.Log_GameProc, 0, "比赛模式错误");
			return;
		}
		if (m_data.webID == 0)
		{
			Shell.LogError_Game(LogType.Log_GameProc, 0, "比赛ID为0");
			return;
		}

		OB.GameResultRequest evb = new OB.GameResultRequest();
		evb.GameId = m_data.webID;
		evb.Criterion = m_data.winReasonID;
		evb.StartTime = m_data.gameStartTime ;
		evb.DurationTime = m_data.gameLast;
		evb.GameCountdown = m_data.gameLast;
		evb.GameStatus = "archived";
		evb.GameOrder = m_data.currentRound;
		// Winner 1 maps to red's team_web_id and 2 to blue's; any other value gives -1.
		if (m_data.Winner == 1)
			evb.WinnerTeamId = m_data.teamInfo[0].team_web_id;
		else if (m_data.Winner == 2)
			evb.WinnerTeamId = m_data.teamInfo[1].team_web_id;
		else
			evb.WinnerTeamId = -1;
		//红蓝双方信息
		OB.GameOverInfo red = new OB.GameOverInfo();
		red.BaseHp = m_data.robots[(int)RobotId.ID_RB].curhp;
		red.TotalDamage = m_data.teamInfo[0].totalHurt;
		red.TotalHp = m_data.teamInfo[0].currentHP;
		red.TeamId = OB.TeamType.RedTeam;

		OB.GameOverInfo blue = new OB.GameOverInfo();
		blue.BaseHp = m_data.robots[(int)RobotId.ID_BB].curhp;
		blue.TotalDamage = m_data.teamInfo[1].totalHurt;
		blue.TotalHp = m_data.teamInfo[1].currentHP;
		blue.TeamId = OB.TeamType.BlueTeam;

		evb.RedTeam = red;
		evb.BlueTeam = blue;

		evb.Token = token;

		// GameModel is 1 for Normal and 2 for ICRA, which also carries icraScore.
		if (m_data.GameMode == (int)GameMode.GameMode_Normal)
			evb.GameModel = 1;
		else if(m_data.GameMode == (int)GameMode.GameMode_ICRA)
		{
			evb.GameModel = 2;
			evb.IcraScore = m_data.icraScore;
		}

		GameSystemPostEvent env = new GameSystemPostEvent();
		env.eventData = evb;
		env.url = GameSysUrl.URL_RESULT_HEAD + m_data.webID + GameSysUrl.URL_RESULT_TAIL;
		env.requestType = (int)RequestType.RT_POST_RESULT;
		PostEvent((int)ModuleId.GameSystem, env);
	}

	/// <summary>
	/// Subtracting 5 rather than resetting keeps the five-second rhythm: a count of 5.02 leaves
	/// 0.02 toward the next poll.
	/// </summary>
	public override void Update()
	{
		if (m_data.progress != (int)ProgressType.Freeze && m_data.progress != (int)ProgressType.Fight)
		{
			TimeCount += GameService.deltaTime;
			if (TimeCount > 5)
			{
				TimeCount -= 5;
				RequestSchedule();
			}
		}


	}



	/// <summary>
	/// Turns a global robot id into an in-team number. Ids from ID_RI1 to ID_RB come back
	/// unchanged, ids from ID_BI1 to ID_BB are shifted so ID_BI1 becomes 1, and anything else gives
	/// 0.
	/// </summary>
	public int GetRobotid(int robotid)
    {
		if (robotid >= (int)RobotId.ID_RI1 && robotid <= (int)RobotId.ID_RB)
			return robotid;
		else if (robotid >= (int)RobotId.ID_BI1 && robotid <= (int)RobotId.ID_BB)
			return robotid- (int)RobotId.ID_BI1 + 1;
		else
			return 0;
			
    }
	/// <summary>
	/// Any robot type not listed maps to InvalidType.
	/// </summary>
	public OB.Type GetRobotType(int robottype)
    {
		if (robottype == (int)RobotType.RT_INFANTRY)
			return OB.Type.Infantry;
		else if (robottype == (int)RobotType.RT_HERO)
			return OB.Type.Hero;
		else if (robottype == (int)RobotType.RT_SAPPER)
			return OB.Type.Sapper;
		else if (robottype == (int)RobotType.RT_PLANE)
			return OB.Type.Airplane;
		else if (robottype == (int)RobotType.RT_GUARD)
			return OB.Type.Guard;
		else if (robottype == (int)RobotType.RT_BASEROBOT)
			return OB.Type.Baserobot;
		return OB.Type.InvalidType;
	}

}
