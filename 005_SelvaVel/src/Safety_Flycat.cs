/// <summary>
/// Sends fly-cat work-state commands to its own device, using the device's user id as the target. A
/// Safety_FlycatAck clears a pending wait of that type only when its user id matches; acks from
/// other devices are ignored. GetOrderLabel maps three commands to labels and any other command to
/// an empty string.
/// </summary>
public class Safety_Flycat : BaseEnv
{
	public Safety_FlycatStatus report;

	public Safety_Flycat(int envid,int envUserid, string envLabel)
		: base(envid,envUserid, envLabel, EnvActTimeoutAction.SendMessage)
	{
	}

	public override void Start()
	{
		base.Start();
		AddEvent(ProtoDef.Safety_FlycatAck, OnFlycatAck);
	}

	public void ControlFlycat(FlycatCommand cmd)
	{
		Safety_SetFlycatStatus flycatstaus = new Safety_SetFlycatStatus();
		flycatstaus.work_state = (byte)cmd;
		PostUDPReliableProto(ProtoDef.Safety_SetFlycatStatus, flycatstaus, envUserid);
		Shell.LogSuc_Debug(LogType.Log_Other,envUserid, "发送协议给{0}，cmd:{1}", envLabel, cmd);
	}

	void OnFlycatAck(RecvProtoEvent ev)
	{
		if (ev.userid != envUserid) return;
		CheckAck(EnvAckDef.Safety_FlycatAck);
	}

	string GetOrderLabel(FlycatCommand cmd)
    {
		if (cmd == FlycatCommand.Reset) return "去中";
		else if (cmd == FlycatCommand.Recycle) return "去边";
		else if (cmd == FlycatCommand.Prepared) return "去拉线盒";
		return string.Empty;
	}

}
