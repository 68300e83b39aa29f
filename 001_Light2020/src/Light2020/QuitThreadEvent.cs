/*
 * Event tagged EVD_QUIT_THREAD, with no fields of its own.
 */
namespace Light2020
{
    public class QuitThreadEvent : BaseEvent
    {
        public QuitThreadEvent() : base(EventDef.EVD_QUIT_THREAD)
        {

        }
    }
}
