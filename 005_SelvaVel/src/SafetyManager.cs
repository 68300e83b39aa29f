/*
 * Tracks two lifts and one flycat per team, stores the status reports each device sends, and
 * drives the devices with commands. Start creates the six devices and registers handlers for lift
 * reports, flycat reports and game progress; each report handler stores the report in the device
 * matched by sender id. Update rebroadcasts a status snapshot every half second and advances each
 * team's RecycleAction, which reads state through the static getters and calls back into the
 * static command methods. Lift commands pass through IsCanControl; flycat commands do not.
 */
using System;

public class SafetyManager : GameServiceObject
{
	private static SafetyManager m_ins = null;
	public static SafetyManager Instance {
		get {
			if (m_ins == null)
				m_ins = new SafetyManager();
			return m_ins;
		}
	}

	private SafetyManager()
	{
		
	}

	private float m_syncTiming;

	//红方设备
	public Safety_Lift redlift1;
	public Safety_Lift redlift2;
	public Safety_Flycat redcat;

	//蓝方设备
	public Safety_Lift bluelift1;
	public Safety_Lift bluelift2;
	public Safety_Flycat bluecat;

	/// <summary>
	/// 初始化设备
	/// </summary>
	public override void Start()
	{
		m_syncTiming = 0;
		// The second argument, 26 here, is the same number OnLiftReport compares ev.userid with to
		// route reports to this lift, so the two must change together.
		redlift1 = new Safety_Lift(1,26,"红方1号升降机");
		redlift2 = new Safety_Lift(2, 27, "红方2号升降机");
		// Flycat numbers 36 and 37 likewise match the ids checked in OnFlycatReport.
		redcat = new Safety_Flycat(1,36, "红方飞猫");
		bluelift1 = new Safety_Lift(1,30, "蓝方1号升降机");
		bluelift2 = new Safety_Lift(2, 31, "蓝方2号升降机");
		bluecat = new Safety_Flycat(1,37, "蓝方飞猫");

		AddEvent(ProtoDef.Safety_LiftReport,OnLiftReport);
		AddEvent(ProtoDef.Safety_FlycatStatus,OnFlycatReport);
		AddEvent(EventDef.NotifyGameProgress,OnGameProgress);
	}

	public override void Update()
	{
		SyncEnv();
		// Each team's action is stepped only while its slot is set; DestoryRecycle, ControlSafety
		// and RecycleEnv change these slots.
		if(redcycle != null)    redcycle.Update();
		if(bluecycle != null)   bluecycle.Update();
	}

	

	//同步安防环境 0.5s//
	void SyncEnv()
	{
		// The timer resets to 0 rather than subtracting 0.5, so overshoot is dropped: with
		// deltaTime 0.2 it reaches 0.2, 0.4, then 0.6 and sends every third tick, about every 0.6
		// seconds.
		m_syncTiming += GameService.deltaTime;
		if (m_syncTiming > 0.5f)
		{
			m_syncTiming = 0;
			// Fresh messages are built each time, so for an offline device only its connect flag
			// is set and its state, error and battery fields keep their defaults.
			SafetySync redsync = new SafetySync();
			SafetySync bluesync = new SafetySync();

			// id 1 carries the red devices and id 2 the blue ones, matching the team numbers
			// ControlSafety accepts.
			redsync.id = 1;
			bluesync.id = 2;

			if(redlift1.connection == 0)    redsync.lift1Connect = 0;
			else
			{
				redsync.lift1State = (byte)redlift1.report.state;
				redsync.lift1Error = (byte)redlift1.report.error;
				redsync.lift1Connect = 1;
			}

			if(redlift2.connection == 0)    redsync.lift2Connect = 0;
            else
            {
				redsync.lift2State = (byte)redlift2.report.state;
				redsync.lift2Error = (byte)redlift2.report.error;
				redsync.lift2Connect = 1;
			}
				

			if(redcat.connection == 0)  redsync.flycatConnect = 0;
            else
            {
				redsync.catError = (byte)redcat.report.sys_state;
				redsync.flycatState = (byte)redcat.report.work_state;
				redsync.flycatBattery = (byte)redcat.report.battery;
				redsync.flycatConnect = 1;
			}
				

			if(bluelift1.connection == 0)   bluesync.lift1Connect = 0;
            else
            {
				bluesync.lift1State = (byte)bluelift1.report.state;
				bluesync.lift1Error = (byte)bluelift1.report.error;
				bluesync.lift1Connect = 1;
			}
				

			if(bluelift2.connection == 0)   bluesync.lift2Connect = 0;
            else
            {
				bluesync.lift2State = (byte)bluelift2.report.state;
				bluesync.lift2Error = (byte)bluelift2.report.error;
				bluesync.lift2Connect = 1;
			}

			if (bluecat.connection == 0) bluesync.flycatConnect = 0;
			else
			{
				bluesync.catError = bluecat.report.sys_state;
				bluesync.flycatState = (byte)bluecat.report.work_state;
				bluesync.flycatBattery = (byte)bluecat.report.battery;
				bluesync.flycatConnect = 1;
			}
				

			PostProto(ProtoDef.SafetySync,redsync, UserID.CLIENTS_ALL);
			PostProto(ProtoDef.SafetySync, bluesync, UserID.CLIENTS_ALL);
		}
	}

	void OnGameProgress(NotifyGameProgressEvent ev)
	{
		// Progress values 3, 4 and 5 all reset both teams' lifts and flycats; other values do
		// nothing here.
		if(ev.progress == 5 || ev.progress == 3 || ev.progress == 4)    ResetEnv(TeamID.All);
	}

	void OnLiftReport(RecvProtoEvent ev)
	{
		ProtoV1Header header = (ProtoV1Header)ev.header;
		LiftReport report = (LiftReport)ev.proto;
		
		// Sender ids that match no lift are ignored; each match replaces the stored report, so
		// only the latest one is kept.
		if(ev.userid == 26)
        {
			redlift1.report = report;
        }

		if(ev.userid == 27)
        {
			redlift2.report = report;
        }
		
		if(ev.userid == 30)
        {
			bluelift1.report = report;
        }

		if (ev.userid == 31)
		{
			bluelift2.report = report;
		}

	}

	//飞猫状态上报
	void OnFlycatReport(RecvProtoEvent ev)
	{
		ProtoV1Header header = (ProtoV1Header)ev.header;
		Safety_FlycatStatus report = (Safety_FlycatStatus)ev.proto;

		if (ev.userid == 36) redcat.report = report;
		if (ev.userid == 37) bluecat.report = report;
	}

	/// <summary>
	/// 获取升降机1的状态
	/// </summary>
	public static LiftState GetLift1CurrentState(TeamID team)
	{
		// Casts the raw report state to LiftState; any team other than Red or Blue, such as All,
		// gets Error, which would make a RecycleAction stop.
		if (team == TeamID.Red)
			return (LiftState)Instance.redlift1.report.state;
		else if (team == TeamID.Blue)
			return (LiftState)Instance.bluelift1.report.state;
		return LiftState.Error;
	}
	/// <summary>
	/// 获取升降机2的状态
	/// </summary>
	public static LiftState GetLift2CurrentState(TeamID team)
	{
		if (team == TeamID.Red)
			return (LiftState)Instance.redlift2.report.state;
		else if (team == TeamID.Blue)
			return (LiftState)Instance.bluelift2.report.state;
		return LiftState.Error;
	}
	/// <summary>
	/// 获取飞猫的状态
	/// </summary>
	public static FlycatState GetFlycatCurrentState(TeamID team)
	{
		// work_state is the same value that SyncEnv sends as flycatState.
		if (team == TeamID.Red)
			return (FlycatState)Instance.redcat.report.work_state;
		else if (team == TeamID.Blue)
			return (FlycatState)Instance.bluecat.report.work_state;
		return FlycatState.Error;
    }

	/// <summary>
	/// 销毁回收飞猫
	/// </summary>
	/// <param name="acion"></param>
	public static void DestoryRecycle(RecycleAction acion)
    {
		// Equals is checked against both slots, so the action is cleared from whichever slot holds
		// it while the other team's action keeps running.
		if (Instance.redcycle != null && Instance.redcycle.Equals(acion))
			Instance.redcycle = null;
		if (Instance.bluecycle != null && Instance.bluecycle.Equals(acion))
			Instance.bluecycle = null;
	}



	/// <summary>
	/// Every check runs and logs its own message before the result is returned, so one call reports
	/// all faults at once, and a single offline or faulted lift makes the result false. The flycats
	/// are not checked.
	/// </summary>
	public bool IsCanControl(TeamID team)
    {
		// TeamID.All runs the checks of both branches below.
		bool isAccept = true;
		if (team == TeamID.Red || team == TeamID.All)
		{
			if (redlift1.connection == 0)
			{
				Shell.LogError_Game(LogType.Log_Env, redlift1.envUserid, "{0}离线，无法进行操作", redlift1.envLabel);
				isAccept = false;
            }

			if (redlift2.connection == 0)
			{
				Shell.LogError_Game(LogType.Log_Env, redlift2.envUserid, "{0}离线，无法进行操作", redlift2.envLabel);
				isAccept = false;
			}

			// Error code 1 is logged as a blocked motor and 2 as an offline motor, the same values
			// as SafetyErrorType.motor_block and motor_offline.
			if (redlift1.report.error == 1)
			{
				Shell.LogError_Game(LogType.Log_Env, redlift1.envUserid, "{0}电机堵转，无法进行操作", redlift1.envLabel);
				isAccept = false;
            }

			if (redlift2.report.error == 1)
			{
				Shell.LogError_Game(LogType.Log_Env, redlift2.envUserid, "{0}电机堵转，无法进行操作", redlift2.envLabel);
				isAccept = false;
			}

			if (redlift1.report.error == 2)
			{
				Shell.LogError_Game(LogType.Log_Env, redlift1.envUserid, "{0}电机离线，无法进行操作", redlift1.envLabel);
				isAccept = false;
			}

			if (redlift2.report.error == 2)
			{
				Shell.LogError_Game(LogType.Log_Env, redlift2.envUserid, "{0}电机离线，无法进行操作", redlift2.envLabel);
				isAccept = false;
			}


		}

		if(team == TeamID.Blue || team == TeamID.All)
        {
			if (bluelift1.connection == 0)
			{
				Shell.LogError_Game(LogType.Log_Env, bluelift1.envUserid, "{0}离线，无法进行操作", bluelift1.envLabel);
				isAccept = false;
			}

			if (bluelift2.connection == 0)
			{
				Shell.LogError_Game(LogType.Log_Env, bluelift2.envUserid, "{0}离线，无法进行操作", bluelift2.envLabel);
				isAccept = false;
			}

			if (bluelift1.report.error == 1)
			{
				Shell.LogError_Game(LogType.Log_Env, bluelift1.envUserid, "{0}电机堵转，无法进行操作", bluelift1.envLabel);
				isAccept = false;
			}

			if (bluelift2.report.error == 1)
			{
				Shell.LogError_Game(LogType.Log_Env, bluelift2.envUserid, "{0}电机堵转，无法进行操作", bluelift2.envLabel);
				isAccept = false;
			}

			if (bluelift1.report.error == 2)
			{
				Shell.LogError_Game(LogType.Log_Env, bluelift1.envUserid, "{0}电机离线，无法进行操作", bluelift1.envLabel);
				isAccept = false;
			}

			if (bluelift2.report.error == 2)
			{
				Shell.LogError_Game(LogType.Log_Env, bluelift2.envUserid, "{0}电机离线，无法进行操作", bluelift2.envLabel);
				isAccept = false;
			}
		}
		return isAccept;

	}

	/// <summary>
	/// 安防环境控制
	/// </summary>
	public void ControlSafety(int _teamid,int _control)
    {
		if(_teamid == 1)
        {
			// Clearing the team's recycle action first stops a running sequence from overriding
			// the manual command; control 5 then starts a new one.
			redcycle = null;
			// Control codes: 0 raises the lifts, 1 lowers them, 2 resets the flycat, 3 recycles
			// it, 4 resets both, 5 starts a recycle; any other code only clears the recycle
			// action.
			if (_control == 0) UpLift(TeamID.Red);
			if (_control == 1) DownLift(TeamID.Red);
			if(_control == 2) ResetFlycat(TeamID.Red);
			if (_control == 3) RecycleFlycat(TeamID.Red);
			if (_control == 4) ResetEnv(TeamID.Red);
			if (_control == 5) RecycleEnv(TeamID.Red);
        }

		else if(_teamid == 2)
        {
			bluecycle = null;
			if (_control == 0) UpLift(TeamID.Blue);
			if (_control == 1) DownLift(TeamID.Blue);
			if (_control == 2) ResetFlycat(TeamID.Blue);
			if (_control == 3) RecycleFlycat(TeamID.Blue);
			if (_control == 4) ResetEnv(TeamID.Blue);
			if (_control == 5) RecycleEnv(TeamID.Blue);
		}

    }

	//环境回收
	RecycleAction redcycle;
	RecycleAction bluecycle;
	public static void RecycleEnv(TeamID team)
    {
		// A new RecycleAction replaces any running one for that team and sends the flycat its
		// prepare command from its constructor.
		if (team == TeamID.Red)     Instance.redcycle = new RecycleAction(TeamID.Red);
		if (team == TeamID.Blue)    Instance.bluecycle = new RecycleAction(TeamID.Blue);

		if (team == TeamID.All)
        {
			Instance.redcycle = new RecycleAction(TeamID.Red);
			Instance.bluecycle = new RecycleAction(TeamID.Blue);
		}
			

		Shell.LogInfo_Debug(LogType.Log_Other,0, "升降机回收");
	}

	//环境复位
	public static void ResetEnv(TeamID team)
    {
		// If IsCanControl refuses the lift command, the flycat reset is still sent, because flycat
		// commands have no such check.
		DownLift(team);
		ResetFlycat(team);
		Shell.LogInfo_Debug(LogType.Log_Other, 0, "升降机复位");
	}

	//发送升降机上升协议
	public static void UpLift(TeamID team)
    {
		// With TeamID.All, IsCanControl checks both teams, so a fault on one team's lift blocks
		// the command for all four lifts.
		if (Instance.IsCanControl(team) == false) return;

		if(team == TeamID.Red)
        {
			Instance.redlift1.ControlLift(LiftCommand.Rise);
			Instance.redlift2.ControlLift(LiftCommand.Rise);
        }
		if(team == TeamID.Blue)
        {
			Instance.bluelift1.ControlLift(LiftCommand.Rise);
			Instance.bluelift2.ControlLift(LiftCommand.Rise);
        }

		if(team == TeamID.All)
        {
			Instance.redlift1.ControlLift(LiftCommand.Rise);
			Instance.redlift2.ControlLift(LiftCommand.Rise);
			Instance.bluelift1.ControlLift(LiftCommand.Rise);
			Instance.bluelift2.ControlLift(LiftCommand.Rise);
		}
			
	}

	//发送升降机下降协议
	public static void DownLift(TeamID team)
    {
		if (Instance.IsCanControl(team) == false) return;

		if (team == TeamID.Red)
        {
			Instance.redlift1.ControlLift(LiftCommand.Fall);
			Instance.redlift2.ControlLift(LiftCommand.Fall);
        }
		if (team == TeamID.Blue)
        {
			Instance.bluelift1.ControlLift(LiftCommand.Fall);
			Instance.bluelift2.ControlLift(LiftCommand.Fall);
		}
		if (team == TeamID.All)
        {
			Instance.redlift1.ControlLift(LiftCommand.Fall);
			Instance.redlift2.ControlLift(LiftCommand.Fall);
			Instance.bluelift1.ControlLift(LiftCommand.Fall);
			Instance.bluelift2.ControlLift(LiftCommand.Fall);
		}


	}

	//发送飞猫复位控制
	public static void ResetFlycat(TeamID team)
    {
		if (team == TeamID.Red) Instance.redcat.ControlFlycat(FlycatCommand.Reset);
		if (team == TeamID.Blue) Instance.bluecat.ControlFlycat(FlycatCommand.Reset);
		if (team == TeamID.All)
        {
			Instance.redcat.ControlFlycat(FlycatCommand.Reset);
			Instance.bluecat.ControlFlycat(FlycatCommand.Reset);
		}

	}
	//发送飞猫回收控制
	public static void RecycleFlycat(TeamID team)
    {
		// RecycleAction sends this once both lifts are up, then waits for FlycatState.Recycled
		// before lowering them.
		if (team == TeamID.Red) Instance.redcat.ControlFlycat(FlycatCommand.Recycle);
		if (team == TeamID.Blue) Instance.bluecat.ControlFlycat(FlycatCommand.Recycle);
		if (team == TeamID.All)
        {
			Instance.redcat.ControlFlycat(FlycatCommand.Recycle);
			Instance.bluecat.ControlFlycat(FlycatCommand.Recycle);
		}

	}

	/// <summary>
	/// Sent by the RecycleAction constructor as the first recycle step; Update waits for
	/// FlycatState.PREPARED before raising the lifts.
	/// </summary>
	public static void PreparedFlycat(TeamID team)
    {
		if (team == TeamID.Red) Instance.redcat.ControlFlycat(FlycatCommand.Prepared);
		if (team == TeamID.Blue) Instance.bluecat.ControlFlycat(FlycatCommand.Prepared);
		if (team == TeamID.All)
		{
			Instance.redcat.ControlFlycat(FlycatCommand.Prepared);
			Instance.bluecat.ControlFlycat(FlycatCommand.Prepared);
		}
	}
}
