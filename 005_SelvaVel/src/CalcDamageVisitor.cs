/// <summary>
/// 伤害计算访问者: 受击时依次交给机器人身上的每个BUFF(BattleRobotBuff.CalculateDamage)写入效果,
/// 再由受击方按击打类型使用这些系数(见Robot.Proc_OnHit, BaseStationRobot.Proc_OnHit)
/// </summary>
public class CalcDamageVisitor
{
    /// <summary>
    /// 本次攻击是否有效; 任一BUFF置为false时本次伤害为0
    /// </summary>
    public bool attackValid = true;

    /// <summary>
    /// 免伤比例, 0到1: 伤害乘以(1 - shieldPercent)
    /// </summary>
    public float shieldPercent = 0f;

    /// <summary>
    /// 易伤倍率: 伤害乘以vulnerablePercent, 撞击和飞镖不计
    /// </summary>
    public float vulnerablePercent = 1f;
}
