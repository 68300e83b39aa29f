/// <summary>
/// 游戏逻辑的挂载点: GameService启动时创建, 在游戏服务的线程里建好其他对象没有创建的游戏管理器,
/// 让它们在第一帧前注册好事件
/// </summary>
public class GameManager : GameServiceObject
{
    /// <summary>
    /// The first read of Instance runs the private constructor, which reads every listed manager's
    /// Instance, so that single access brings the whole set into being.
    /// </summary>
    private static GameManager m_instance;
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

    /// <summary>
    /// The locals are never used afterwards; each line exists only to read that manager's
    /// singleton, in the order written.
    /// </summary>
    private GameManager()
    {
        //数据层; 机器人工厂要先于RobotManager建好, 它在Start里创建所有机器人
        RobotFactory factory = RobotFactory.Instance;
        RecordManager record = RecordManager.Instance;
        RobotManager robot = RobotManager.Instance;
        EnvManager env = EnvManager.Instance;
        EnvDevicesRobotManager envDevices = EnvDevicesRobotManager.Instance;
        RFIDManager2020 rfid = RFIDManager2020.Instance;
        RFIDPositionManager rfidPosition = RFIDPositionManager.Instance;
        SupplyManager supply = SupplyManager.Instance;
        ExchangeStationManager exchange = ExchangeStationManager.Instance;
        AuraManager aura = AuraManager.Instance;
        性能体系_管理器 performance = 性能体系_管理器.Instance;
        经济系统_管理器 economy = 经济系统_管理器.Instance;

        //同步和外部接口
        GMManager gm = GMManager.Instance;
        DataSyncManager dataSync = DataSyncManager.Instance;
        SundryManager sundry = SundryManager.Instance;
        TimeLineManager timeLine = TimeLineManager.Instance;
        CommunicationManager communication = CommunicationManager.Instance;
        StudentInterface student = StudentInterface.Instance;
        ChallengeManager challenge = ChallengeManager.Instance;
        LoginManager login = LoginManager.Instance;
        GameSystemManager gameSystem = GameSystemManager.Instance;
        TestTimeDelayManager timeDelay = TestTimeDelayManager.Instance;
        //模拟器的网络对象和虚拟场地设备只在模拟器赛制里建, 真实场地由真实设备上报
        if (DataManager.Instance.GameStyle == GameStyle.SimulatorGame)
        {
            NetObjectManager netObject = NetObjectManager.Instance;
        }
        // No reference to this object is stored, so anything it does has to happen inside its own
        // constructor.
        new EventQueReport();

        //比赛流程最后建: 它的Start进入自由阶段, 向上面的对象发出第一个阶段通知
        GameProgress progress = GameProgress.Instance;
    }
}
