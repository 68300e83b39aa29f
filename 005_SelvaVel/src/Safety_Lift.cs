/// <summary>
/// Sends a rise or fall command to its own lift, then waits EnvSettingConfig.LiftTimeout seconds
/// for a Safety_LiftAck, labelled, for example, "命令上升". No wait is created while offline. An ack
/// clears the wait only when its user id matches this lift. Commands other than rise and fall get
/// an empty label suffix.
/// </summary>
public class Safety_Lift : BaseEnv
{
	public LiftReport report;

	public Safety_Lift(int envid,int envUserid, string envLabel)
		: base(envid, envUserid,envLabel, EnvActTimeoutAction.SendMessage)
	{
	}

	public override void Start()
	{
		base.Start();
		AddEvent(ProtoDef.Safety_LiftAck, OnLiftAck);
	}

	public void ControlLift(LiftCommand cmd)
	{
		LiftControlReq ctrl = new LiftControlReq();
		ctrl.cmd = (byte)cmd;
		PostUDPReliableProto(ProtoDef.Safety_LiftControl, ctrl, envUserid);
		Shell.LogSuc_Debug(LogType.Log_Other,envUserid, "发送协议给{0}，cmd:{1}", envLabel,cmd);

		string label = string.Format("命令{0}", GetOrderLabel(cmd));
		CreateAckWaiter(EnvAckDef.Safety_LiftAck, label, EnvSettingConfig.LiftTimeout);
	}

	void OnLiftAck(RecvProtoEvent ev)
    {
		if (ev.userid != envUserid) return;
		CheckAck(EnvAckDef.Safety_LiftAck);
	}

	string GetOrderLabel(LiftCommand cmd)
    {
		if (cmd == LiftCommand.Fall) return "下降";
		else if (cmd == LiftCommand.Rise) return "上升";
		return string.Empty;
	}

}
