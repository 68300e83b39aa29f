using UnityEngine;

/// <summary>
/// The UI's copy of the match, read by every widget. Robots are indexed by robot id (red 1-11, blue
/// 101-111), teams by 0 red and 1 blue, supply stations and exchange stations by their ids from 1.
/// Filled from the server: the login answer, and the match progress (in the first sync after the
/// login, then on each change); the other messages have no handler here, so their fields keep their
/// first values.
/// </summary>
public class DataManager
{
    /// <summary>
    /// The user id the UI logs in with.
    /// </summary>
    public static int ServeruiID = UserID.ServerUI;

    static DataManager m_instance;
    public static DataManager Instance
    {
        get
        {
            if (m_instance == null)
                m_instance = new DataManager();
            return m_instance;
        }
    }

    /// <summary>
    /// 1 once the server has accepted the login.
    /// </summary>
    public int LoginStatus;
    /// <summary>
    /// The server's GameProgressType (1 free ... 6 result); 0 until the server has sent one.
    /// </summary>
    public int progress;
    public bool isPaused;
    public float passTime;
    public bool isTestMode;
    public bool redCanAdd;
    public bool blueCanAdd;
    public bool hasGripperException;
    public bool hasRobotException;
    public float 中心增益点冷却时间;

    public RobotData[] robots = new RobotData[RobotUserID.ROBOT_MAX];
    public TeamData[] teamInfos = new TeamData[] { new TeamData(), new TeamData() };
    public SupplyData[] supplyStatus = new SupplyData[5];
    public MineralData[] mineralInfo = new MineralData[3];
    public GripperData gripper;
    /// <summary>
    /// Text of each module error code.
    /// </summary>
    public string[] module_state_error_info = new string[256];

    DataManager()
    {
        for (int i = 0; i < robots.Length; i++)
            robots[i] = new RobotData();
        for (int i = 0; i < supplyStatus.Length; i++)
        {
            supplyStatus[i] = new SupplyData();
            supplyStatus[i].errorCodeArr = new int[20];
        }
        ThreadPool.MainLoop.RegisterMessage(EventDef.CMD_CONNECT_SUCCESS, OnConnect);
        ThreadPool.MainLoop.RegisterMessage(ProtoDef.LoginClientAck, OnLoginAck);
        ThreadPool.MainLoop.RegisterMessage(ProtoDef.FirstSyncAck, OnFirstSync);
        ThreadPool.MainLoop.RegisterMessage(ProtoDef.CurGameProgressAck, OnCurGameProgress);
    }

    void OnConnect(ConnectEvent ev)
    {
        ClientLoginReq req = new ClientLoginReq();
        req.client_name = new byte[16];
        req.user_id = (byte)ServeruiID;
        SendProtoEvent send = new SendProtoEvent(ProtoDef.LoginClientReq);
        send.package = req;
        NettyClient.Send(send);
    }

    void OnLoginAck(RecvProtoEvent ev)
    {
        ClientLoginAck ack = ev.proto as ClientLoginAck;
        LoginStatus = ack.result == ClientLoginResult.LOGIN_OK ? 1 : 0;
        Debug.Log("登录服务器: " + (LoginStatus == 1 ? "成功" : "失败 " + ack.result));
    }

    void OnFirstSync(RecvProtoEvent ev)
    {
        FirstSync first = (FirstSync)ev.proto;
        SetProgress(first.battleFirstData.progress, first.battleFirstData.isPaused);
    }

    void OnCurGameProgress(RecvProtoEvent ev)
    {
        CurrentProgress cur = (CurrentProgress)ev.proto;
        SetProgress(cur.curProgress, cur.isPaused);
    }

    /// <summary>
    /// Keeps the progress and tells the widgets through GameProgressNotify.
    /// </summary>
    void SetProgress(int curProgress, bool paused)
    {
        progress = curProgress;
        isPaused = paused;
        GameProgressNotify notify = new GameProgressNotify();
        notify.curProgress = progress;
        notify.isPause = isPaused;
        ThreadPool.MainLoop.PostMessage(notify);
    }
}

/// <summary>
/// One team's counters shown by the widgets.
/// </summary>
public class TeamData
{
    public int warning1Count;
    public int warning2Count;
    public int warning3Count;
    public int coinNum;
    public int bloodPackNum;
    public int gainPointData;
}

/// <summary>
/// One supply station, as the server's supply sync carries it.
/// </summary>
public class SupplyData
{
    public int connect;
    public int state;
    public int usableBullets;
    public int usedBullets;
    public int readyBox;
    public int freedBox;
    public float timespan;
    public int nextaddBullets;
    public int makerRobotid;
    public int makeBullets;
    public int[] errorCodeArr;
}
