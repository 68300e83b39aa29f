/// <summary>
/// Event holding a channel name and a string payload to publish on it.
/// </summary>
public class RedisPublishEvent : BaseEvent
{
    public string channel_name;
    public string data;

    public RedisPublishEvent() : base(EventDef.RedisPublishEvent)
    {

    }
}
