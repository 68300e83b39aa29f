/// <summary>
/// Events that carry an integer id fixed at construction. Most subclasses take their id from an
/// EventDef constant, while RecvProtoEvent uses the received protocol id, so both kinds of id share
/// one number space.
/// </summary>
public class BaseEvent
{
    public readonly int id;
    public BaseEvent(int _id) { id = _id; }
}

public class SendProtoEvent : BaseEvent
{
    public readonly int protoid;
    public object package;

    /// <summary>
    /// The event id is always SendProto; the protocol to send is kept apart in protoid, and package
    /// is filled in after construction.
    /// </summary>
    public SendProtoEvent(int _protoid) : base(EventDef.SendProto)
    {
        protoid = _protoid;
    }
}

public class RecvProtoEvent : BaseEvent
{
    public object header;
    public object proto;
    public RecvProtoEvent(int _protoid) : base(_protoid)
    {

    }
}
public class ConnectEvent : BaseEvent
{
    public DotNetty.Transport.Channels.IChannel channel;
    public ConnectEvent() : base(EventDef.CMD_CONNECT_SUCCESS) { }
}

public class UDPConnectEvent : BaseEvent
{
    public DotNetty.Transport.Channels.IChannel channel;
    public UDPConnectEvent() : base(EventDef.CMD_UDP_CONNECT_SUCCESS) { }
}
public class QuitEvent : BaseEvent
{
    public QuitEvent() : base(EventDef.CMD_QUIT_SERVICE) { }
}
public class TestEvent : BaseEvent
{
    public TestEvent() : base(EventDef.CMD_TEST) { }
}

public class EventDef
{
    public const int SendProto = 301;   //发送数据事件
    public const int CMD_QUIT_SERVICE = 1000;   //退出程序
    public const int CMD_CONNECT_SUCCESS = 1002;//连接成功
    public const int CMD_UDP_CONNECT_SUCCESS = 1003;//连接成功
    public const int GameProgressNotify = 1101; //比赛进程变化

    public const int CMD_TEST = 1999;   //开始启动
    /// <summary>
    /// Same value as ProtoDef.MAX_EVENTID, the number of slots in the protocol id to type table.
    /// </summary>
    public const int MAX_EVENTID = 2000;    //最大事件ID
}
