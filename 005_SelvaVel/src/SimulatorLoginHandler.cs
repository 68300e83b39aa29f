/*
 * Handles simulator login requests. A login is accepted only when the game style is
 * SimSubHurocup3vs3 and AddLockedSession succeeds for the channel. The ack is sent with a force
 * send because a new session is still locked. On success the session is unlocked and
 * SimulatorLoginInitEvent is posted to the Game service. On failure the channel is closed after a
 * 300 ms delay on a separate task, which gives the ack time to be written first.
 */
using System;
using System.Threading.Tasks;

/// <summary>
/// 模拟器登录
/// </summary>
public class SimulatorLoginHandler : GateServiceObject {
	private GateManager m_gate;
	public SimulatorLoginHandler() {
		this.m_gate = GateManager.Instance;
	}
	/// <summary>
	/// The handler is registered in Start, not in the constructor, so requests are handled only
	/// after Start runs.
	/// </summary>
	public override void Start() {
		this.AddEvent(EventDef.SimulatorLoginReq, new Action<SimulatorLoginReqEvent>(this.OnSimulatorLoginReq));//模拟器请求登录
	}

	/// <summary>
	/// 模拟器请求登录
	/// </summary>
	/// <param name="ev"></param>
	private void OnSimulatorLoginReq(SimulatorLoginReqEvent ev) {
		bool success = false;
		SendProtoEvent sev = new SendProtoEvent(ProtoDef.SimulatorLoginAck, ev.userid);
		SimulatorClientProto.SimulatorLoginAck ack = new SimulatorClientProto.SimulatorLoginAck();
		if(DataManager.Instance.GameStyle != GameStyle.SimSubHurocup3vs3) {
			success = false;
			ack.Result = LoginAck.LoginNotAllowed;
		} else if(this.m_gate.m_session.AddLockedSession(ev.userid, null, ev.channel)) {
			success = true;
			ack.Result = LoginAck.LoginSuccess;
		} else {
			success = false;
			ack.Result = LoginAck.AlreadyOnlined;
		}
		sev.proto = ack;
		// The force variant is needed because a successful AddLockedSession leaves the session
		// locked, and SendSimulatorTcp would drop the ack.
		this.m_gate.SendSimulatorTcp_Force(ev.userid,ProtoSimulatorEncoder.Encode(sev));
		if(success) {
			this.m_gate.m_session.UnlockSession(ev.userid);
			Shell.LogSuc_Game(LogType.Log_GameProc, 0, "模拟器[{0}]登录", ev.userid);
			SimulatorLoginInitEvent initev = new SimulatorLoginInitEvent(ev.userid);
			this.PostEvent(ServiceID.Game, initev);
		} else {
			Task task = new Task(() => {
				System.Threading.Thread.Sleep(300);
				ev.channel.CloseAsync();
			});
			task.Start();
		}
	}
}
