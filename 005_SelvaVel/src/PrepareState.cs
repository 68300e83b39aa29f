/*
 * Prepare phase: marks progress, then Update counts frame time into passTime and leftTime against
 * PrepareTime and moves to SelfcheckState once that time is reached.
 */
using System;
/// <summary>
/// 准备阶段
/// </summary>
public class PrepareState: ProgressBaseState
{
    private float m_time = 0;

    public PrepareState()
    {
        m_data.progress = ServerProgress.Progress_Prepare;
        m_data.isPaused = false;
    }

    public override void Update()
    {
        base.Update();

        m_time += deltaTime;
        m_data.passTime = m_time;
        m_data.leftTime = Convert.ToSingle(ServerProgressConfig.PrepareTime) - m_data.passTime;

        //计时器
        if (m_time >= Convert.ToSingle(ServerProgressConfig.PrepareTime))
        {
            m_time -= Convert.ToSingle(ServerProgressConfig.PrepareTime);
            m_parent.SetState(typeof(SelfcheckState));
        }

    }
}
