/// <summary>
/// Event raised under the AirPlaneRecordEvent id that carries one AirPlaneFlyLandRecord.
/// </summary>
public class AirPlaneFlyLandRecordEvent : BaseEvent {
    public AirPlaneFlyLandRecord data;

    public AirPlaneFlyLandRecordEvent() : base(EventDef.AirPlaneRecordEvent) {
    }
}
