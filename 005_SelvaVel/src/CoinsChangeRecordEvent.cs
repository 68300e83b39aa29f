/// <summary>
/// Event carrying one CoinsChangeRecord; the economy manager both raises and handles it.
/// </summary>
public class CoinsChangeRecordEvent : BaseEvent
{
    public CoinsChangeRecord data;

    public CoinsChangeRecordEvent() : base(EventDef.CoinsChangeInfoEvent)
    {

    }
}
