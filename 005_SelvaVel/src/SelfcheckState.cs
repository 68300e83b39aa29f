/// <summary>
/// Runs the self-check countdown: it marks the match ready for fight and unpaused, writes elapsed
/// time to passTime and leftTime on each Update, and switches the parent to FreezeState once
/// SelfcheckTime has passed.
/// </summary>
public class SelfcheckState : ProgressBaseState
{
	private float m_time = 0;
	public SelfcheckState()
	{
		m_data.progress = (int)ProgressType.ReadyForFight;
		m_data.isPaused = false;
		m_data.leftTime = ServerProgressConfig.SelfcheckTime;
	}
	public override void Update()
	{
		base.Update();
		m_time += GameService.deltaTime;
		m_data.passTime = m_time;
		m_data.leftTime = ServerProgressConfig.SelfcheckTime - m_data.passTime;
		if (m_time >= ServerProgressConfig.SelfcheckTime)
		{
			m_time -= ServerProgressConfig.SelfcheckTime;
			m_parent.SetState(typeof(FreezeState));
		}
	}
}
