// 电动门

using System;

public class MotoDoorEnv : BaseEnv
{
    public int userID;
    public int status;
    public UInt16 errorCode;

    /// <summary>
    /// Latest door values reported by the device, overwritten by each state push addressed from
    /// this door.
    /// </summary>
    public byte door_is_open = 0;
    public byte door_is_auto = 0;
    public byte error = 0;

    DataManager m_data = DataManager.Instance;

    /// <summary>
    /// Construction only passes the ids to BaseEnv; the event handlers are registered in Start.
    /// </summary>
    public MotoDoorEnv(int envid, int envUserid, string envLabel) : base(envid, envUserid, envLabel)
    {
    }

    public override void Start()
    {
        m_data = DataManager.Instance;
        AddEvent(ProtoDef.CMDMotoDoorState, OnCMDMotoDoorState);
        AddEvent(ProtoDef.CMDMotoDoorSetAck, OnCMDMotoDoorSetAck);
    }

    /// <summary>
    /// Acks for other doors share this proto and are ignored; a matching ack is only logged.
    /// </summary>
    private void OnCMDMotoDoorSetAck(RecvProtoEvent ev)
    {
        if (ev.userid == envUserid)
        {
            MotoDoorSetAck status = (MotoDoorSetAck)ev.proto;
            Shell.LogInfo_Game(LogType.Log_Env, envUserid, "电动门{0}ack：{1}", envId, status.is_accept );
        }
    }
    void OnCMDMotoDoorState(RecvProtoEvent ev)
    {
        if (ev.userid == envUserid)
        {
            MotoDoorPush push = (MotoDoorPush)ev.proto;
            door_is_open = push.door_is_open;
            door_is_auto = push.door_is_auto;
            error = push.error;
        }
    }

    public void OpenMotoDoor(byte is_open)
    {
        MotoDoorSetReq req = new MotoDoorSetReq();
        req.open_door = is_open;
        // Every request sets door_automode to 1 and is sent reliably to this door's device id.
        req.door_automode = 1;
        PostUDPReliableProto(ProtoDef.CMDMotoDoorSetReq, req, envUserid);
        if (is_open == 0)
            Shell.LogSuc_Game(LogType.Log_Env, envUserid, "给场地设备电动门 {0} 发送打开指令", envId);
        else 
            Shell.LogSuc_Game(LogType.Log_Env, envUserid, "给场地设备电动门 {0} 发送关闭指令", envId);
    }
}
