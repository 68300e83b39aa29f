//定时器组件类


public class TimeCounterEnv : GameServiceObject // 向客户端传送的计时器
{
    private DataManager m_data;

    private const float CircleTime = 1;

    public float m_time = 0f;

    public int userID;

    #region Init
    /// <summary>
    /// One instance per recipient; TimeCountAck packets go only to this userID.
    /// </summary>
    public TimeCounterEnv(int _userID)
    {
        userID = _userID;

        m_data = DataManager.Instance;
        Shell.LogInfo_Game(LogType.Log_Other, 0, "TimeCounterEnv[{0}] Create Success.", userID);
    }

    #endregion

    public override void Update()
    {
        m_time += deltaTime;

        // Once a second of frame time has built up, one packet is sent and one second is removed,
        // so 1.03 leaves 0.03 for the next cycle.
        if (m_time >= CircleTime)
        {
            m_time -= 1;
            SendTimeCounterProto();
        }
    }

    private void SendTimeCounterProto()
    {
        // Progress and passTime are cast to ushort, so passTime 12.9 is sent as 12.
        tTimeCounterLinkData data = new tTimeCounterLinkData
        {
            gameProgress = ((ushort)m_data.progress),
            passtime = ((ushort)m_data.passTime),
        };

        PostProto(ProtoDef.TimeCountAck, data, userID);
    }
}
