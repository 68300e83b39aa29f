/*
 * Turns paired shots into match hit rows and per-robot hit statistics. The pairs come from
 * DetectShooter, which reads RecordManager.Instance's record. CalculateOBAnalysisData appends one
 * HitSourceData row per pair to the RecordData given to the constructor, when there is one. For
 * pairs with a nonzero attacker, it raises that attacker's counters in the DataManager singleton.
 */
using System.Collections.Generic;

/// <summary>
/// 单台机器人数据解析
/// </summary>
public class OBAnalysisData_Robot
{
    
}

/// <summary>
/// 解析数据
/// </summary>
public class OBAnalysisResult
{
    /// <summary>
    /// 红方解析
    /// </summary>
    public List<OBAnalysisData_Robot> redList;
    /// <summary>
    /// 蓝方解析
    /// </summary>
    public List<OBAnalysisData_Robot> blueList;
}
/// <summary>
/// OB解析类
/// </summary>
public class OBAnalysis
{
    /// <summary>
    /// May be null; hit rows are then skipped, but the counters are still updated.
    /// </summary>
    private RecordData m_recordData;
    private DataManager m_data;
    public OBAnalysis(RecordData _recordData)
    {
        m_data = DataManager.Instance;
        m_recordData = _recordData;
    }

    public void CalculateOBAnalysisData()
    {
        DetectShooter detectShooter = new DetectShooter();
        List<PairedShoot> listdmgSrc = detectShooter.ShooterAnalysis();

        for (int i = 0; i < listdmgSrc.Count; i++)
        {
            // Rows are added even for attacker id 0, because this step comes before the zero
            // check.
            if (m_recordData != null)
            {
                HitSourceData hitdate = new HitSourceData();
                hitdate.gameID = m_data.game_id;
                hitdate.attackID = listdmgSrc[i].attacker.attackID;
                hitdate.hpchangeID = listdmgSrc[i].victim.damageID;
                hitdate.gameTime = listdmgSrc[i].victim.gametime;
                hitdate.injuredRobotID = listdmgSrc[i].victim.userId;
                hitdate.damageRobotBulletType = listdmgSrc[i].attacker.hitType;
                hitdate.attackRobotID = listdmgSrc[i].attacker.userId;
                m_recordData.hitSourceData.Add(hitdate);
            }

            int attackId = listdmgSrc[i].attacker.userId;
            if (attackId == 0)//不需要的，直接跳
                continue;
            int victimId = listdmgSrc[i].victim.userId;
            int damage = listdmgSrc[i].victim.hpChange;
            // robots and the per-victim arrays are indexed directly by the ids, so each id must be
            // a valid index. hpChange is subtracted: −10 raises robot_bullet_hurt[victimId] by 10.
            // A pair of any other hitType changes no counter.
            if (listdmgSrc[i].attacker.hitType == (int)PunishmentDef.typeSmallBullet)
            {
                m_data.robots[attackId].small_hit_num += 1;
                m_data.robots[attackId].robot_bullet_number[victimId] += 1;
                m_data.robots[attackId].robot_bullet_hurt[victimId] -= damage;

                // A base hit is counted on top of the ordinary hit counts above.
                if (listdmgSrc[i].victim.userId == (int)AttackRobotID.AllyBase ||
                    listdmgSrc[i].victim.userId == (int)AttackRobotID.EnemyBase)
                {
                    m_data.robots[attackId].small_base_hit_num++;
                }
            }
            else if (listdmgSrc[i].attacker.hitType == (int)PunishmentDef.typeBigBullet)
            {
                m_data.robots[attackId].big_hit_num += 1;
                m_data.robots[attackId].robot_golf_number[victimId] += 1;
                m_data.robots[attackId].robot_golf_hurt[victimId] -= damage;
                if (listdmgSrc[i].victim.userId == (int)AttackRobotID.AllyBase ||
                    listdmgSrc[i].victim.userId == (int)AttackRobotID.EnemyBase)
                {
                    m_data.robots[attackId].big_base_hit_num++;
                }
            }
        }
    }

}
