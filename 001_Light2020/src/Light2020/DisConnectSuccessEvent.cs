/*
 * Event with no data of its own; GateManager.OnDisconnectSuccess logs it and resets a logged-in
 * status.
 */
namespace Light2020
{
    public class DisConnectSuccessEvent : BaseEvent
    {
        public DisConnectSuccessEvent() : base(EventDef.EVD_DISCONNECT_SUCCESS)
        {

        }
    }
}
