/// <summary>
/// 事件基类: id 决定由哪些处理函数接收, userid 是事件所属的用户(机器人、客户端、场地设备)
/// </summary>
public class BaseEvent
{
    public readonly int id;
    public readonly int userid;

    /// <summary>
    /// Events made with this constructor keep userid 0.
    /// </summary>
    public BaseEvent(int _id)
    {
        id = _id;
    }

    public BaseEvent(int _id, int _userid)
    {
        id = _id;
        userid = _userid;
    }
}

/// <summary>
/// 收到的协议包, 事件id就是协议id(ProtoDef), 所以处理函数按ProtoDef注册
/// </summary>
public class RecvProtoEvent : BaseEvent
{
    /// <summary>
    /// headerType tells which header class is stored. Handlers cast header and proto themselves, as
    /// OnCommunicationReport casts proto.
    /// </summary>
    public object header;
    public DecoderSelecType headerType;
    public object proto;

    public RecvProtoEvent(int _protoid, int _userid) : base(_protoid, _userid)
    {
    }
}

/// <summary>
/// 发送协议包, 统一交给Gate服务(EventDef.SendProto), 协议id放在protoid里
/// </summary>
public class SendProtoEvent : BaseEvent
{
    public readonly int protoid;
    public object proto;
    public bool bUDPReliable;
    public byte module_type;
    public byte module_id;
    public int simulator_selfid;

    public SendProtoEvent(int _protoid, int _userid) : base(EventDef.SendProto, _userid)
    {
        protoid = _protoid;
    }

    /// <summary>
    /// Chains to the two-argument constructor, then sets module_type. module_id, simulator_selfid
    /// and bUDPReliable stay 0 or false unless assigned afterwards.
    /// </summary>
    public SendProtoEvent(int _protoid, int _userid, byte _module_type) : this(_protoid, _userid)
    {
        module_type = _module_type;
    }
}

/// <summary>
/// 某服务注册了某事件的处理函数, 通知Gate以后把这个id的包转给该服务
/// </summary>
public class Register_AddEvent_SvcID_Event : BaseEvent
{
    public int protoid;
    public int svcid;

    /// <summary>
    /// userid stays 0. The registering service travels in svcid, and the event id routes the event
    /// to Gate's handler.
    /// </summary>
    public Register_AddEvent_SvcID_Event(int _protoid, int _svcid) : base(EventDef.Register_AddEvent_SvcID)
    {
        protoid = _protoid;
        svcid = _svcid;
    }
}
