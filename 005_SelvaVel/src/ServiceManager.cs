/*
 * Holds the program's services in a singleton array indexed by service id. Init registers five
 * services and then calls Init on each in ascending id order. Run then starts one background
 * thread per registered service on its WorkProc. GetService reads the static field directly, so
 * Instance must already have been accessed.
 */
#region 服务管理框架
using System.Threading;

public class ServiceID
{
    public const int Gate = 1;
    public const int Game = 2;
    public const int SQL = 3;
    public const int Login = 4;
    public const int Chat = 5;
    public const int DataSync = 6;
    public const int OBSystem = 7;
    public const int NewGameSvr = 8;

}

/// <summary>
/// 游戏服务管理, 单件类
/// </summary>
public class ServiceManager
{
    public const int MAX_SERVICE = 100;

    private static ServiceManager m_instance = null;
    /// <summary>
    /// Created lazily without locking, so the first access has to happen before Run starts any
    /// threads.
    /// </summary>
    public static ServiceManager Instance
    {
        get
        {
           if (m_instance == null)
               m_instance = new ServiceManager();

            return m_instance;
        }
    }

    // 目前只有单线程的服务器被支持
    public BaseService[] m_svcArr = new BaseService[100];

    private ServiceManager()
    {

    }

    /// <summary>
    /// 获取服务框架中的服务对象引用
    /// 注意: 不能在private函数中调用, OBSvr线程不能调用该接口
    /// </summary>
    public static BaseService GetService(int svcid)
    {
        return m_instance.m_svcArr[svcid];
    }


    /// <summary>
    /// 预初始化， 设置Config等
    /// </summary>
    public void PreInit()
    {
        // Reading ConfigManager.Instance only forces that singleton to be created before the
        // services initialise.
        ConfigManager config = ConfigManager.Instance;
    }

    /// <summary>
    /// 服务器框架里的各个服务器的初始化
    /// </summary>
    public void Init()
    {
        AddService(ServiceID.Gate, new GateService());
        AddService(ServiceID.Game, new GameService());
        AddService(ServiceID.OBSystem, new OBService());
        AddService(ServiceID.SQL, new SQLService());
       AddService(ServiceID.NewGameSvr, new NewGameService());

        for (int i = 0; i < m_svcArr.Length; i++)
        {
            if (m_svcArr[i] != null)
            {
                m_svcArr[i].Init();
            }
        }
    }

    public void AddService(int svcid,BaseService svc)
    {
        m_svcArr[svcid] = svc;
        svc.SvcID = svcid;
        // The name comes from the runtime type, for example GateService.
        svc.SvcName = svc.GetType().Name;
    }

    /// <summary>
    /// 开启服务器的线程
    /// </summary>
    public void Run()
    {
        for (int i = 0; i < m_svcArr.Length; i++)
        {
            if (m_svcArr[i] != null)
            {
                Thread t = new Thread(m_svcArr[i].WorkProc);
                m_svcArr[i].m_thread = t;
                // Background threads do not keep the process alive after the main thread ends.
                t.IsBackground = true;
                t.Start();
            }
        }

    }

}

#endregion
