/// <summary>
/// 通信测试(GM命令 -communication): 向全部机器人按固定间隔发一组测试包(CommunicationTest),
/// 机器人收完后上报收到的包数(CommunicationReport), 记录丢包率
/// </summary>
public class CommunicationTestManager : GameServiceObject
{
    static CommunicationTestManager m_instance;
    public static CommunicationTestManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new CommunicationTestManager();
            }
            return m_instance;
        }
    }

    public const int PACKAGE_COUNT = 100;       // 每次测试发包数
    public const float SEND_INTERVAL = 0.1f;    // 发包间隔(秒)

    bool m_testing = false;
    int m_sendCount = 0;
    float m_sendTimer = 0;

    /// <summary>
    /// The private constructor makes Instance the only way to get this object.
    /// </summary>
    private CommunicationTestManager() { }

    public override void Start()
    {
        AddEvent(ProtoDef.CommunicationReport, new System.Action<RecvProtoEvent>(OnCommunicationReport));
    }

    /// <summary>
    /// 开始一次测试; 正在测试时忽略
    /// </summary>
    public void StartTest()
    {
        // A second StartTest during sending neither restarts nor resets the count.
        if (m_testing)
        {
            Shell.LogWarning_Debug(LogType.Log_Other, 0, "通信测试进行中, 已发送{0}/{1}", m_sendCount, PACKAGE_COUNT);
            return;
        }
        m_testing = true;
        m_sendCount = 0;
        m_sendTimer = 0;
        Shell.LogInfo_Debug(LogType.Log_Other, 0, "通信测试开始, 发包数{0}, 间隔{1}s", PACKAGE_COUNT, SEND_INTERVAL);
    }

    public override void Update()
    {
        if (!m_testing)
            return;

        // The timer is reset to 0 rather than reduced, so leftover time is dropped. With 0.03 s
        // frames a packet goes out every 4 frames, 0.12 s apart, and the first packet waits one
        // interval.
        m_sendTimer += deltaTime;
        if (m_sendTimer < SEND_INTERVAL)
            return;
        m_sendTimer = 0;

        // seq runs from 1 to PACKAGE_COUNT, and the last send ends the test in the same frame.
        m_sendCount++;
        CommunicationTest proto = new CommunicationTest();
        proto.seq = (ushort)m_sendCount;
        proto.total = PACKAGE_COUNT;
        PostProto(ProtoDef.CommunicationTest, proto, UserID.ROBOTS_ALL);

        // Reports are handled whether or not sending is active, so a new StartTest can begin while
        // late reports still arrive.
        if (m_sendCount >= PACKAGE_COUNT)
        {
            m_testing = false;
            Shell.LogInfo_Debug(LogType.Log_Other, 0, "通信测试发送完毕, 等待机器人上报");
        }
    }

    void OnCommunicationReport(RecvProtoEvent ev)
    {
        if (ev == null || ev.proto == null)
            return;
        // The cast throws if proto holds another type; the guard above catches only null.
        CommunicationReport report = (CommunicationReport)ev.proto;
        // For example, total 100 and recv 97 give lost 3 and a 3.0% rate. A total of 0 yields 0%
        // instead of dividing by zero.
        int lost = report.total - report.recv;
        float rate = report.total == 0 ? 0 : lost * 100f / report.total;
        Shell.LogSuc_Debug(LogType.Log_Other, ev.userid, "通信测试 Robot{0}: 发送{1} 收到{2} 丢包率{3:F1}%",
            ev.userid, report.total, report.recv, rate);
    }
}
