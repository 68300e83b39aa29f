/*
 * Guard robot variant. During progress 5 it heals by a fifth of the damage it deals. On death it
 * records how long it survived and, for id 7 or 107, removes the matching base's '永久虚拟护盾符'; AddExp
 * does nothing for it. The constructor adds the damage handler, and OnDestroy removes it before
 * the base cleanup.
 */
using System;
 

public  class GuardRobot : Robot
{
    public int aliveTime;
    public GuardRobot(int id,int type, int level):base(id,type,level)
    {
        AddEvent(EventDef.RobotDmgNotify,OnRecoverHPByAttack);
    }

    /// <summary>
    /// HP 被攻击恢复
    /// </summary>
    /// <param name="ev"></param>
    private void OnRecoverHPByAttack(RobotDmgAttrackerNotifyEvent ev)
    {
        // Damage arrives as a negative hpChange, so multiplying by -0.2 gives a positive heal. For
        // example, hpChange -18 gives 3.6, which rounds to 4, and -17 gives 3.4, which rounds to
        // 3.
        if (ev.finalmurdererId == m_rdata.id&&m_data.progress==5&&m_rdata.m_robotStateMachine.SURVIVALSTATE)
        {
            //哨兵按照造成伤害的20%回血
            int recover =(int)Math.Round(ev.dmgData.hpChange*-0.2,MidpointRounding.AwayFromZero);
            HealByGuardAttack(recover);
        }
    }
    
    public override bool Proc_OnDeath(int deathType)
	{
		bool isDeathed=false;
		isDeathed = base.Proc_OnDeath(deathType);
	    if(isDeathed)
        {
            // Rounds up, so a passTime of 93.2 records 94.
            aliveTime = (int)Math.Ceiling(m_data.passTime);
            Shell.LogWarning_Debug(LogType.Log_Robot, m_rdata.id, "哨兵死亡，存活时长：{0}s", aliveTime);
            //移除增益符
            if(m_rdata.id==7)
            {
                RobotManager.Instance.robots[RobotManager.RedBaseRobotId].RemoveBuffByKey("永久虚拟护盾符");
            }
            else if(m_rdata.id==107)
            {
                RobotManager.Instance.robots[RobotManager.BlueBaseRobotId].RemoveBuffByKey("永久虚拟护盾符");
            }
        }

        return isDeathed;
	}

    public override void AddExp(float _exp)
    {

    }

    public override void OnDestroy()
    {
        RemoveEvent(EventDef.RobotDmgNotify, OnRecoverHPByAttack);
        base.OnDestroy();
    }

}
