/// <summary>
/// Event under InventedShieldRecordEvent carrying one InventedShieldRecord.
/// </summary>
public class InventedShieldRecordEvent : BaseEvent {
    public InventedShieldRecord data;

    public InventedShieldRecordEvent() : base(EventDef.InventedShieldRecordEvent) {
    }
}
