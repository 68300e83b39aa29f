/// <summary>
/// 无敌符(如复活后的"无敌符", "基地永久无敌符"): 存在时受到的攻击无效
/// </summary>
public class InvincibleBuff : BattleRobotBuff
{
    public InvincibleBuff(Robot robot)
        : base(robot)
    {
    }

    /// <summary>
    /// Sets only attackValid to false and leaves the visitor's other fields untouched, so the hit
    /// counts as invalid.
    /// </summary>
    public override void CalculateDamage(CalcDamageVisitor visitor)
    {
        visitor.attackValid = false;
    }
}
