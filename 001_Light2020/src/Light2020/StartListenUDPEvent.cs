/*
 * Event with no data of its own, posted by GateManager.StartListenUDPPort.
 */
namespace Light2020
{
    public class StartListenUDPEvent : BaseEvent
    {
        public StartListenUDPEvent() : base(EventDef.EVD_START_LISTEN_UDP)
        {
        }
    }
}
