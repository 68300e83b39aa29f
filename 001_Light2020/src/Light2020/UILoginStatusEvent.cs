/*
 * Event carrying a login status text; GateManager logs it and posts one when the connection
 * closes.
 */
namespace Light2020
{
    public class UILoginStatusEvent : BaseEvent
    {
        // 未登录 登录中 已登录
        public string status = null;
        public UILoginStatusEvent() : base(EventDef.UI_LOGIN_STATUS)
        {
        }
    }
}
