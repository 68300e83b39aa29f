/*
 * Event tagged AirportLedCtrl that carries a landing-pad id and a command code.
 */
namespace Light2020
{
    /**
     * 停机坪事件类
     */
    public class AirportCrtlEvent : BaseEvent
    {
        public int id;              // 停机坪ID
        public int cmd;             // 命令码
        public AirportCrtlEvent() : base(EventDef.AirportLedCtrl)
        {
        }
    }
}
