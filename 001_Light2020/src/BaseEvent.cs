/*
 * Defines the event objects passed between services, their integer ids, and the host that creates
 * and runs the services. Each event carries an eventId used as its dispatch key: a received packet
 * uses its proto id, while every outgoing packet uses EventDef.SendProto and keeps the real proto
 * id in protoid. ServiceManager is a lazily created singleton that keeps services in an array
 * indexed by ServiceID. Init must run before Run, which starts one background thread per
 * registered service except UI, and CloseAllThread posts a ThreadQuitEvent to each service.
 * UpdateLoop drives a service's ServiceObjects and starts each one once before its first update.
 */
using System.Threading;

/*
 游戏主逻辑，
UI主逻辑：通过事件跟UI通信
网络主逻辑：通过事件跟服务器通信 可拆分为通用网络主逻辑 和 专用的网络主逻辑 粗糙的暴力解法

设计准则：
    网络发上来的直接是proto
    proto往下传
    事件使用者进行一次序列解析

*/

public class BaseEvent
{
    /// <summary>
    /// The key a handler is registered under. For RecvProtoEvent it is the proto id, and for
    /// SendProtoEvent it is always EventDef.SendProto.
    /// </summary>
    public int eventId;

    public BaseEvent(int _id)
    {
        eventId = _id;
    }
}

public class ThreadQuitEvent : BaseEvent
{
    /// <summary>
    /// ServiceManager.CloseAllThread posts this event to every registered service.
    /// </summary>
    public ThreadQuitEvent() : base(EventDef.EVD_QUIT_THREAD)
    {
    }
}

/// <summary>
/// 接收到某条协议包，主逻辑进行分发
/// </summary>
public class RecvProtoEvent : BaseEvent
{
    /// <summary>
    /// The decoded message is kept as object, and each handler casts it to the concrete type it
    /// expects, as the LEDManager handlers do.
    /// </summary>
    public object proto;

    /// <summary>
    /// The proto id becomes the event id, so handlers for received packets are registered under
    /// ProtoDef values rather than EventDef values.
    /// </summary>
    public RecvProtoEvent(int _protoid) : base(_protoid)
    {
     
    }
}

/// <summary>
/// 发送某条协议包出去
/// </summary>
public class SendProtoEvent : BaseEvent
{
    public readonly int protoid;
    public object proto;

    /// <summary>
    /// All outgoing packets share one event id so that one handler can take them all, and the
    /// concrete packet id travels in protoid.
    /// </summary>
    public SendProtoEvent(int _protoid) : base(EventDef.SendProto)
    {
        protoid = _protoid;
    }
}

/// <summary>
/// The fields are static but not const, so they can be changed at run time. LEDManager registers
/// these values and ProtoDef values on one notifier, so the two sets share one id space there.
/// </summary>
public class EventDef
{
    public static int SendProto = 301; // 统一发送出去的ID

    
    public static int CMD_TEST = 1000;
    public static int EVD_QUIT_THREAD = 1001;
    public static int EVD_START_CONNECT = 1002; // 进行连接 connect
    public static int EVD_CLOSE_CONNECT = 1005; // 关闭连接 disconnect
    public static int EVD_CONNECT_SUCCESS = 1006; // 连接成功               network is connected
    public static int EVD_DISCONNECT_SUCCESS = 1007;// 取消连接connect is cancel
    public static int EVD_START_LISTEN_UDP = 1008; // 开始监听UDP
    public static int EVD_STOP_LISTEN_UDP = 1009; // 结束监听UDP
    public static int EVD_LOGIN = 110; // 登陆
    public static int EVD_NETTHREADCONNECT_RESULT = 1011;
    public static int UI_LOGIN_STATUS = 1012; // 收到服务器的登陆确认
    public static int EVD_PROTO_PACKAGE = 1013; // 这是一个proto包

    public static int AddLog = 1100;

    public static int GameProgressNotify = 1101;
    public static int GMEventNotify = 1102; //GM事件响应
    public static int NumberKey = 1103;
    
    public static int AirportLedCtrl = 1104;
    public static int OutpostLedCtrl = 1105;
}
  
  
/// <summary>
/// 代理引用，容器使用
/// </summary>
public class DelegateRef
{
    /// <summary>
    /// The event id this delegate is stored under.
    /// </summary>
    public int id;
    public System.Delegate del;

    public DelegateRef(int _id, System.Delegate _del)
    {
        id = _id;
        del = _del;
    }
}
/// 服务对象，逻辑通过服务去call
public class UpdateLoop
{
    private ServiceObjectContainer m_list = new ServiceObjectContainer();

    public ServiceObject GetObject(int objId)
    {
        return m_list.GetGameObject(objId);
    }

    public int RegisterGameObject(ServiceObject obj)
    {
        return m_list.Add(obj);
    }

    public void RemoveGameObject(ServiceObject obj)
    {
        m_list.RemoveAt(obj.InnerID);
    }

    //主循环，循环调用各种对象，服务装配
    public void Update()
    {
        System.Collections.Generic.IEnumerable<ServiceObject> objs = m_list.GetIterator();
        foreach (ServiceObject gameObj in objs)
        {
            // Start is checked before the enable and destroy flags, so an object is started once
            // even if it is disabled or destroyed. When the object is enabled, its first Update
            // runs right after Start in the same pass.
            if (!gameObj.m_started)
            {
                gameObj.Start();
                gameObj.m_started = true;
            }

            if (!gameObj.m_destroyed && gameObj.m_enable)
            {
                gameObj.Update();
            }
        }
    }
}

public class ServiceID
{
    public const int UI = 1;
    public const int Game = 2;
    public const int Gate = 3;
}

public class ServiceManager
{
    private static ServiceManager instance;
    public static ServiceManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ServiceManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// Service ids index m_svcArr directly, so every ServiceID value must be below 100.
    /// </summary>
    public const int MAX_SERVICE = 100;
    public BaseService[] m_svcArr = new BaseService[MAX_SERVICE];
    
    #region Static Method Define

    private ServiceManager()
    {
    }

    public static BaseService GetService(int svcid)
    {
        // An id with no registered service returns null, and an id outside 0..99 throws
        // IndexOutOfRangeException.
        return instance.m_svcArr[svcid];
    }

    #endregion


    #region Public Method Define

    public void PreInit()
    {
    }

    public void Init()
    {
        CommonConfig.LoadConfig("Config/ServerIP.xml");

        this.AddService(ServiceID.UI, new UIService());
        this.AddService(ServiceID.Game, new GameService());
        this.AddService(ServiceID.Gate, new GateService());
     

        //所有服务初始化
        for(int i=0; i<m_svcArr.Length; i++)
        {
            // Empty slots are skipped, so with the ids above, Init runs for UI, then Game, then
            // Gate, in ascending index order.
            if(m_svcArr[i] != null)
            {
                m_svcArr[i].Init();
            }
        }
    }

    #endregion

    #region Private Method Define

    private void AddService(int svcid, BaseService svc)
    {
        m_svcArr[svcid] = svc;
        if(svc != null)
        {
            svc.SvcID = svcid;
            // The name comes from the runtime type, so a GameService is named "GameService".
            svc.SvcName = svc.GetType().Name;
        }
    }

    #endregion

    /// <summary>
    /// 启动各服务线程，因为没有需要多个线程的业务，因此所有类型服务都只有一个线程
    /// 
    /// </summary>
    public void Run()
    {
        for(int i=0; i<m_svcArr.Length; i++)
        {
            if(m_svcArr[i] == null || m_svcArr[i].SvcID == ServiceID.UI)//ui的service没有监听线程
            {
                continue;
            }

            // Each remaining service gets one thread that runs its WorkProc, and the thread is
            // stored on the service.
            Thread threadService = new Thread(m_svcArr[i].WorkProc);
            m_svcArr[i].m_thread = threadService;
            // Background threads do not keep the process alive, so the process can exit without
            // waiting for WorkProc to return.
            threadService.IsBackground = true;
            threadService.Start();
        }       
    }

    /// <summary>
    /// 所有线程主动关闭，不主动关也会被关闭掉的
    /// </summary>
    public void CloseAllThread()
    {
        foreach (BaseService svc in m_svcArr)
        {
            if(svc == null)
            {
                continue;
            }
            // The quit event is sent to every registered service, UI included, even though Run
            // gives UI no worker thread.
            svc.PostEvent(svc.SvcID, new ThreadQuitEvent());
       
        }
    }
}
