/*
 * Keeps two airports and two outposts in step with server messages and drives a shared blink value
 * for their lights. Start loads Config/Config.xml and builds the airports from light devices 0 and
 * 1 and the outposts from devices 2 and 3. It then registers handlers on a Game-service notifier
 * for local control events and for received protos. The handlers copy proto fields into the
 * devices or into DataManager. Update advances the triangle-wave rate, and GetRobotIndexByID turns
 * robot ids into positions in the sync arrays.
 */
using System;


public class LEDManager:GameServiceObject
{
    private static LEDManager m_instance;

    EventNotifier m_notifier;
    public Airport airport1;
    public Airport airport2;

    public Outpost outpost1;
    public Outpost outpost2;

    public static LEDManager Instance
    { 
        get
        {
            if(m_instance == null)
            {
                m_instance = new LEDManager();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Seconds into the current blink cycle, accumulated from GameService.deltaTime.
    /// </summary>
    public float setLightRateTimer = 0;
    /// <summary>
    /// Brightness factor from 0 to 1 that rises and then falls within each cycle.
    /// </summary>
    public float rate = 0;
    /// <summary>
    /// Length of one full cycle in seconds: half of it to rise and half to fall.
    /// </summary>
    float circle_time = 1;
    public int current_progress = 0;
    public DataManager m_data;
    /// <summary>
    /// The config must load before the devices are built, because each device takes one of its
    /// entries. Handlers are registered last, so none can run before the devices exist.
    /// </summary>
    public override void Start()
    {
        m_data = DataManager.Instance;
        LightConfig.LoadConfig("Config/Config.xml");
        airport1 = new Airport(1,LightConfig.lightDevice[0]);
        airport2 = new Airport(2,LightConfig.lightDevice[1]);
        
        outpost1 = new Outpost(1,LightConfig.lightDevice[2]);
        outpost2 = new Outpost(2,LightConfig.lightDevice[3]);
        m_notifier = new EventNotifier(ServiceID.Game);
        m_notifier.AddEvent(EventDef.AirportLedCtrl, new Action<AirportCrtlEvent>(OnAirportCrtlEvent));
        m_notifier.AddEvent(EventDef.OutpostLedCtrl, new Action<outpostCrtlEvent>(OnoutpostCrtlEvent));
        m_notifier.AddEvent(ProtoDef.AirportSync, new Action<RecvProtoEvent>(OnAirportSync));
        
        m_notifier.AddEvent(ProtoDef.FirstSyncAck, new Action<RecvProtoEvent>(OnFirstSyncAck));
        m_notifier.AddEvent(ProtoDef.CurGameProgressAck, new Action<RecvProtoEvent>(OnCurGamePorgressNotify));
        m_notifier.AddEvent(ProtoDef.RobotStatusNotifiy, new Action<RecvProtoEvent>(OnRobotStatusNotify));
        
        m_notifier.AddEvent(ProtoDef.ServerSyncAck, new Action<RecvProtoEvent>(OnServerSync));
        m_notifier.AddEvent(ProtoDef.ServerBaseSyncAck, new Action<RecvProtoEvent>(OnServerBaseSync));
        
    }

    public override void Update() {
        SetLightRate();
    }

    void OnServerBaseSync(RecvProtoEvent ev)
    {
        ServerBaseSync info = ev.proto as ServerBaseSync;
        // Both outposts are read from fixed robot ids: 11 maps to index 10 and 111 maps to index
        // 21.
        outpost1.fix_hp = info.robotsBaseSyncData[GetRobotIndexByID(11)].fixHp;
        outpost2.fix_hp = info.robotsBaseSyncData[GetRobotIndexByID(111)].fixHp;
    }

    void OnServerSync(RecvProtoEvent ev)
    {
        ServerSync info = ev.proto as ServerSync;
        m_data.passTime = info.passTime;
        m_data.leftTime = info.leftTime;
        
        // Uses the same id-to-index mapping as OnServerBaseSync, here for current hp.
        outpost1.current_hp = info.robotsSyncData[GetRobotIndexByID(11)].curhp;
        outpost2.current_hp = info.robotsSyncData[GetRobotIndexByID(111)].curhp;
    }

    void OnRobotStatusNotify(RecvProtoEvent ev)
    {
        RobotStatusNotify proto = (RobotStatusNotify) ev.proto;
        // Only the red and blue airport ids update state, and any other robot id is ignored.
        if (proto.robotUserId == (int) RobotID.Red_Airport)
        {
            airport1.status.connState = proto.connState;
            airport1.status.joinState = proto.joinState;
            airport1.status.survivalState = proto.survivalState;
            airport1.status.deathSubState = proto.deathSubState;
            airport1.status.idConflict = proto.idConflict;
            airport1.status.moduleOnline = proto.moduleOnline;
            airport1.status.batteryLow = proto.batteryLow;
            airport1.status.wifiWeak = proto.wifiWeak;
        }
        else if (proto.robotUserId == (int) RobotID.Blue_Airport)
        {
            airport2.status.connState = proto.connState;
            airport2.status.joinState = proto.joinState;
            airport2.status.survivalState = proto.survivalState;
            airport2.status.deathSubState = proto.deathSubState;
            airport2.status.idConflict = proto.idConflict;
            airport2.status.moduleOnline = proto.moduleOnline;
            airport2.status.batteryLow = proto.batteryLow;
            airport2.status.wifiWeak = proto.wifiWeak;
        }
    }

    //进度通知收到后，游戏中不用，开发中可以用
    void OnCurGamePorgressNotify(RecvProtoEvent ev)
    {
        // A null proto leaves progress and pause state unchanged.
        if (ev.proto == null) return;
        CurrentProgress proto = (CurrentProgress)ev.proto;
        m_data.progress = proto.curProgress;
        m_data.isPaused = proto.isPaused;
    }

    void OnFirstSyncAck(RecvProtoEvent ev)
    {
        FirstSync proto=(FirstSync) ev.proto;
        m_data.progress = proto.battleFirstData.progress;
        m_data.isPaused = proto.battleFirstData.isPaused;
    }
    
    void OnAirportSync(RecvProtoEvent ev)
    {
        AirportSync proto=(AirportSync) ev.proto;
        // Plane ids 24 and 25 select airport1 and airport2, and any other plane id is dropped.
        if (proto.planeId == 24) airport1.airportInfo = proto;
        if (proto.planeId == 25) airport2.airportInfo = proto;
    }

    void OnAirportCrtlEvent(AirportCrtlEvent ev)
    {
        // ev.id 1 and 2 select the first and second airport, and any other id does nothing.
        if (ev.id == 1)
        {
            airport1.SetStateById(ev.cmd);
        }

        else if (ev.id == 2)
        {
            airport2.SetStateById(ev.cmd);
        }
    }
    
    void OnoutpostCrtlEvent(outpostCrtlEvent ev)
    {
        if (ev.id == 1)
        {
            outpost1.SetStateById(ev.cmd);
        }

        else if (ev.id == 2)
        {
            outpost2.SetStateById(ev.cmd);
        }
    }

    /// <summary>
    /// 初始化网络
    /// </summary>
    public void InitLightNetWork()
    {
        // Runs only the Init_Net step and writes any failure to the console instead of Shell's
        // log.
        int result = 0;
        
        result = FQ512NET.Init_Net();//初始化网络后，自动发出一次探测，探测完成后，返回正确的探测到的设备数量值
        if (result == 0xff)
        {
            Console.WriteLine("初始化网络失败，请右击以管理员模式运行！否则不能查询设备，但可以控制设备！");
        }
    }
    
    /// <summary>
    /// Red ids 1..11 give 0..10 and blue ids 101..111 give 11..21, so both teams share consecutive
    /// positions. For example, 105 gives 15. Any other id gives 0, the same position as red id 1.
    /// </summary>
    public static int GetRobotIndexByID(int robot_id)
    {
        // 红方
        if (1 <= robot_id && robot_id < 12)
        {
            return robot_id - 1;
        }
        // 蓝方
        else if (101 <= robot_id && robot_id < 112)
        {
            return robot_id - 90;
        }
        
        return 0;
    }

    public void SetLightRate()
    {
        setLightRateTimer += GameService.deltaTime;
        // With circle_time 1, half_time is 0.5. At 0.25 s the rate is 0.5 and rising, at 0.75 s it
        // is (1-0.75)/0.5 = 0.5 and falling, and once the timer reaches 1 it resets to 0 with rate
        // 0.
        float half_time = circle_time / 2f;
        if (setLightRateTimer < half_time)
        {
            rate = setLightRateTimer / half_time;//0--》1露台
        }
        else if (setLightRateTimer > half_time && setLightRateTimer < circle_time)
        {
            rate = (circle_time - setLightRateTimer) / half_time;//1--》0灭台
        }
        else
        {
            setLightRateTimer = 0;
            rate = 0;
        }
    }
}
