/*
 * Defines four robot buffs. Two act once in Start: one adds small bullets and one heals. The other
 * two cut shooting or movement power as soon as they are constructed and keep it cut until
 * RemainTime passes. Those two count their own time in Update, remove themselves through
 * RobotManager, and restore power only when FindBuffs reports a single buff of their key.
 */
using System.Collections.Generic;

public class AddBulletBuff : BattleRobotBuff
{
    public int bullet_count = 100;//补充子弹量

    public AddBulletBuff(Robot robot) : base(robot)
    {
    }

    public override void Start()
    {
        base.Start();

        //增加禁止射击符判断逻辑。
        bool banTag = false;

        // The bullets are added in both branches. The final flag is true only when the robot does
        // not carry the shoot-ban buff at Start.
        banTag = RobotManager.Instance.robots[m_rdata.userid].CheckBuffExist("禁止射击符");

        if (!banTag)
        {
            RobotManager.Instance.AddRobotSmallBulletNum(m_rdata.userid, bullet_count, true);
        }
        else
        {
            RobotManager.Instance.AddRobotSmallBulletNum(m_rdata.userid, bullet_count, false);
        }
    }
}


public class AddHPOnceBuff : BattleRobotBuff
{
    public int hp = 200; //恢复血量

    public AddHPOnceBuff(Robot robot) : base(robot)
    {
    }

    public override void Start()
    {
        base.Start();
        // Heals once through the heal-RFID path and does nothing afterwards.
        m_robot.HealByHealRFID(hp);
    }
}



/*有害符*/
public class DisableAttackBuff : BattleRobotBuff
{
    public DisableAttackBuff(Robot robot) : base(robot)
    {
        // Power is cut in the constructor rather than in Start, so it takes effect when the buff
        // object is created.
        m_robot.controlModule.ShootPowerOff();
    }

    public override void Update()
    {
        m_time += GameService.deltaTime;

        if (m_time > RemainTime) // 时间推进完成
        {
            List<BattleRobotBuff> lsBuffHasSame = RobotManager.Instance.robots[m_rdata.userid].FindBuffs("禁止射击符");

            //若Buff中已无相同Buff，禁止射击解除
            if (lsBuffHasSame.Count == 1)
            {
                if (m_rdata.availableSmallBulletNum > 0)
                    m_robot.controlModule.ShootPowerUp();
            }
            // Removal happens whether or not power was restored, so the buff ends after the first
            // frame past RemainTime.
            RobotManager.Instance.RemoveBuffInTop(m_rdata.userid, this);
        }
    }
}

public class DisableMoveBuff : BattleRobotBuff
{
    public DisableMoveBuff(Robot robot) : base(robot)
    {
        // Movement power is cut at construction, as with the shooting ban.
        m_robot.controlModule.PowerOff();
    }

    public override void Update()
    {
        m_time += GameService.deltaTime;

        if (m_time > RemainTime) // 时间推进完成
        {
            List<BattleRobotBuff> lsBuffHasSame = RobotManager.Instance.robots[m_rdata.userid].FindBuffs("禁止移动符");

            //若Buff中已无相同Buff，禁止移动解除
            if (lsBuffHasSame.Count == 1)
            {
                m_robot.controlModule.PowerUp();
            }

            RobotManager.Instance.RemoveBuffInTop(m_rdata.userid, this);
        }
    }
}
