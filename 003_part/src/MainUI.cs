using UnityEngine;

/// <summary>
/// The root of the UI. m_judgeWidget is the judge message waiting to be sent to a robot, if any.
/// Once logged in, it sends the server a heartbeat each second, as the log viewer does.
/// </summary>
public class MainUI : MonoBehaviour
{
    public static MainUI Instance;

    [System.NonSerialized]
    public JudgeWidget m_judgeWidget;

    float m_heartBeatTime;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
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
}
