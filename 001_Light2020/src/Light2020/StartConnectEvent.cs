/*
 * Event that GateManager.Connect posts with the target address and port; these are null and 0
 * until set.
 */
namespace Light2020
{
    public class StartConnectEvent : BaseEvent
    {
        public string ipAddress = null;
        public int port = 0;
        public StartConnectEvent() : base(EventDef.EVD_START_CONNECT)
        {

        }
    }
}
