namespace SelvaVelLog
{
    /// <summary>
    /// 界面事件ID, 与收到的协议号(101起)和EventDef共用一个编号空间
    /// </summary>
    public enum EventID
    {
        UDP_Connect = EventDef.CMD_UDP_CONNECT_SUCCESS,    //UDPConnectEvent
        /// <summary>
        /// This is implicitly CMD_UDP_CONNECT_SUCCESS + 1. It must not collide with another
        /// EventDef id.
        /// </summary>
        Display_LogData_Changed,                           //DisplayLogDataChangedEvent
    }
}
