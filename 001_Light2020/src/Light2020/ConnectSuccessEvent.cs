/*
 * Event carrying the connected TcpClient; GateManager's handler logs it and then sends the login
 * request.
 */
using System.Net.Sockets;

namespace Light2020
{
    public class ConnectSuccessEvent : BaseEvent
    {
        public TcpClient tcpclient;
        public ConnectSuccessEvent() : base(EventDef.EVD_CONNECT_SUCCESS)
        {
        }
    }
}
