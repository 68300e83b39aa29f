/*
 * Drives nine elevators from a timeline loaded into EnvSettingConfig.ElevatorEventArr. Every game
 * progress notice sends all elevators down and discards any running timeline; on BATTLE a new
 * ElevatorTimingBox is built for each configured event. Update advances all timers and fires at
 * most one due event per frame. It sends that event's digit string to the hardware as a bitmask
 * and notifies all clients. The latest device report is kept and forwarded to the server UI on
 * each sync.
 */
using System.Collections.Generic;

/// <summary>
/// 升降机计时
/// </summary>
public class ElevatorTimingBox {
	public float fixTime;        //触发时间
	public float curTime;        //当前时间
	public string state;		//运行状态

	public void Update() {
		curTime += GameService.deltaTime;
	}

	public bool Accept() {
		return curTime >= fixTime;
	}
}

/// <summary>
/// 电梯
/// </summary>
public class ElevatorEnv : BaseEnv
{
	public const byte fall = 0;
	public const byte rise = 1;

	//下发指令控制数组
	private byte[] riseArr;
	private byte[] fallArr;

	private ElevatorReport m_report;

	//造型控制需求
	private List<ElevatorTimingBox> list; //升降机计时
	/// <summary>
	/// The number of elevators, which is also the length of the all-rise and all-fall preset
	/// arrays.
	/// </summary>
	int maxEleLenght = 9;

	public ElevatorEnv(int envid, int envUserid, string envLabel)
		: base(envid,envUserid, envLabel) {
	}

	public override void Start() {
		base.Start();
		riseArr = new byte[maxEleLenght];
		fallArr = new byte[maxEleLenght];

		for (int i = 0; i < maxEleLenght; i++) {
			riseArr[i] = rise;
			fallArr[i] = fall;
		}

		AddEvent(ProtoDef.ElevatorAck, OnElevatorAck);
		AddEvent(ProtoDef.ElevatorReport, OnElevatorReport);
		AddEvent(EventDef.NotifyGameProgress, OnNotifyGameProgress);
	}

	public override void Update() {
		base.Update();

		// list is null outside battle and when the config has no events.
		if (list == null || list.Count == 0) return;
		//差值计时
		foreach (ElevatorTimingBox _time in list) _time.Update();

		//轮询计时环境
		for (int i = 0; i < list.Count; i++) {
			// Only the first due box is handled before returning, which keeps removal from
			// shifting the loop's indices. Several boxes due in the same frame therefore fire on
			// consecutive frames.
			if (list[i].Accept()) {
				ElevatorTimingBox target = list[i];
				list.Remove(target);
				SetElevatorState(target.state);
				ElevatorNotice(GetState(target.state));
				return;
			}
		}
	}

	//将升降机状态转为ushort
	private ushort GetState(string str) {
		// Each character of the state string is one elevator, so "101" gives elevators 0 and 2 the
		// value 1 and elevator 1 the value 0. Missing positions default to 0 and characters past
		// the ninth are ignored. Characters must be decimal digits for byte.Parse.
		byte[] arr = new byte[9];
		for (int i = 0; i < arr.Length; i++)
			arr[i] = (i < str.Length) ? byte.Parse(str[i].ToString()) : (byte)0;

		ushort state = 0;
		for (byte i = 0; i < arr.Length; i++) {
			if (i >= 16) break;
			if (arr[i] == 0) ProtoManager.SetBitValueFromUInt16(ref state, fall, i, 1);
			if (arr[i] == 1) ProtoManager.SetBitValueFromUInt16(ref state, rise, i, 1);
		}
		return state;
	}

	//根据文件设定升降机状态
	private void SetElevatorState(string state) {
		byte[] arr = new byte[9];
		for (int i = 0; i < arr.Length; i++)
			arr[i] = (i < state.Length) ? byte.Parse(state[i].ToString()) : (byte)0;
		Control_Multi(arr);
	}

	private void OnElevatorReport(RecvProtoEvent ev) {
		m_report = (ElevatorReport)ev.proto;
	}

	private void OnElevatorAck(RecvProtoEvent ev) {
		ElevatorAck ack = (ElevatorAck)ev.proto;
		Shell.LogWarning_Game(LogType.Log_Env,envUserid, "收到升降机Ack：{0}", ack.result);
    }

	private void OnNotifyGameProgress(NotifyGameProgressEvent ev)
    {
		// All elevators are commanded down on every progress change, before the timeline is
		// rebuilt.
		Control_Multi(fallArr);
		if (list != null)
		{
			list.Clear(); list = null;
		}

		//是否生成计时对象
		if (ev.progress == GameProgressType.BATTLE)
		{
			// Without configured events no timeline is created and list stays null.
			if (EnvSettingConfig.ElevatorEventArr == null || EnvSettingConfig.ElevatorEventArr.Length == 0) return;
			list = new List<ElevatorTimingBox>();
			foreach (ElevatorEventBox _event in EnvSettingConfig.ElevatorEventArr)
			{
				ElevatorTimingBox timingBox = new ElevatorTimingBox();
				// Timers start from zero at the battle notice, so each fixTime counts seconds from
				// that moment.
				timingBox.curTime = 0.0f;
				timingBox.fixTime = _event.time;
				timingBox.state = _event.state;
				list.Add(timingBox);
			}
		}
	}

	/**单个升降机控制**/
	public void Control_Single(int index, int control) {
		ElevatorReq_ControlSingle message = new ElevatorReq_ControlSingle();
		message.index = (byte)index;
		message.control = (byte)control;
		PostUDPReliableProto(ProtoDef.ElevatorControl_Single, message, 21);
		NetObjectManager.TryNotifySimulatorDev(ProtoDef.ElevatorControl_Single, message, 21);

		Shell.LogSuc_Debug(LogType.Log_Other,envUserid, "elevator index:{0} control:{1}", index, control);
	}

	/** 协议阐述：Control 按位表示各层，0代表下降 1代表上升 **/

	public void Control_Multi(ushort control) {
		ElevatorReq_ControlAll message = new ElevatorReq_ControlAll();
		message.control = control;
		PostUDPReliableProto(ProtoDef.ElevatorControl_All, message, 21);
		NetObjectManager.TryNotifySimulatorDev(ProtoDef.ElevatorControl_All, message, 21);

		Shell.LogSuc_Debug(LogType.Log_Other,envUserid, "elevator control:{0}", control);
	}

	private void Control_Multi(byte[] stateArr) {
		// Element i sets bit i of control; with nine elevators only bits 0 to 8 are written, and
		// any other bits stay 0.
		ushort control = 0;
		//拼接二进制
		for (byte i = 0; i < stateArr.Length; i++) {
			if (i >= 16) {
				break;
			}
			if (stateArr[i] == 0) ProtoManager.SetBitValueFromUInt16(ref control, fall, i, 1);
			if (stateArr[i] == 1) ProtoManager.SetBitValueFromUInt16(ref control, rise, i, 1);
		}
		Control_Multi(control);
	}

	//同步环境的方法
	public override void OnSyncEnv() {
		ElevatorSync message = new ElevatorSync();
		message.connect = connection;
		// m_report is null until the first ElevatorReport has arrived.
		message.report = m_report;
		PostProto(ProtoDef.ElevatorSync, message, UserID.ServerUI);
	}

	private void ElevatorNotice(uint state)
    {
		ElevatorNotify message = new ElevatorNotify();
		message.state = state;
		PostProto(ProtoDef.ElevatorNotify, message, UserID.CLIENTS_ALL);
    }
}
