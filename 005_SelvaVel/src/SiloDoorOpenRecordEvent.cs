/// <summary>
/// Event under SiloDoorOpenRecordEvent carrying one SiloDoorOpenRecord.
/// </summary>
public class SiloDoorOpenRecordEvent : BaseEvent {
    public SiloDoorOpenRecord data;

    public SiloDoorOpenRecordEvent() : base(EventDef.SiloDoorOpenRecordEvent) {
    }
}
