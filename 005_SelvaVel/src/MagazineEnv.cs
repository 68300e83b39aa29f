/// <summary>
/// Tracks how many bullets one magazine device should have loaded and reports it to that device.
/// The constructor subscribes to game progress. Entering prepare, waiting, ready, start or paused
/// clears the counters and sends a reset message with status 1. During BattleStart, Update adds
/// bullets from the MagazineConfig schedule as the match time passes and sends status 0 with the
/// totals about once per CircleTime. ManualAddBullet adds to the same total and sends right away.
/// OnDestroy removes the progress subscription.
/// </summary>
public class MagazineEnv : GameServiceObject
{
    public int userID;//功能机关ID
    float m_time;//倒计时
    int configIndex;
    public int	m_TotalBulletsNumber;//总弹丸数量
    public int	m_CurBullesNumber;//已加载弹丸数量
    const float CircleTime = 1;
    public byte online;//是否在线
    public int status; //模块状态
    public ushort priErrorCode;//主加弹错误码
    public ushort subErrorCode;//副加弹错误码

    private DataManager m_data = DataManager.Instance;

    public MagazineEnv(int _userID)
    {
        userID = _userID;
        AddEvent(EventDef.NotifyGameProgress, OnNotifyGameProgress);
        Shell.LogInfo_Game(LogType.Log_Other, 0, "Magazine[{0}] Create Success.", userID);
    }

    private void OnNotifyGameProgress(NotifyGameProgressEvent ev)
    {
        int progress = ev.progress;
        // BattleStart is in this list, so the counters and the schedule restart when the match
        // begins.
        if (progress == (int)BattleProgress.BattlePrepare ||
            progress == (int)BattleProgress.BattleWaitting ||
            progress == (int)BattleProgress.BattleReady ||
            progress == (int)BattleProgress.BattleStart ||
            progress == (int)BattleProgress.BattlePasued)
        {
            Reset();
        }
    }

    public void Reset()
    {
        m_TotalBulletsNumber = 0;
        m_CurBullesNumber = 0;
        configIndex = 0;
        m_time = 0;
        ResetMagazineProto();
    }
    public override void Update()
    {
        if (m_data.progress != (int)BattleProgress.BattleStart)
        {
            return;
        }
        //应加弹丸
        if (configIndex < MagazineConfig.Config.Length && m_data.passTime >= MagazineConfig.Config[configIndex].time)
        {
            m_TotalBulletsNumber += MagazineConfig.Config[configIndex].bulletNum;
            configIndex++;
            Shell.LogInfo_Game(LogType.Log_Other, 0, "加弹机构[{0}]要求加弹 : {1},Battble_pass_time: {2}",userID, m_TotalBulletsNumber, m_data.passTime);
        }

        //send msg here
        m_time += GameService.deltaTime;
        // Subtracting CircleTime keeps the leftover time, so updates average one per second even
        // with uneven frame deltas.
        if (m_time >= CircleTime)
        {
            m_time -= CircleTime;
            SendMagazineProto();
        }
    }

    public override void OnDestroy()
    {
        RemoveEvent(EventDef.NotifyGameProgress, OnNotifyGameProgress);
    }

    private void SendMagazineProto()
    {
        tMagazineDownLinkData magazine_data = new tMagazineDownLinkData();

        magazine_data.status = 0;
        magazine_data.push_bullets = (ushort)m_CurBullesNumber;
        // Both counts are narrowed to ushort, which keeps only their low 16 bits.
        magazine_data.apped_bullets = (ushort)m_TotalBulletsNumber;

        PostProto(ProtoDef.MagazineAck, magazine_data, userID);
    }
    private void ResetMagazineProto()
    {
        tMagazineDownLinkData magazine_data = new tMagazineDownLinkData();

        magazine_data.status = 1;
        PostProto(ProtoDef.MagazineAck, magazine_data, userID);
    }
    /// <summary>
    /// 手动加弹
    /// </summary>
    /// <param name="num"></param>
    public void ManualAddBullet(int num)
    {
        // Zero or negative amounts are ignored. A valid amount is sent at once and works in any
        // battle phase, but the next progress reset clears it.
        if (num <= 0) return;
        m_TotalBulletsNumber += num;
        SendMagazineProto();
        Shell.LogInfo_Game(LogType.Log_Other, 0, "加弹机构[{0}]手动加弹 : {1},Battble_pass_time: {2}", userID, m_TotalBulletsNumber, m_data.passTime);
    }
}
