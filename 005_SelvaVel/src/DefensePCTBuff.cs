/// <summary>
/// 防御符(如"防御符50", "碉堡防御符"): 受击时免伤比例取配置表param1(百分比), 50即伤害减半, 100即不受伤害;
/// 同时有多个防御符时取最大的比例
/// </summary>
public class DefensePCTBuff : BattleRobotBuff
{
    public DefensePCTBuff(Robot robot)
        : base(robot)
    {
    }

    public override void CalculateDamage(CalcDamageVisitor visitor)
    {
        BuffConfigItem item = BuffConfig.GetBuffItemByKey(buffKey);
        // A missing config leaves the visitor unchanged.
        if (item == null)
            return;
        // For example, 50 gives 0.5, and a later 30 leaves 0.5, since only a larger value replaces
        // it. Buff order therefore doesn't matter.
        float percent = item.param1 / 100f;
        if (percent > visitor.shieldPercent)
            visitor.shieldPercent = percent;
    }
}
