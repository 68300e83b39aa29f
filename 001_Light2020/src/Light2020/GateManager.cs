/*
 * Coordinates the server connection through events posted from the Gate service. Connect stores
 * the target and posts a connect request; when the connect-success event comes back, a login
 * request packet is posted. CloseConnect posts a close request and tells the UI that the client is
 * logged out, and the disconnect handler resets a logged-in status. Handlers are registered once,
 * in the private constructor, when Instance is first read.
 */
using System;
using System.Net.Sockets;
using System.Net.NetworkInformation;

namespace Light2020
{
    public class GateManager
    {
        private static GateManager m_instance = null;
        private DataManager m_data;
        EventNotifier m_notifier = null;
        private string m_ip;
        private int m_port;

        public static GateManager Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new GateManager();
                }
                return m_instance;
            }
        }

        /// <summary>
        /// Registering here ties the three handlers to the singleton's single notifier, so they
        /// exist only after Instance has been read once.
        /// </summary>
        private GateManager()
        {
            m_data = DataManager.Instance;
            m_notifier = new EventNotifier(ServicesID.Gate);
            m_notifier.AddEvent(EventDef.EVD_CONNECT_SUCCESS, new Action<ConnectSuccessEvent>(OnConnectSuccess));
            m_notifier.AddEvent(EventDef.EVD_DISCONNECT_SUCCESS, new Action<DisConnectSuccessEvent>(OnDisconnectSuccess));
            m_notifier.AddEvent(EventDef.UI_LOGIN_STATUS, new Action<UILoginStatusEvent>(OnLoginState));
        }

        private void OnLoginState(UILoginStatusEvent ev)
        {
            Shell.LogSuc(ev.status);
        }

        private void OnConnectSuccess(ConnectSuccessEvent ev)
        {
            Shell.LogSuc("TCP 链接成功.");
            // Login runs as soon as TCP connects, so every successful connection leads straight to
            // a login request.
            Login();
        }


        /**
         * 客户端向服务端发送连接请求
         */
        public void Login()
        {
            ClientLoginReq req = new ClientLoginReq();	// 客户端登录请求包
            // A fixed version of 1 and user id of 143 go into every request.
            req.client_version = 1u;
            req.user_id = 143;
            SendProtoEvent pev = new SendProtoEvent(ProtoDef.LoginClientReq);
            pev.proto = req;
            m_notifier.PostEvent(pev);
        }

        /**
         * 客户端向服务器申请登出
         */
        public void Logout()
        {
        }

        public void Connect(String serverIp, int port)
        {
            // The posted event carries the address and port itself.
            m_ip = serverIp;
            m_port = port;
            
            StartConnectEvent ev = new StartConnectEvent();
            ev.ipAddress = serverIp;
            ev.port = port;
            m_notifier.PostEvent(ev);
        }

        void OnConnectSuccess(TcpClient client)
        {
            Shell.LogSuc("Connect Server Success");
        }

        public void CloseConnect()
        {
            m_notifier.PostEvent(new CloseConnectEvent());

            UILoginStatusEvent lev = new UILoginStatusEvent();
            lev.status = "未登录";
            // This second event is posted to ServicesID.UI by an explicit target, while the close
            // request uses the notifier's default posting.
            m_notifier.PostEvent(ServicesID.UI, lev);
        }

        private void OnDisconnectSuccess(DisConnectSuccessEvent ev)
        {
            Shell.LogError("Disconnect Server");
            // Only a logged-in status is reset; other status values are left unchanged.
            if (m_data.LoginStatus == DataManager.LOGIN_STATUS_LOGINED)
            {
                m_data.LoginStatus = DataManager.LOGIN_STATUS_NORMAL;
            }
        }

        public void StartListenUDPPort()
        {
            m_notifier.PostEvent(new StartListenUDPEvent());
        }

        public void StopListenUDPPort()
        {
        }
    }
}
