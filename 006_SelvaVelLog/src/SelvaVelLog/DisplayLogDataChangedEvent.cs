/*
 * Event with no payload, identified only by EventID.Display_LogData_Changed.
 */
namespace SelvaVelLog
{
    /// <summary>
    /// 显示的日志改变了
    /// </summary>
    public class DisplayLogDataChangedEvent : BaseEvent
    {
        public DisplayLogDataChangedEvent() : base((int)EventID.Display_LogData_Changed) { }
    }
}
