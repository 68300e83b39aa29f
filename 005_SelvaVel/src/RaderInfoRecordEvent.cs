/// <summary>
/// Event under RaderInfoRecordEvent carrying one RaderInfoRecord.
/// </summary>
public class RaderInfoRecordEvent : BaseEvent {
    public RaderInfoRecord data;

    public RaderInfoRecordEvent() : base(EventDef.RaderInfoRecordEvent) {
    }
}
