/*
 * Turns the damage list recorded by the RecordManager into summaries: per-team and per-robot
 * damage totals packed into a RobotsHitValAckEvent, and a per-cause breakdown of one robot's last
 * life. Both read m_recordMgr.m_recordData.dmgSrcList in list order, so they reflect whatever has
 * been recorded at call time. GetRobotsHisVal returns null while no record data exists.
 */
using System;
using System.Collections.Generic;

public class DataAnalysis {
    /// <summary>
    /// Supplies m_recordData; every query reads through it at call time rather than keeping its own
    /// copy of the entries.
    /// </summary>
    private RecordManager m_recordMgr=null;

    public DataAnalysis(RecordManager _mgr) {
        m_recordMgr = _mgr;
    }

    /// <summary>
    /// Team totals come back through the out parameters and per-robot totals as the returned array;
    /// all three go into one event stamped with EVT_REC_ROBOTS_HISVAL.
    /// </summary>
    public RobotsHitValAckEvent GetRobotsHisVal()
    {
        if (m_recordMgr.m_recordData == null)
            return null;

        float redHits = 0;
        float blueHits = 0;

        float[] EachOneBeHitedVals = GetAllRobotsHitsVal(out redHits,out blueHits);


        RobotsHitValAckEvent ev = new RobotsHitValAckEvent((int)EvtCode.EVT_REC_ROBOTS_HISVAL);
        ev.RedHits = redHits;
        ev.BlueHits = blueHits;
        ev.EachOneBeHitedVals = EachOneBeHitedVals;

        return ev;
    }

    /// <summary>
    /// Sums the absolute hpChange, so damage counts as positive whatever its sign: entries of -30
    /// and -20 for a team-1 robot give blue 50. Team id 1 adds to blue and 2 to red; any other team
    /// id adds to neither team but still to the per-robot slot.
    /// </summary>
    private float[] GetAllRobotsHitsVal(out float _redHits, out float _blueHits)
    {
        _redHits = 0;
        _blueHits = 0;

        // Indexed directly by userId, so only ids 0 to 19 fit; a larger id throws
        // IndexOutOfRangeException.
        float[] eachOneValues = new float[20];

        List<DamageSrcData> dmg = m_recordMgr.m_recordData.dmgSrcList;

        for (int i = 0; i < dmg.Count; ++i)
        {
            // Only hpChangeType 1, 2 or 4 counts; every other kind of HP change is left out of
            // both the team and the per-robot totals.
            if ((dmg[i].hpChangeType != 1) && (dmg[i].hpChangeType != 2) && (dmg[i].hpChangeType != 4)) continue;
            if (RobotManager.GetTeamId(dmg[i].userId) == 1)
            {
                _blueHits = _blueHits + Math.Abs(dmg[i].hpChange);
            }

            if (RobotManager.GetTeamId(dmg[i].userId) == 2)
            {
                _redHits = _redHits + Math.Abs(dmg[i].hpChange);
            }

            eachOneValues[dmg[i].userId] += Math.Abs(dmg[i].hpChange);
        }

        return eachOneValues;
    }

    /// <summary>
    /// Sums damage by cause for the robot's last life, counted back from the robot's final entry up to the
    /// previous fatal hit. Returns all zeros if the list is empty or its last entry is not fatal.
    /// </summary>
    public hp_change_detail_pct GetInjuryRatio(int robotId)
    {
        hp_change_detail_pct detail=new hp_change_detail_pct();

        //倒序循环，找到最后死亡的位置，查看每一种伤害方式占比
        int dmgSize = m_recordMgr.m_recordData.dmgSrcList.Count;
        // An empty list returns the freshly built detail with every field at zero.
        if (dmgSize <= 0)
        {
            return detail;
        }
        

        // Walks back to this robot's most recent entry; if the robot never appears, last ends at
        // -1 and the check below returns the zero detail.
        int last = dmgSize - 1;
        while (last >= 0 && m_recordMgr.m_recordData.dmgSrcList[last].userId != robotId)
        {
            --last;
        }

        if (last < 0 || !m_recordMgr.m_recordData.dmgSrcList[last].bFatal) // 最后一次伤害非死亡，直接返回
        {
            return detail;
        }

        //索引至最后死亡时
        SetInjuryDetailVal(ref detail, m_recordMgr.m_recordData.dmgSrcList[last]);

        //记录最后死亡时之前（包括死亡时），各类伤害的百分比
        for (int i = last - 1; i >= 0; --i)
        {  
            // Entries of other robots are passed over. For this robot each earlier entry is added,
            // the first fatal one included, and then the loop stops. Example: robot entries [fatal
            // -50, -20, -30, fatal -100] add -100, -30, -20 and -50.
            if (m_recordMgr.m_recordData.dmgSrcList[i].userId == robotId)
            {
                SetInjuryDetailVal(ref detail, m_recordMgr.m_recordData.dmgSrcList[i]);

                if (m_recordMgr.m_recordData.dmgSrcList[i].bFatal) // 这次是死了
                {
                    break;
                }
            }
        }

        // Values are summed with their sign, so losses make totalVal negative and dividing turns
        // each cause into a positive share: byattack -60 and bycrash -40 give 0.6 and 0.4. A zero
        // or positive total leaves the raw sums in place.
        float totalVal = detail.byattack + detail.bycrash + detail.bykill + 
                         detail.bymoduleoffline + detail.byoverfreq + detail.byoverheat +
                         detail.byoverpower + detail.byoverspeed + detail.bypunish + detail.bywifioffline;

        if (totalVal < 0)
        {
            detail.byattack /= totalVal;
            detail.bycrash /= totalVal;
            detail.bykill /= totalVal;
            detail.bymoduleoffline /= totalVal;
            detail.byoverfreq /= totalVal;
            detail.byoverheat /= totalVal;
            detail.byoverpower /= totalVal;
            detail.byoverspeed /= totalVal;
            detail.bypunish /= totalVal;
            detail.bywifioffline /= totalVal;
        }

        return detail;
    }

    /// <summary>
    /// Adds the entry's hpChange to the field for its cause; Shoot, Cannon and Rolling all go to
    /// byattack, and a type with no case adds nothing.
    /// </summary>
    private void SetInjuryDetailVal(ref hp_change_detail_pct detail, DamageSrcData dmgData)
    {
        switch (dmgData.hpChangeType)
        {
            case (int)RecordDataType.Shoot:     // 遭受子弹攻击
            case (int)RecordDataType.Cannon:    // 遭受高尔夫攻击
             case (int)RecordDataType.Rolling:   // 滚雷攻击
                detail.byattack += dmgData.hpChange;
                break;

            case (int)RecordDataType.Crash:     // 撞击
                detail.bycrash += dmgData.hpChange;
                break;

            case (int)RecordDataType.ModuleDisable: // 模块离线
                detail.bymoduleoffline += dmgData.hpChange;
                break;

            case (int)RecordDataType.FreqOut:      // 热量超过上限离线
                detail.byoverfreq += dmgData.hpChange;
                break;

            case (int)RecordDataType.HeatFadeDamage:   // 热量过高造成衰减掉血
                detail.byoverheat += dmgData.hpChange;
                break;

            case (int)RecordDataType.OverPowerDown:    //功率超过上限
                detail.byoverpower += dmgData.hpChange;
                break;

            case (int)RecordDataType.OverSpeedDown:    // 超速降血
                detail.byoverspeed += dmgData.hpChange;
                break;

            case (int)RecordDataType.Suicide:    // 自杀
                detail.bykill += dmgData.hpChange;
                break;

            case (int)RecordDataType.DmgDecBulletCount:    // 严重犯规，扣除子弹掉血
                detail.bypunish += dmgData.hpChange;
                break;
            
            case (int)RecordDataType.OfflineDown:    //离线
                detail.bywifioffline += dmgData.hpChange;
                break;
        }
    }

}
