/// <summary>
/// Feeds one hit type into one robot's Proc_OnHit on a timer. Start must run before Update, since
/// it caches the managers and picks the interval. GMManager.EndSimulateHit is called when the robot
/// slot is null, when its hp reaches 0, or when the hit count runs out.
/// </summary>
public class SimulateHit
{

	private int m_hitType;
	private int m_robotid;
	private int m_hitNum;

	private RobotManager m_robotManager;
	private DataManager m_data;

	private float m_time = 0;

	/// <summary>
	/// Stays 0 for hit types other than 1 (0.5 s) and 2 (1 s), in which case Update hits on every
	/// frame.
	/// </summary>
	private float m_interval = 0;

	public SimulateHit(int HitType,int robotID,int hitNum)
	{
		m_hitType = HitType;
		m_robotid = robotID;
		m_hitNum = hitNum;
	}

	public void Start()
	{
		m_robotManager = RobotManager.Instance;
		m_data = DataManager.Instance;

		if(m_hitType==1)
		{
			m_interval = 0.5f;
		}
		else if(m_hitType==2)
		{
			m_interval = 1f;
		}
	}

	public void Update()
	{
		m_time += GameService.deltaTime;
		if(m_time>=m_interval)
		{
			m_time -= m_interval;
			OnHit();
		}
	}

	public void OnHit()
	{
		if (m_robotManager.robots[m_robotid] == null)
		{
			GMManager.Instance.EndSimulateHit();
			return;
		}

		m_robotManager.robots[m_robotid].Proc_OnHit(m_hitType , 0 , 0);

		if(m_robotManager.robots[m_robotid].m_rdata.curhp == 0)
		{
			GMManager.Instance.EndSimulateHit();
		}

		m_hitNum--;

		if(m_hitNum==0)
		{
			GMManager.Instance.EndSimulateHit();
			return;
		}
	}

	public void OnDestroy()
	{
		Shell.LogWarning_Debug(LogType.Log_GameProc, 0, "Hit End");
	}
}
