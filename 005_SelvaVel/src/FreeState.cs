/// <summary>
/// 自由阶段
/// </summary>
public class FreeState: ProgressBaseState
{
    /// <summary>
    /// Entering the free phase resets the elapsed clock and shared data and posts a record-clearing
    /// event. Update adds no timer, so the phase lasts until something else calls SetState.
    /// </summary>
    public FreeState() {
        m_data.progress = ServerProgress.Progress_Free;
        m_data.isPaused = false;
        m_data.passTime = 0;
        m_data.InitDataManager();
        ClearRecordEvent clearRecodEvenet = new ClearRecordEvent(194);
        SendEvent(clearRecodEvenet);
    }

    public override void Update()
    {
        base.Update();
    }
}
