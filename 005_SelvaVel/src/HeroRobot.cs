/// <summary>
/// Hero robot variant whose only added behavior is in OnWound. Each wound restarts its lose timer
/// when one is set. If the robot has '工程车提供回血符', the wound uses up that buff and marks the
/// same-team sapper as damaged within five seconds.
/// </summary>
public class HeroRobot : Robot
{
    public bool bHitted = false;
    public LoseBuffBox lose = null;


    public HeroRobot(int id,int type, int level):base(id,type,level)
	{}

    public override void Start()
    {
        base.Start();
    }
    

    public override void OnWound(int val, int hpChangeType)
    {
        base.OnWound(val, hpChangeType);
        // lose starts null; once it is set, each wound restarts its timer from zero.
        if (lose != null)
        {
            lose.curTime = 0f;
        }

        if (CheckBuffExist("工程车提供回血符"))
        {
            // Team 1 uses robot 2 and any other team uses robot 102. That slot must hold a
            // SapperRobot, or the cast throws.
            if (m_rdata.teamId == 1)
            {
                if (RobotManager.Instance.robots[2] != null)
                {
                    RobotManager.Instance.robots[2].m_rdata.damageFlagWithFiveSecond = true;
                    if (((SapperRobot)RobotManager.Instance.robots[2]).loseFiveTime != null)
                    {
                        ((SapperRobot)RobotManager.Instance.robots[2]).loseFiveTime.curTime = 0f;
                    }
                }
            }
            else
            {
                if (RobotManager.Instance.robots[102] != null)
                {
                    RobotManager.Instance.robots[102].m_rdata.damageFlagWithFiveSecond = true;
                    if (((SapperRobot)RobotManager.Instance.robots[102]).loseFiveTime != null)
                    {
                        ((SapperRobot)RobotManager.Instance.robots[102]).loseFiveTime.curTime = 0f;
                    }
                }
            }
            // The buff is removed after the sapper is updated, so a single wound ends it.
            RemoveBuffByKey("工程车提供回血符");
        }
    }

    public override void Update()
    {
        base.Update();
    }

    public override bool Proc_OnDeath(int deathType)
	{
		bool isDeathed = base.Proc_OnDeath(deathType);
		
        return isDeathed;
	}
}
