/*
 * Keeps the client logged in to the server. A timer tick sends heartbeats while logged in and
 * closes the link after five ticks with no reply; while not logged in, it asks GateManager to
 * connect on every third tick. Login and heartbeat replies arrive as RecvProtoEvent through the
 * notifier set up in Start. A LOGIN_OK reply sets the shared DataManager login status, and a
 * heartbeat reply clears the offline count. Start must run before the first tick, since the tick
 * reads m_data.
 */
using System;

public class GameManager : GameServiceObject
{
	private static GameManager m_instance;
    /// <summary>
    /// 心跳定时器
    /// </summary>
    public Timer HeartBeatTimer;

	public static GameManager Instance 
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new GameManager();
			}
			
			return m_instance;
		}
	}

	private EventNotifier m_notifier;
    /// <summary>
    /// Ticks since the last heartbeat reply; OnHeartBeatAck sets it back to 0.
    /// </summary>
    private float offlineTimeCount = 0;
    /// <summary>
    /// 重连计数
    /// </summary>
    private float reconnectTimeCount = 0;

    public DataManager m_data;
    public LEDManager ledManager;
	public override void Start()
	{
        ledManager = LEDManager.Instance;

        m_notifier = new EventNotifier(ServiceID.Game);
        m_notifier.AddEvent(ProtoDef.LoginClientAck, new Action<RecvProtoEvent>(OnLoginAck));
        m_notifier.AddEvent(ProtoDef.ClientHeartBeatAck, new Action<RecvProtoEvent>(OnHeartBeatAck));
        m_data = DataManager.Instance;

        // Runs after m_data is assigned, so the first tick already has it.
        InitTimer();
    }

    /// <summary>
    /// 初始化定时器
    /// </summary>
    public void InitTimer()
    {
        HeartBeatTimer = new Timer();
        HeartBeatTimer.Interval = 1000;
        HeartBeatTimer.Tick += OnHeatBeat;
        HeartBeatTimer.Start();
    }

    /// <summary>
    /// 心跳包定时器计算
    /// </summary>
    private void OnHeatBeat()
    {
        if (DataManager.Instance.LoginStatus == DataManager.LOGIN_STATUS_LOGINED)
        {
            //发送心跳包
            ClientHeartBeatData data = new ClientHeartBeatData();
            data.clientid = 143;
            byte[] bytes = ProtoManager.StructToBytes(data);
            PostProto(ProtoDef.ClientHeartBeat, data);

            offlineTimeCount++;
            // Example: five logged-in ticks with no reply take the count from 1 to 5; 5 exceeds 4,
            // so the connection is closed and counting restarts at 0.
            if (offlineTimeCount > 4)
            {
                offlineTimeCount = 0;
                GateManager.Instance.CloseConnect();
            }
        }

        if (m_data.LoginStatus != DataManager.LOGIN_STATUS_LOGINED)
        {
            reconnectTimeCount++;
            if (reconnectTimeCount >= 3)//处理非登录状态重连机制
            {
                GateManager.Instance.Connect(DataManager.LOGIN_IP_LOCAL_ADDR, DataManager.LOGIN_PORT);
                Shell.LogInfo("请求登录服务器:{0}:{1}", DataManager.LOGIN_IP_LOCAL_ADDR, DataManager.LOGIN_PORT);
                // With whole-number increments this brings the count back to 0, so a connect is
                // requested every third tick until login succeeds.
                reconnectTimeCount = reconnectTimeCount - 3;
            }
        }
    }

    private void OnLoginAck(RecvProtoEvent ev)
    {
        ClientLoginAck ack = (ev.proto as ClientLoginAck);
        if (ack.result == (uint)ClientLoginResult.LOGIN_OK)
        {
            // Only LOGIN_OK changes the login status; the other results just log, so the tick
            // keeps requesting connects.
            m_data.LoginStatus = DataManager.LOGIN_STATUS_LOGINED;
            Shell.LogSuc("登录服务器成功.");
        }
        else if (ack.result == (uint)ClientLoginResult.LOGIN_ALREADY_EXISTS)
        {
            Shell.LogSuc("服务器已经存在该用户.");
        }
        else
        {
            Shell.LogSuc("登录失败.");
        }
    }

    private void OnHeartBeatAck(RecvProtoEvent ev)
    {
        offlineTimeCount = 0;
    }
}
