/*
 * Event tagged EVD_STOP_LISTEN_UDP with no data, the counterpart of StartListenUDPEvent.
 */
namespace Light2020
{
    public class StopListenUDPEvent : BaseEvent
    {
        public StopListenUDPEvent() : base(EventDef.EVD_STOP_LISTEN_UDP)
        {
        } 
    }
}
