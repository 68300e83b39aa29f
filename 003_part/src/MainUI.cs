using UnityEngine;

/// <summary>
/// The root of the UI. At its start it connects to the server at serverIP:serverPort (set in the
/// scene); each frame it hands out the messages that came in, and once logged in it sends the server
/// a heartbeat each second, as the log viewer does. m_judgeWidget is the judge message waiting to be
/// sent to a robot, if any.
/// </summary>
public class MainUI : MonoBehaviour
{
    public static MainUI Instance;

    public string serverIP = "127.0.0.1";
    public int serverPort = 15862;

    [System.NonSerialized]
    public JudgeWidget m_judgeWidget;

    float m_heartBeatTime;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // DataManager registers its handlers, the login among them, before the connection is up.
        DataManager data = DataManager.Instance;
        NettyClient.RunTCPClient(serverIP, serverPort);
    }

    void Update()
    {
        ThreadPool.MainLoop.RunInMainThread();
        m_heartBeatTime += Time.deltaTime;
        if (m_heartBeatTime < 1 || DataManager.Instance.LoginStatus != 1)
            return;
        m_heartBeatTime = 0;
        ClientHeartBeatData data = new ClientHeartBeatData();
        data.clientid = (byte)DataManager.ServeruiID;
        SendProtoEvent send = new SendProtoEvent(ProtoDef.ClientHeartBeat);
        send.package = data;
        NettyClient.Send(send);
    }

    void OnApplicationQuit()
    {
        NettyClient.Stop();
    }
}
