/*
 * Event tagged EventDef.GMEventNotify that carries no data of its own.
 */
namespace Light2020
{
    public class GMEventNotify : BaseEvent
    {
        public GMEventNotify() : base(EventDef.GMEventNotify)
        {

        }
    }
}
