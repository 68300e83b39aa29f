/*
 * Runs the TCP link to the game server from the loop in RunUpdateLoop. That loop handles queued
 * connect, close and send events, and when none are waiting it reads the socket and cuts the byte
 * stream into packets. Outgoing protocol objects are serialized behind a ProtoClientHeader and
 * written to the stream. Incoming bytes collect in a cache, where Decode finds the 241 prefix,
 * waits for a full header plus body, converts the body to the type ProtoDef maps to its cmd_type,
 * and posts it to the Game service as a RecvProtoEvent. m_tcpclient, m_tcpstream and the cache are
 * the state these steps share.
 */
using System;
using System.Net.Sockets;

public class GateService : BaseService
{
    public GateService() : base(ServiceID.Gate) { }

    public override void Init()
    {
        //在初始化函数中订阅自身需要处理的网络事件
        m_notifier = new EventNotifier(ServiceID.Gate);
        m_notifier.AddEvent(EventDef.SendProto, new Action<SendProtoEvent>(OnSendProto)); //节约处理效率，使用事件来直接发送网络协议
        m_notifier.AddEvent(EventDef.EVD_START_CONNECT, new Action<StartConnectEvent>(OnStartConnect));
        m_notifier.AddEvent(EventDef.EVD_CLOSE_CONNECT, new Action<CloseConnectEvent>(OnCloseConnect));
        m_notifier.AddEvent(EventDef.EVD_NETTHREADCONNECT_RESULT, new Action<System.IAsyncResult>(OnConnectResult));
    }

    /// <summary>
    /// Called from the BeginConnect callback, so it runs on the thread the socket completes on
    /// rather than in the loop. In both the success and the failure case it clears m_bConnecting,
    /// so a later StartConnectEvent can try again.
    /// </summary>
    private void OnConnectResult(System.IAsyncResult ar)
    {
        if (ar.IsCompleted && (null != m_tcpclient) && m_tcpclient.Connected)
        {
            // A write that blocks longer than 50 ms throws, which makes OnSendProto close the
            // link.
            m_tcpclient.SendTimeout = 50;
            m_tcpstream = m_tcpclient.GetStream();

            //连接成功
            ConnectSuccessEvent evt = new ConnectSuccessEvent();
            evt.tcpclient = m_tcpclient;
            m_notifier.PostEvent(ServiceID.Game, evt);
        }
        else
        {
            UILoginStatusEvent statusEvt = new UILoginStatusEvent();
            statusEvt.status = "TCP连接失败";
            m_notifier.PostEvent(ServiceID.Game, statusEvt);
        }

        m_bConnecting = false;
    }

    /// <summary>
    /// ev is not read, which lets OnSendProto pass null. An exception silently skips the remaining
    /// steps, including the DisConnectSuccessEvent.
    /// </summary>
    void OnCloseConnect(CloseConnectEvent ev)
    {
        try
        {
            //断开B的连接
            if (null != m_tcpclient)
            {
                m_tcpclient.Client.Disconnect(false);
                m_tcpstream.Close();
                m_tcpclient.Close();

                m_tcpstream = null;
                m_tcpclient = null;
            }

            m_notifier.PostEvent(new DisConnectSuccessEvent());
        }
        catch
        {
        }
    }

    /// <summary>
    /// Ignores the request while a connect is pending. If a connection is already open, it reports
    /// success again without reconnecting; otherwise it starts an asynchronous connect with a fresh
    /// TcpClient.
    /// </summary>
    void OnStartConnect(StartConnectEvent evt)
    {
        string ipaddr = evt.ipAddress;
        int port = evt.port;

        try
        {
            if (m_bConnecting)
            {
                return;
            }

            if ((null != m_tcpclient) && m_tcpclient.Connected)
            {
                ConnectSuccessEvent evt2 = new ConnectSuccessEvent();
                evt2.tcpclient = m_tcpclient;
                m_notifier.PostEvent(evt2);
            }
            else
            {
                m_tcpclient = new TcpClient();
                // The flag is set before BeginConnect, so a callback that runs before it returns
                // still clears it. If BeginConnect throws, the flag is cleared again here.
                m_bConnecting = true;
                try
                {
                    m_tcpclient.BeginConnect(ipaddr, port, OnConnectCallback, null);
                }
                catch
                {
                    m_bConnecting = false;
                    throw;
                }
            }
        }
        catch (ArgumentNullException)
        {
            // Bad arguments or socket errors drop the client; other exception types propagate to
            // the caller.
            m_tcpclient = null;
            m_tcpstream = null;
        }
        catch (SocketException)
        {
            m_tcpclient = null;
            m_tcpstream = null;
        }
    }

    void OnConnectCallback(System.IAsyncResult ar)
    {
        OnConnectResult(ar);
    }

    /// <summary>
    /// Builds the header and body into one buffer. Example: a ClientHeartBeatData body packs to 1
    /// byte, so data_length is 1 and the buffer is the header length plus 1.
    /// </summary>
    void OnSendProto(SendProtoEvent ev)
    {
        byte[] protoData = ProtoManager.StructToBytes(ev.proto);

        //数据需要增加 prefix, cmd_type, data_length 等进行封包
        ProtoClientHeader protoHeader = new ProtoClientHeader();
        protoHeader.prefix = 241;
        protoHeader.cmd_type = (ushort)ev.protoid;
        protoHeader.sender_id = 143;
        protoHeader.data_length = (ushort)protoData.Length;

        int buffSize = ProtoManager.GetPCHeaderLen() + protoHeader.data_length;
        byte[] sendBuff = new byte[buffSize];
        byte[] protoHeaderData = ProtoManager.StructToBytes(protoHeader);
        Array.Copy(protoHeaderData, 0, sendBuff, 0, protoHeaderData.Length);
        Array.Copy(protoData, 0, sendBuff, protoHeaderData.Length, protoData.Length);

        try
        {
            // With no open stream, the packet is dropped without error.
            if (m_tcpstream != null)
            {
                m_tcpstream.Write(sendBuff, 0, sendBuff.Length);
            }
        }
        catch
        {
            // A failed write tears the connection down.
            OnCloseConnect(null);
        }
    }

    /// <summary>
    /// Alternates between dispatching one queued event and, when the queue is empty, polling the
    /// socket. The 10 ms sleep happens only when nothing was read, so a busy socket is drained
    /// without delay. EVD_QUIT_THREAD is the only way out of the loop.
    /// </summary>
    public override void RunUpdateLoop()
    {
        BaseEvent baseEvt;
        bool worked = true;

        while (true)
        {
            baseEvt = m_eventLoop.GetEvent();

            if (baseEvt == null) //没有事件需要处理
            {
                #region ProcClientProto
                //没有事件需要处理时，每次循环处理的内容
                //尝试进行网络包的处理
                try
                {
                    worked = true;

                    if (!OnReceiveTCPProto())
                    {
                        worked = false;
                    }

                    if (!worked)
                    {
                        System.Threading.Thread.Sleep(10);
                    }
                }
                catch
                {
                    // A failed read or decode discards every buffered byte; Decode later resyncs
                    // on the next prefix byte it sees.
                    m_tcpcacheLen = 0;
                }
                #endregion
            }
            else //需要处理事件
            {
                if (baseEvt.eventId == EventDef.EVD_QUIT_THREAD)
                {
                    break;
                }
                else
                {
                    m_eventLoop.SendEvent(baseEvt);
                }
            }
        }

        Shell.LogInfo(" Gate Exit NetThread");
    }

    /// <summary>
    /// Returns false when there is nothing to read, which tells the loop to sleep, and true once
    /// bytes were read and decoded.
    /// </summary>
    private bool OnReceiveTCPProto()
    {
        //将断线检测以及错误检测转移至此
        if (m_tcpstream == null)
            return false;
        else if (!m_tcpstream.DataAvailable)
            return false;

        //开始处理任务
        m_tcpcacheLen += m_tcpstream.Read(m_tcpcache, m_tcpcacheLen, m_tcpcache.Length - m_tcpcacheLen);

        // A stream Read returning 0 means end of stream; with nothing cached, the throw makes the
        // loop clear the cache.
        if (m_tcpcacheLen == 0)
        {
            throw new Exception("OnReceiveProto No Data\n");
        }

        // Decodes packets until no further progress is made, so a burst of packets is handled
        // in one read.
        int lenBefore;
        // Stops once a pass leaves the length unchanged (an incomplete packet) or empties the
        // cache. Example: 20 cached bytes holding two 10-byte packets go 20, 10, 0 in two passes.
        do
        {
            lenBefore = m_tcpcacheLen;
            Decode();
        }
        while (m_tcpcacheLen > 0 && m_tcpcacheLen < lenBefore);

        return true;
    }

    /// <summary>
    /// Handles at most one packet per call and shifts the leftover bytes to index 0, so the next
    /// packet always starts there. A header plus body must fit in the 10240-byte cache to ever be
    /// decoded.
    /// </summary>
    private void Decode()
    {
        int ProtoClientHeaderSize = ProtoManager.GetPCHeaderLen();

        //头数据都不够一个ProtoClientHeaderSize的大小
        if (m_tcpcacheLen < ProtoClientHeaderSize)
            return;

        //位置错误，需要重新计 ClientProto 的位置
        if (m_tcpcache[0] != 241)
        {
            // Relocation may leave too few bytes for a header, hence the second length check
            // below.
            RelocateTcpHeader();
        }

        //数据太少，无法处理
        if (m_tcpcacheLen < ProtoClientHeaderSize)
            return;

        ProtoClientHeader clientHeader = (ProtoClientHeader)ProtoManager.BytesToStruct(m_tcpcache, 0, typeof(ProtoClientHeader));
        int clientHeaderSize = ProtoClientHeaderSize + clientHeader.data_length;

        //包未接收完整
        if (m_tcpcacheLen < clientHeaderSize)
            return;

        object protoObj = null;

        // An unregistered cmd_type gives null: its body is still consumed, but nothing is posted.
        Type protoObjType = ProtoDef.GetType(clientHeader.cmd_type);
        if (protoObjType != null)
        {
            protoObj = ProtoManager.BytesToStruct(m_tcpcache, ProtoClientHeaderSize, protoObjType);
        }

        // Example: 30 cached bytes and a 20-byte packet leave 10 bytes, which are moved to the
        // front.
        int leftSize = m_tcpcacheLen - clientHeaderSize;
        if (leftSize > 0)
        {
            Array.Copy(m_tcpcache, clientHeaderSize, m_tcpcache, 0, leftSize);
            m_tcpcacheLen = leftSize;
        }
        else
        {
            m_tcpcacheLen = 0;
        }

        if (protoObj != null)
        {
            //将 ProtoObj 通过事件发送给 MainInstance
            RecvProtoEvent evt = new RecvProtoEvent(clientHeader.cmd_type);
            evt.proto = protoObj;
            m_notifier.PostEvent(ServiceID.Game, evt);
        }
    }

    /// <summary>
    /// Scans from index 1 for the next 241 byte and discards everything before it. Example: with 12
    /// bytes starting 5, 7, 241, the scan stops at 2 and 10 bytes remain. If no 241 is found, i
    /// reaches the length and the cache empties.
    /// </summary>
    void RelocateTcpHeader()
    {
        int i = 1;
        for (; i < m_tcpcacheLen; i++)
        {
            if (m_tcpcache[i] == 241)
            {
                break;
            }
        }

        Array.Copy(m_tcpcache, i, m_tcpcache, 0, m_tcpcacheLen - i);
        m_tcpcacheLen -= i;
    }

    #region 私有变量
    private TcpClient m_tcpclient;
    private NetworkStream m_tcpstream;
    /// <summary>
    /// Bytes 0 to m_tcpcacheLen - 1 are received data not yet decoded.
    /// </summary>
    private byte[] m_tcpcache = new byte[1024 * 10];  //10K, 用于接收TCP数据
    private int m_tcpcacheLen = 0;  //tcp缓存数据的长度
    #endregion

    public static float deltaTime = 0f;
    public const int FrameTime = 20; //帧率固定为20， 即FrameTime的目标值为20ms

    private EventNotifier m_notifier;
    /// <summary>
    /// True between BeginConnect and its callback, so that a second connect cannot start meanwhile.
    /// </summary>
    private bool m_bConnecting = false;
}
