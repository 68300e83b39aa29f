/*
 * Runs the battle phase. Construction sets progress to battle, zeroes elapsed time, reinitialises
 * the shared data, stamps a game id and start time, and posts a record-clearing event. Update adds
 * frame time to passTime and recomputes leftTime against BattleTime. Once the time is used up, it
 * switches to BattleValidateState with false, so the standard win rules run with leftTime at or
 * below zero.
 */
using System;
/// <summary>
/// 战斗阶段
/// </summary>
public class BattleState: ProgressBaseState
{
    private float m_time = 0f;

    public BattleState()
    {
        m_data.progress = ServerProgress.Progress_Battle;
        m_data.isPaused = false;
        m_data.passTime = 0;
        m_data.leftTime = Convert.ToSingle(ServerProgressConfig.BattleTime) - m_data.passTime;

        m_data.InitDataManager();
        // Ticks count 100-nanosecond units, so dividing by 1000 yields an id in 100-microsecond
        // steps.
        m_data.game_id = DateTime.Now.Ticks / 1000;
        m_data.gameStartTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

       
        ClearRecordEvent clearRecodEvenet = new ClearRecordEvent(0);
        SendEvent(clearRecodEvenet);

    }

    public override void Update()
    {
        base.Update();

        m_time += deltaTime;
        m_data.passTime = m_time;
        m_data.leftTime = Convert.ToSingle(ServerProgressConfig.BattleTime) - m_data.passTime;

        //计时器
        if (m_time >= Convert.ToSingle(ServerProgressConfig.BattleTime))
        {
            m_time -= Convert.ToSingle(ServerProgressConfig.BattleTime);
            //切换为开火验证阶段 选择
            m_parent.SetState(typeof(BattleValidateState), false);
        }

    }
}
