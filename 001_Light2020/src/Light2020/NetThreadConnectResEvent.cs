/*
 * Event carrying the IAsyncResult of an asynchronous network connect; it stays null until set.
 */
using System;
namespace Light2020
{
    public class NetThreadConnectResEvent : BaseEvent
    {

        public IAsyncResult ar = null;
        public NetThreadConnectResEvent() : base(EventDef.EVD_NETTHREADCONNECT_RESULT)
        {

        }
    }
}
