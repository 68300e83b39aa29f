/*
 * Countdown phase before battle. Construction marks freeze progress, reinitialises shared data,
 * asks GameSystemManager for the schedule and posts a record-clearing event. Update tracks elapsed
 * and remaining FreezeTime and starts BattleState once it runs out.
 */
using System;
/// <summary>
/// 冻结阶段
/// </summary>
public class FreezeState: ProgressBaseState
{
    private float m_time = 0;
    public FreezeState()
    {
        m_data.progress = ServerProgress.Progress_Freeze;
        m_data.isPaused = false;
        m_data.InitDataManager();

        //ICRA 获取赛程信息
        GameSystemManager.Instance.RequestSchedule();

        ClearRecordEvent clearRecodEvenet = new ClearRecordEvent(194);
        SendEvent(clearRecodEvenet);
    }

    public override void Update()
    {
        base.Update();

        m_time += deltaTime; 
        m_data.passTime = m_time;
        m_data.leftTime = Convert.ToSingle(ServerProgressConfig.FreezeTime) - m_data.passTime;

        //计时器
        if( m_time >= Convert.ToSingle(ServerProgressConfig.FreezeTime))
        {
            // Subtracting rather than zeroing keeps the overshoot, and SetState destroys this
            // state right after.
            m_time -= Convert.ToSingle(ServerProgressConfig.FreezeTime);
            m_parent.SetState(typeof(BattleState));
        }

    }
}
