/// <summary>
/// Infantry robot variant. Like the hero, it uses up the sapper-provided healing buff when wounded,
/// and it holds '加速冷却符2倍' while its HP is low.
/// </summary>
public class InfantryRobot : Robot
{
     /// <summary>
     /// Fraction of fixHp at or below which the low-HP buff applies.
     /// </summary>
     private static readonly float BloodLustThreashold = 0.2f;

     public InfantryRobot(int id,int type, int level):base(id,type,level)
	 {}

    public override void Start()
    {
        base.Start();
    }

    public override void OnWound(int val, int hpChangeType)
    {
        base.OnWound(val, hpChangeType);

        // Team 1 uses robot 2 and other teams use robot 102; that slot must hold a SapperRobot for
        // the cast to succeed. The buff is removed afterward, so one wound ends it.
        if (CheckBuffExist("工程车提供回血符"))
        {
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
            RemoveBuffByKey("工程车提供回血符");
        }
    }
    public override void Update()
    {
        base.Update();
        //当血量小于最大血量的bloodLustThreashold 增加状态符
        if (m_rdata.curhp > 0 && m_rdata.curhp <= m_rdata.fixHp * BloodLustThreashold)
        {
            // Checked on every Update. With fixHp 200, the buff is held for curhp from 1 to 40 and
            // dropped above 40 or at 0, so a dead robot loses it. The existence checks stop it
            // being added or removed again and again.
            if (!CheckBuffExist("加速冷却符2倍"))
            {
                RobotManager.Instance.AddBuffInTop(m_rdata.id, "加速冷却符2倍");
            }
        }
        else//否则从buff列表 删除状态符
        {
            if (CheckBuffExist("加速冷却符2倍"))
            {
                RemoveBuffByKey("加速冷却符2倍");
            }
        }
    }

    public override bool Proc_OnDeath(int deathType)
	{
		bool isDeathed=false;
		isDeathed = base.Proc_OnDeath(deathType);
        return isDeathed;
	}
}
