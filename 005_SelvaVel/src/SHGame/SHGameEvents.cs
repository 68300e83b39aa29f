namespace SHGame
{
    /// <summary>
    /// 发送协议包, 就是服务器的 SendProtoEvent (交给Gate服务)
    /// </summary>
    public class SendProtoEvent : global::SendProtoEvent
    {
        public SendProtoEvent(int _protoid, int _userid) : base(_protoid, _userid)
        {
        }
    }

    /// <summary>
    /// 比赛阶段变化. 服务器的 NotifyGameProgressEvent 由它派生, 所以按这个类型注册的处理函数也收得到
    /// </summary>
    public class NotifyGameProgressEvent : BaseEvent
    {
        public byte progress;

        public NotifyGameProgressEvent() : base(SH.EventDef.NotifyGameProgress)
        {
        }
    }
}
