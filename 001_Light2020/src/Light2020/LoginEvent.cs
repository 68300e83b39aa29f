/*
 * Event tagged EVD_LOGIN that carries no data of its own.
 */
namespace Light2020
{
    public class LoginEvent : BaseEvent
    {
        public LoginEvent() : base(EventDef.EVD_LOGIN)
        {

        }
    }
}
