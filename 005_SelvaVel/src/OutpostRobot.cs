/// <summary>
/// 前哨站: 按普通机器人受击; 基地被狙击后前哨站和基地获得"高尔夫防御符100"(见BaseStationRobot),
/// 持有时高尔夫(大弹丸)击打无效
/// </summary>
public class OutpostRobot : Robot
{
    public OutpostRobot(int id, int type, int level) : base(id, type, level)
    {
    }

    /// <summary>
    /// A dead outpost ignores hits. A golf-ball hit while 高尔夫防御符100 is present is handled here with
    /// zero damage, and every other hit falls through to the base Robot handling.
    /// </summary>
    public override void Proc_OnHit(int hittype, int amornumber, float pressure)
    {
        if (m_rdata.curhp <= 0)
            return;

        if (hittype == HpChangeType.HpByGolfBall && CheckBuffExist("高尔夫防御符100"))
        {
            // 与攻击无效时相同: 伤害为0, 仍记录击打并通知客户端
            Shell.LogWarning_Game(LogType.Log_Robot, m_rdata.id, "前哨站有高尔夫免疫符，此次伤害已免疫");
            // The deduction, death check, hit record, client notify and energy update still run
            // with a value of 0, so the hit is recorded and shown.
            int val = BuckleBloodByHit(0, hittype, amornumber, pressure);
            bool bDeath = Proc_OnDeath(hittype);
            Proc_HitRecord(amornumber, val, hittype, bDeath);
            PostClientsHitNotify(amornumber, hittype);
            RFIDManager2020.Instance.islandManager.SubTempEnergy(hittype, m_rdata.id);
            return;
        }

        base.Proc_OnHit(hittype, amornumber, pressure);
    }
}
