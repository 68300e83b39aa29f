/*
 * Event with no data of its own, posted by GateManager.CloseConnect to close the connection.
 */
namespace Light2020
{
    public class CloseConnectEvent : BaseEvent
    {
        public CloseConnectEvent() : base(EventDef.EVD_CLOSE_CONNECT)
        {

        }
    }
}
