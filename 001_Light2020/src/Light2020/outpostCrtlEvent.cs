/*
 * Event tagged OutpostLedCtrl that carries an outpost id and a command code.
 */
namespace Light2020
{
    public class outpostCrtlEvent : BaseEvent
    {
        public int id;              // 前哨站ID
        public int cmd;             // 命令码
        public outpostCrtlEvent() : base(EventDef.OutpostLedCtrl)
        {
        }
    }
}
