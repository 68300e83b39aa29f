/*
 * Event tagged EventDef.CMD_TEST, with no fields of its own.
 */
namespace Light2020
{
    public class TestEvent : BaseEvent
    {
        public TestEvent() : base(EventDef.CMD_TEST)
        {

        }
    }
}
