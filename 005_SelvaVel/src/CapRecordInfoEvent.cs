/// <summary>
/// Event under CapRecordInfo carrying CapRecordData plus the user id given to the base.
/// </summary>
public class CapRecordInfoEvent : BaseEvent {
    public CapRecordData data;

    public CapRecordInfoEvent(int _userid) : base(EventDef.CapRecordInfo, _userid) {
    }
}
