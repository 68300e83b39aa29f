/// <summary>
/// 加速冷却符(如"加速冷却符5倍"): 存在时各枪口的当前冷却速度为固定冷却速度乘以倍率,
/// 倍率取配置表param1; 同时有多个加速冷却符时取最大的倍率, 最后一个移除后恢复固定冷却速度
/// </summary>
public class AccCoolRatePCTBuff : BattleRobotBuff
{
    public AccCoolRatePCTBuff(Robot robot)
        : base(robot)
    {
    }

    public override void Start()
    {
        base.Start();
        // With null, every accelerating buff in buffSlots is counted, including this one if it is
        // already there.
        SetCoolRate(null);
    }

    public override void OnDestroy()
    {
        // 移除时本BUFF仍在buffSlots里, 所以不计自己
        SetCoolRate(this);
        base.OnDestroy();
    }

    /// <summary>
    /// 配置的倍率, 未配置(0或负)时为1
    /// </summary>
    float Rate
    {
        get
        {
            BuffConfigItem item = BuffConfig.GetBuffItemByKey(buffKey);
            // An unknown key also yields 1. The config is read on every access.
            if (item == null || item.param1 <= 0)
                return 1f;
            return item.param1;
        }
    }

    /// <summary>
    /// Takes the largest Rate among the robot's other AccCoolRatePCTBuff instances. For example,
    /// with buffs of 3 and 5 the rate is 5; when the 5 is removed, the rate becomes 3.
    /// </summary>
    void SetCoolRate(AccCoolRatePCTBuff except)
    {
        float rate = 1f;
        foreach (BattleRobotBuff buff in m_robot.buffSlots)
        {
            AccCoolRatePCTBuff acc = buff as AccCoolRatePCTBuff;
            if (acc == null || acc == except)
                continue;
            // Because rate starts at 1, a configured multiplier between 0 and 1 never applies, and
            // the result is never below the fixed rate.
            if (acc.Rate > rate)
                rate = acc.Rate;
        }

        // Each shooter's current rate is overwritten from the fixed rate rather than scaled, so
        // repeated calls never compound.
        for (int i = 0; i < m_rdata.smallShooters.Length; i++)
        {
            m_rdata.smallShooters[i].curSmallHeatEnergyCoolRate = m_rdata.fixSmallHeatEnergyCoolRate * rate;
        }
        for (int i = 0; i < m_rdata.bigShooters.Length; i++)
        {
            m_rdata.bigShooters[i].curBigHeatEnergyCoolRate = m_rdata.fixBigHeatEnergyCoolRate * rate;
        }
        Shell.LogInfo_Game(LogType.Log_Robot, m_rdata.userid, "Robot{0}枪口冷却倍率:{1}", m_rdata.userid, rate);
    }
}
