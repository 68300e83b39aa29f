/// <summary>
/// Event under SaftyActionRecordEvent carrying one SaftyActionRecord.
/// </summary>
public class SaftyActionRecordEvent : BaseEvent {
    public SaftyActionRecord data;

    public SaftyActionRecordEvent() : base(EventDef.SaftyActionRecordEvent) {
    }
}
