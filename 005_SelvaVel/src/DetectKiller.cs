/*
 * Decides which robot killed a given robot, and which robots assisted, by scoring recorded attacks
 * against the damage the dead robot took around its death time. The constructor subscribes to
 * FindKillerComplete. Update waits waitTime, copies the time-windowed damage and attack records
 * out of RecordManager, and queues StartFindKiller on the thread pool. That worker scores each
 * candidate attack with the four WeightFunc_ methods, picks a killer and assists, and posts the
 * result to the Game service. OnFindKillerComplete then reports it, writes a CSV file on the
 * thread pool and destroys this object. When a window is empty, Update reports killer 0 straight
 * away.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

/// <summary>
/// 检测击杀逻辑
/// </summary>
public class DetectKiller : GameServiceObject
{
    RecordManager m_recordMgr = null;
    /// <summary>
    /// Supplies the dead robot's id, used to match the completion event and filter damage, and
    /// hpChangeTime, which centres both gathering windows.
    /// </summary>
    RecordDeathEvent m_deathEvent = null;

    /// <summary>
    /// isStart makes the gathering in Update run at most once; m_curTime sums deltaTime since
    /// construction and is compared with waitTime.
    /// </summary>
    private bool isStart = false;
    private float m_curTime = 0;

    //数据配置------------------------
    private float attack_foreTime;
    /// <summary>
    /// Half-widths of the time windows, in gametime units: damage records are kept from
    /// damage_foreTime before to damage_backTime after the death, and attacks from attack_foreTime
    /// before to attack_backTime after each damage record.
    /// </summary>
    private float attack_backTime;
    private float damage_foreTime;
    private float damage_backTime;
    /// <summary>
    /// Copy of hpChangeTime used as the centre of the widened attack window in FillAtkSrcList.
    /// </summary>
    private float dead_time;
    private float waitTime;

    /// <summary>
    /// Subtracted from every attacker compass reading before it is compared with the computed
    /// bearing in WeightFunc_Angle.
    /// </summary>
    private float world_angle_offset;               //圆心角偏差
    
    private float factor_distance;                  //距离因子
    private float factor_angle;                     //角度因子
    private float factor_bulletType;                //子弹类型因子
    private float factor_bullet2Golf;               //子弹打高尔夫因子
    private float factor_golf2Bullet;               //高尔夫打子弹因子
    /// <summary>
    /// Multiplier applied in WeightFunc_Team when attacker and dead are on the same side.
    /// </summary>
    private float factor_team;                      //打错队伍因子

    /// <summary>
    /// At or above this speed, an attack with hitType 1 against damage of type 2 keeps 0.6 of its
    /// bullet factor; below it, 0.1.
    /// </summary>
    private const float BULLET_THRESHOLD_SPEED = 25f;
    private const float ABOVE_THRESHOLD_BULLET2GOLF_FACTOR = 0.6f;
    private const float UNDER_THRESHOLD_BULLET2GOLF_FACTOR = 0.1f;

    /// <summary>
    /// For hitType 2 against damage of type 1 the split is reversed: 0.1 at or above this speed,
    /// 0.6 below it.
    /// </summary>
    private const float GOLF_THRESHOLD_SPEED = 10f;
    private const float ABOVE_THRESHOLD_GOLF2BULLET_FACTOR = 0.1f;
    private const float UNDER_THRESHOLD_GOLF2BULLET_FACTOR = 0.6f;

    /// <summary>
    /// The angle factor is multiplied by 0.01 when the compass and the bearing to the dead robot
    /// differ by more than 60 degrees either way.
    /// </summary>
    private const float ERROR_ANGLE_FACTOR = 0.01f;
    private const float ANGLE_THRESHOLD_lIMIT = 60.0f;

    /// <summary>
    /// Because this is subtracted, the distance factor peaks (exp(0) = 1) when the flight distance
    /// is 0.3 shorter than the measured distance.
    /// </summary>
    private const float DISTANCE_NORMAL_NOISE = -0.3f;

    /// <summary>
    /// The same delegate instance is kept so RemoveEvent can unsubscribe exactly what AddEvent
    /// registered.
    /// </summary>
    Delegate m_findKillerComplete = null;

    /// <summary>
    /// Reads every config value once, cast to float, and subscribes at once so the result posted by
    /// this object's own worker is received.
    /// </summary>
    public DetectKiller(RecordDeathEvent _deathEvent)
    {
        dead_time                           = _deathEvent.hpChangeTime;
        m_recordMgr                         = RecordManager.Instance;
        m_deathEvent                        = _deathEvent;

        waitTime                            = (float)DetectKillerConfig.Waittime;
        attack_foreTime                     = (float)DetectKillerConfig.AttackForeTime;
        attack_backTime                     = (float)DetectKillerConfig.AttackBackTime;
        damage_foreTime                     = (float)DetectKillerConfig.DamageForeTime;
        damage_backTime                     = (float)DetectKillerConfig.DamageBackTime;
        factor_distance                     = (float)DetectKillerConfig.DistanceFactor;
        factor_angle                        = (float)DetectKillerConfig.AngleFactor;
        factor_bulletType                   = (float)DetectKillerConfig.BulletTypeFactor;
        factor_bullet2Golf                  = (float)DetectKillerConfig.Bullet2GolfFactor;
        factor_golf2Bullet                  = (float)DetectKillerConfig.Golf2BulletFactor;
        factor_team                         = (float)DetectKillerConfig.TeamFactor;
        world_angle_offset                  = (float)MapOffsetConfig.MapOffsetAngle;

        m_findKillerComplete                = new Action<FindKillerCompleteEvent>(OnFindKillerComplete);
        AddEvent(EventDef.FindKillerComplete, m_findKillerComplete);
    }

    private void OnFindKillerComplete(FindKillerCompleteEvent ev)
    {
        // Every live DetectKiller receives every completion event, so only the one for this dead
        // robot continues. The worker stores the id as a byte, so the match holds only while
        // userid is within 0–255.
        if (ev.deadId != m_deathEvent.userid) return;
        
        CompleteKillerReport tProto = (CompleteKillerReport)ev.proto;
        // killer.src.userId is 0 when no opposite-side killer was found; in that case
        // killedByTeammateID carries any same-side killer.
        ReportKillerToGameService(tProto.killerReport.dead.userId, tProto.killerReport.killer.src.userId, tProto.killedByTeammateID, tProto.assistList);

        // File writing is moved off the calling thread; SaveCSV receives the chosen
        // KillDetectReport.
        ThreadPool.QueueUserWorkItem(SaveCSV, tProto.killerReport);

        // Clearing the field stops OnDestroy from removing the subscription a second time.
        RemoveEvent(EventDef.FindKillerComplete, m_findKillerComplete);
        m_findKillerComplete = null;

        ServiceObject.Destroy(this);
    }

    public override void OnDestroy()
    {
        // Covers destruction before completion, such as the early exits in Update, which destroy
        // without unsubscribing.
        if (m_findKillerComplete != null)
        {
            RemoveEvent(EventDef.FindKillerComplete, m_findKillerComplete);
            m_findKillerComplete = null;
        }
        base.OnDestroy();
    }

    public override void Update()
    {
        m_curTime += GameService.deltaTime;
        // Runs once, on the first Update after more than waitTime has accumulated.
        if (m_curTime > waitTime && !isStart)
        {
            KillDetectSrcData tData = new KillDetectSrcData();
            tData.dmgList = new List<DamageSrcData>();

            FillDmgSrcList(m_deathEvent, ref tData.dmgList);

            // No bullet damage on the dead robot inside the window: the death is reported with
            // killer 0, and the CSV holds only the dead id.
            if (tData.dmgList.Count == 0)
            {
                ReportKillerToGameService(m_deathEvent.userid, 0, 0, new List<int>());

                KillDetectReport newReport = new KillDetectReport();
                newReport.dead = new DamageSrcData();
                newReport.dead.userId = m_deathEvent.userid;
                ThreadPool.QueueUserWorkItem(SaveCSV, newReport);

                ServiceObject.Destroy(this);
                return;
            }

            Shell.LogInfo_Debug(LogType.Log_Other, 0, "击杀检测受击源长度{0}", tData.dmgList.Count);
            FillAtkSrcList(ref tData);

            // No attacks inside the widened window: again killer 0, and the CSV's dead row comes
            // from the first damage record.
            if (tData.attackList.Count == 0)
            {
                ReportKillerToGameService(m_deathEvent.userid, 0, 0, new List<int>());

                KillDetectReport newReport = new KillDetectReport();
                newReport.dead = tData.dmgList[0];
                ThreadPool.QueueUserWorkItem(SaveCSV, newReport);

                ServiceObject.Destroy(this);
                return;
            }

            Shell.LogInfo_Debug(LogType.Log_Other, 0, "击杀检测攻击源长度{0}", tData.attackList.Count);

            // The worker gets lists newly built here, so records added to RecordManager later do
            // not change its input. isStart is set afterwards so Update never queues a second run.
            ThreadPool.QueueUserWorkItem(StartFindKiller, tData);

            isStart = true;
        }
    }

    /// <summary>
    /// Runs on a pool thread. Pass one picks a best attack for each damage record; pass two turns
    /// those picks into one killer, a teammate killer and assists.
    /// </summary>
    private void StartFindKiller(object _srcCheckData)
    {
        KillDetectSrcData _srcData  = (KillDetectSrcData)_srcCheckData;
        List<KillDetectReport> disList      = new List<KillDetectReport>();
        CompleteKillerReport completeReport = new CompleteKillerReport();

        float biggest_att           = 0f;
        int biggest_ID              = 0;

        for (int i = 0; i < _srcData.dmgList.Count; i++)
        {
            int index_att           = 0;
            float case_att          = 0f;

            disList.Add(new KillDetectReport());
            disList[i].dead = _srcData.dmgList[i];

            if (disList[i].dead.gametime > biggest_att)
            {
                biggest_att         = disList[i].dead.gametime;
                biggest_ID          = i;
            }

            disList[i].potentials   = new List<AttackResult>();

            for (int j = 0; j < _srcData.attackList.Count; j++)
            {
                // Example: damage at 50 with attack_foreTime 1 and attack_backTime 0.5 keeps only
                // attacks stamped from 49 to 50.5.
                if (_srcData.attackList[j].gametime > _srcData.dmgList[i].gametime + attack_backTime)
                    continue;

                if (_srcData.attackList[j].gametime < _srcData.dmgList[i].gametime - attack_foreTime)
                    continue;

                AttackResult tAttackResult      = new AttackResult();
                tAttackResult.src               = _srcData.attackList[j];
                // All four factors start at 1 because each WeightFunc_ multiplies into them.
                tAttackResult.weight.factorDistance   = 1;
                tAttackResult.weight.factorAngle      = 1;
                tAttackResult.weight.factorBulletType = 1;
                tAttackResult.weight.factorTeam       = 1;

                CalculateWeight(disList[i].dead, ref tAttackResult);

                // The comparison is strict and case_att starts at 0, so on ties the earlier
                // candidate wins, and if every total is 0 the first candidate is picked.
                if (tAttackResult.weight.total > case_att)
                {
                    index_att       = disList[i].potentials.Count;
                    case_att        = tAttackResult.weight.total;
                }

                disList[i].potentials.Add(tAttackResult);
            }

            // A damage record with no candidate gets a killer with userId 0, which both later
            // passes skip.
            if (disList[i].potentials.Count == 0)
            {
                disList[i].killer           = new AttackResult();
                disList[i].killer.src.userId = 0;
            }
            else
            {
                disList[i].killer           = disList[i].potentials[index_att];
            }
        }
        
        completeReport.pairedAttacker       = new List<PairedShoot>();

        int index_datt                      = 0;
        // Walks damage records in dmgList order, which is the reverse of the record list because
        // FillDmgSrcList reads it from the end. The first record whose killer is on the opposite
        // side decides the killer.
        for (int i = 0; i < disList.Count; i++)
        {
            if (disList[i].killer.src.userId == 0)
                continue;
 
            PairedShoot killer              = new PairedShoot();
            killer.attacker                 = disList[i].killer.src;
            killer.weight                   = disList[i].killer.weight;
            killer.victim                   = disList[i].dead;
            completeReport.pairedAttacker.Add(killer);
            

            // Ids 101 and up form one side and ids 10 and below the other. Example: killer 3 and
            // dead 102 are opposing, so 3 becomes the killer; killer 4 and dead 2 only set
            // killedByTeammateID, and a later one overwrites it.
            if ((disList[i].killer.src.userId >= 101 && disList[i].dead.userId >= 101) || 
                (disList[i].killer.src.userId <= 10 && disList[i].dead.userId <= 10))
            {
                //友军误伤
                completeReport.killedByTeammateID   = disList[i].killer.src.userId;
                continue;
            }
            else
            {
                completeReport.killerReport    = disList[i];
                index_datt                      = disList[i].killer.src.userId;
                break;
            }
        }
        // No opposite-side killer among the records: the report falls back to the first damage
        // record and a killer id of 0.
        if (completeReport.killerReport == null)
        {
            completeReport.killerReport = new KillDetectReport();
            completeReport.killerReport.dead = _srcData.dmgList[0];
            completeReport.killerReport.potentials = new List<AttackResult>();
            completeReport.killerReport.dead.userId = _srcData.dmgList[0].userId;
            completeReport.killerReport.killer.src.userId = 0;

            index_datt = 0;
        }

        List<int> tmpAssistList = new List<int>();
        // Assists are the opposite-side killers of the other damage records, minus the chosen
        // killer's id. Example: killers 103, 105, 103, 4 for dead 2 give killer 103, and 4 is
        // same-side, so the assists are [105].
        for (int i = 0; i < disList.Count; i++)
        {
            if (disList[i].killer.src.userId == 0)
                continue;

            if ((disList[i].killer.src.userId >= 101 && disList[i].dead.userId >= 101) || 
                (disList[i].killer.src.userId <= 10  && disList[i].dead.userId <= 10))
                    continue;

            if (disList[i].killer.src.userId == index_datt)
                continue;

            tmpAssistList.Add(disList[i].killer.src.userId);
        }
        // 助攻者可以有多个

        tmpAssistList = tmpAssistList.Distinct().ToList();
        completeReport.assistList = tmpAssistList;

        FindKillerCompleteEvent ev = new FindKillerCompleteEvent();
        ev.proto                        = completeReport;
        // Posting to the Game service makes OnFindKillerComplete run there rather than on this
        // pool thread.
        ev.deadId                       = (byte)m_deathEvent.userid;
        PostEvent(ServiceID.Game, ev);
    }

    private void CalculateWeight(DamageSrcData dead, ref AttackResult atkResult)
    {
        WeightFunc_Distance(dead, ref atkResult);
        WeightFunc_Angle(dead, ref atkResult);
        WeightFunc_Bullet(dead, ref atkResult);
        WeightFunc_Team(dead, ref atkResult);

        // Example: distance 0.449, angle 1, bullet 0.6 and team 1 give 100 × 0.449 × 0.6 = 26.94.
        atkResult.weight.total = 100f * atkResult.weight.factorAngle * atkResult.weight.factorDistance * atkResult.weight.factorBulletType * atkResult.weight.factorTeam;
    }

    private void WeightFunc_Distance(DamageSrcData dead, ref AttackResult atkResult)
    {
        float die_t             = dead.gametime;
        // The distance the shot could have travelled, from its speed and the time between the
        // attack and the damage.
        float dis_runway        = atkResult.src.speed * (die_t - atkResult.src.gametime);

        // Negative only when the attack is stamped after the damage (for a positive speed); such
        // candidates lose 90% before the distance match.
        if (dis_runway < 0)
        {
            atkResult.weight.factorDistance *= 0.1f;
        }

        float tmp               = (float)Math.Sqrt(Math.Pow(atkResult.src.x - dead.gps.x, 2) + Math.Pow(atkResult.src.y - dead.gps.y, 2));
        // Example: speed 25 over 0.2 gives 5; measured distance 4.5 gives dif = |5 − 4.5 + 0.3| =
        // 0.8, so the factor is multiplied by exp(−0.8) ≈ 0.449.
        float dif               = Math.Abs(dis_runway - tmp - DISTANCE_NORMAL_NOISE);

        atkResult.weight.factorDistance *= (float)Math.Exp(-dif);
    }
    private void WeightFunc_Angle(DamageSrcData dead, ref AttackResult atkResult)
    {
        float die_x             = dead.gps.x;
        float die_y             = dead.gps.y;

        float att_x             = atkResult.src.x;
        float att_y             = atkResult.src.y;

        // Builds the bearing from attacker to dead, measured clockwise from +y. Dead straight
        // along +y: acos(0) = 90, kept positive, then 90 − 90 = 0. Along +x: acos(1) = 0, and the
        // y difference is 0, so it is negated to −0, giving 90. If both points coincide the result
        // is NaN, so no NaN comparison below is true and the angle factor stays 1.
        float robot_angle       = (float)((Math.Acos((die_x - att_x) / Math.Sqrt( (att_x - die_x) * (att_x - die_x) + (att_y - die_y) * (att_y - die_y) ))) / Math.PI * 180);

        if (die_y - att_y <= 0)
        {
            robot_angle         = -robot_angle;
        }

        robot_angle             = 90 - robot_angle;

        // Brings the bearing into 0–360; 360 itself is left unchanged.
        while (robot_angle > 360)
        {
            robot_angle -= 360;
        }
        while (robot_angle < 0)
        {
            robot_angle += 360;
        }

        float world_angle       = atkResult.src.compass - world_angle_offset;
        while (world_angle > 360)
        {
            world_angle         -= 360;
        }
        while (world_angle < 0)
        {
            world_angle         += 360;
        }

        // Example: bearing 350 and compass 20 give 20 − 350 = −330, which becomes 30. Since 30 is
        // not over 60, there is no penalty.
        float angle_dis         = world_angle - robot_angle;
        while (angle_dis > 360)
        {
            angle_dis           -= 360;
        }
        while (angle_dis < 0)
        {
            angle_dis           += 360;
        }

        if ((Math.Abs(angle_dis) > ANGLE_THRESHOLD_lIMIT) && (Math.Abs(360 - angle_dis) > ANGLE_THRESHOLD_lIMIT))
        {
            atkResult.weight.factorAngle *= ERROR_ANGLE_FACTOR;
        }
    }

    private void WeightFunc_Bullet(DamageSrcData dead, ref AttackResult atkResult)
    {
        // The same type on both sides uses the configured factor. Mixed types 1 and 2 are split by
        // speed, and any other combination leaves the factor at 1.
        if (dead.hpChangeType == atkResult.src.hitType)
        {
            atkResult.weight.factorBulletType *= factor_bulletType;
        }
        else
        {
            if ((dead.hpChangeType == 2) && (atkResult.src.hitType == 1) && (atkResult.src.speed >= BULLET_THRESHOLD_SPEED))
            {
                atkResult.weight.factorBulletType *= ABOVE_THRESHOLD_BULLET2GOLF_FACTOR;
            }
            else if ((dead.hpChangeType == 2) && (atkResult.src.hitType == 1) && (atkResult.src.speed < BULLET_THRESHOLD_SPEED))
            {
                atkResult.weight.factorBulletType *= UNDER_THRESHOLD_BULLET2GOLF_FACTOR;
            }
            else if ((dead.hpChangeType == 1) && (atkResult.src.hitType == 2) && (atkResult.src.speed >= GOLF_THRESHOLD_SPEED))
            {
                atkResult.weight.factorBulletType *= ABOVE_THRESHOLD_GOLF2BULLET_FACTOR;
            }
            else if ((dead.hpChangeType == 1) && (atkResult.src.hitType == 2) && (atkResult.src.speed < GOLF_THRESHOLD_SPEED))
            {
                atkResult.weight.factorBulletType *= UNDER_THRESHOLD_GOLF2BULLET_FACTOR;
            }
        }
    }

    private void WeightFunc_Team(DamageSrcData dead, ref AttackResult atkResult)
    {
        // Same side means both ids are 101 or above, or both are 10 or below; ids 11–100 never
        // count as same side.
        if ((dead.userId >= 101 && atkResult.src.userId >= 101) || (dead.userId <= 10 && atkResult.src.userId <= 10))
        {
            atkResult.weight.factorTeam *= factor_team;
        }
    }

    /// <summary>
    /// Logs a readable line and sends RobotDeathKillerNotifyEvent; originMurderId and
    /// finalmurdererId both carry murdererid.
    /// </summary>
    private void ReportKillerToGameService(int deathid, int murdererid, int teammate_killer_id, List<int> assistList)
    {
        int originId = murdererid;
        string strAssistText = $"Robot{murdererid}杀死了Robot{deathid}";
        if (assistList != null)
        {
            if (assistList.Count != 0)
            {
                strAssistText += ", 助攻者为";
                for (int i = 0; i < assistList.Count; i++)
                {
                    strAssistText += "机器人" + assistList[i];
                }
            }
        }

        // The actual teammate killer is appended only when no opposite-side killer was found.
        if ((murdererid == 0) && (teammate_killer_id != 0))
            strAssistText              +=$"实际击杀者为Robot{teammate_killer_id}";

        Shell.LogSuc_Game(LogType.Log_Other, 0, strAssistText);

        RobotDeathKillerNotifyEvent ev = new RobotDeathKillerNotifyEvent(murdererid);
        ev.deathRtId = deathid;
        ev.originMurderId = originId;
        ev.finalmurdererId = murdererid;
        ev.assistId = assistList;
        
        SendEvent(ev);
    }

    private void FillDmgSrcList(RecordDeathEvent ev, ref List<DamageSrcData> dmgList)
    {
        float tHpChangeTime             = ev.hpChangeTime;
        List<DamageSrcData> tmpDmgList  = m_recordMgr.m_recordData.dmgSrcList;
        int listCount                   = tmpDmgList.Count;
        // Reads the shared list from its end, so dmgList comes out in reverse record order.
        for (int tmpIndex = listCount - 1; tmpIndex >= 0; --tmpIndex)
        {
            if (tmpDmgList[tmpIndex].gametime > tHpChangeTime + damage_backTime)
                continue;

            if (tmpDmgList[tmpIndex].gametime < tHpChangeTime - damage_foreTime)
                continue;

            DamageSrcData dmg = tmpDmgList[tmpIndex];
            if (dmg.userId != ev.userid)
                continue;

            // Only small- and big-bullet damage on the dead robot inside the death window is kept.
            if (dmg.hpChangeType != (int)PunishmentDef.typeSmallBullet &&
                dmg.hpChangeType != (int)PunishmentDef.typeBigBullet)
                continue;

            dmgList.Add(dmg);
        }
    }

    private void FillAtkSrcList(ref KillDetectSrcData srcData)
    {
        srcData.attackList              = new List<AttackSrcData>();
        List<AttackSrcData> tmpAtkList  = m_recordMgr.m_recordData.atkSrcList;
        int listCount                   = tmpAtkList.Count;
        for (int tmpIndex = listCount - 1; tmpIndex >= 0; --tmpIndex)
        {
            // The window is widened by both attack offsets, so it holds every attack that any kept
            // damage record's window could need. Example: death at 100 with damage_foreTime 2 and
            // attack_foreTime 1 gives a lower bound of 97.
            if (tmpAtkList[tmpIndex].gametime > dead_time + damage_backTime + attack_backTime)
                continue;

            if (tmpAtkList[tmpIndex].gametime < dead_time - damage_foreTime - attack_foreTime)
                continue;

            srcData.attackList.Add(tmpAtkList[tmpIndex]);
        }
    }

    private void SaveCSV(Object _data)
    {
        if (_data == null) return;
        
        KillDetectReport reportData        = (KillDetectReport)_data;
        if (reportData == null)
            return;

        // One file per call, named from the dead robot and the game; the folders are created if
        // missing.
        string documentPath     = GetDocumentPath(reportData.dead.userId, reportData.dead.gameID);

        FileStream fsRed        = null;
        StreamWriter fsTxtRed   = null;

        try
        {
            // FileMode.Create overwrites a file of the same name, such as a second report for the
            // same robot within the same second.
            fsRed               = new FileStream(documentPath, FileMode.Create, FileAccess.Write);
            fsTxtRed            = new StreamWriter(fsRed, Encoding.UTF8);

            fsTxtRed.WriteLine(GetTitle1());

            if (reportData.dead != null)
            {
                fsTxtRed.WriteLine(GetText(reportData.dead));
            }

            fsTxtRed.WriteLine(GetTitle2());

            // Every candidate is written with the 助攻者 label, including the one chosen as killer.
            fsTxtRed.WriteLine(GetText(reportData.killer,"击杀者"));
            if(reportData.potentials != null)
            {
                for (int i = 0; i < reportData.potentials.Count; i++)
                {
                    fsTxtRed.WriteLine(GetText(reportData.potentials[i],"助攻者"));
                }
            }
        }
        catch (Exception ex)
        {
            // Any IO error is printed and swallowed, so a failed write never reaches the thread
            // pool.
            Utility.PrintException(ex);
        }
        finally
        {
            // The writer is closed before the stream, so its buffered text is flushed first.
            if (fsTxtRed != null) fsTxtRed.Close();
            if (fsRed != null) fsRed.Close();
        }
    }

    /// <summary>
    /// The nine columns line up with GetText(DamageSrcData).
    /// </summary>
    private string GetTitle1()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("类型");
        sb.Append(",");
        sb.Append("ID");
        sb.Append(",");
        sb.Append("比赛时间");
        sb.Append(",");
        sb.Append("受击类型");
        sb.Append(",");
        sb.Append("受击方向");
        sb.Append(",");
        sb.Append("扣血值");
        sb.Append(",");
        sb.Append("X");
        sb.Append(",");
        sb.Append("Y");
        sb.Append(",");
        sb.Append("Yaw");

        return sb.ToString();
    }

    /// <summary>
    /// The fourteen columns line up with GetText(AttackResult), which writes a blank under "-".
    /// </summary>
    private string GetTitle2()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("类型");
        sb.Append(",");
        sb.Append("ID");
        sb.Append(",");
        sb.Append("比赛时间");
        sb.Append(",");
        sb.Append("子弹类型");
        sb.Append(",");
        sb.Append("子弹速度");
        sb.Append(",");
        sb.Append("-");
        sb.Append(",");
        sb.Append("X");
        sb.Append(",");
        sb.Append("Y");
        sb.Append(",");
        sb.Append("Yaw");
        sb.Append(",");
        sb.Append("距离权重");
        sb.Append(",");
        sb.Append("角度权重");
        sb.Append(",");
        sb.Append("攻击类型权重");
        sb.Append(",");
        sb.Append("队伍权重");
        sb.Append(",");
        sb.Append("总权重");

        return sb.ToString();
    }

    private string GetText(DamageSrcData _data)
    {
        StringBuilder sb    = new StringBuilder();
        sb.Append("死者");
        sb.Append(",");
        sb.Append(_data.userId);
        sb.Append(",");
        sb.Append(_data.gametime);
        sb.Append(",");
        sb.Append(GetbHitString(_data.hpChangeType));
        sb.Append(",");
        sb.Append(_data.dir);
        sb.Append(",");
        sb.Append(_data.hpChange);
        sb.Append(",");
        sb.Append(_data.gps.x);
        sb.Append(",");
        sb.Append(_data.gps.y);
        sb.Append(",");
        sb.Append(_data.gps.yaw);

        return sb.ToString();
    }

    private string GetText(AttackResult _data,string killerIdentity)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(killerIdentity);
        sb.Append(",");
        sb.Append(_data.src.userId);
        sb.Append(",");
        sb.Append(_data.src.gametime);
        sb.Append(",");
        sb.Append(GetHitString(_data.src.hitType));
        sb.Append(",");
        sb.Append(_data.src.speed);
        sb.Append(",");
        sb.Append(" ");
        sb.Append(",");
        sb.Append(_data.src.x);
        sb.Append(",");
        sb.Append(_data.src.y);
        sb.Append(",");
        sb.Append(_data.src.compass);
        sb.Append(",");
        sb.Append(_data.weight.factorDistance);
        sb.Append(",");
        sb.Append(_data.weight.factorAngle);
        sb.Append(",");
        sb.Append(_data.weight.factorBulletType);
        sb.Append(",");
        sb.Append(_data.weight.factorTeam);
        sb.Append(",");
        sb.Append(_data.weight.total);

        return sb.ToString();
    }

    /// <summary>
    /// Covers only the attack-side types; other values read 未知.
    /// </summary>
    private string GetHitString(int typeID)
    {
        if (typeID == (int)PunishmentDef.typeSmallBullet)
            return "小子弹";
        else if (typeID == (int)PunishmentDef.typeCrash)
            return "碰撞";
        else if (typeID == (int)PunishmentDef.typeBigBullet)
            return "高尔夫";
        else if (typeID == (int)PunishmentDef.typeDart)
            return "飞镖";
        else
            return "未知";
    }

    /// <summary>
    /// Covers the wider set of damage-side types; unlisted values read 未知.
    /// </summary>
    private string GetbHitString(int typeID)
    {
        switch (typeID)
        {
            case (int)PunishmentDef.typeSmallBullet:
                return "小子弹";
            case (int)PunishmentDef.typeBigBullet:
                return "高尔夫";
            case (int)PunishmentDef.typeCrash:
                return "撞击";
            case (int)PunishmentDef.typeOverPower:
                return "超功率";
            case (int)PunishmentDef.typeOverFrequency:
                return "超频";
            case (int)PunishmentDef.typeOverSpeed:
                return "超速";
            case (int)PunishmentDef.typeOverHeat:
                return "超热量";
            case (int)PunishmentDef.typeDevConnetionLost:
                return "模块离线";
            case (int)PunishmentDef.typeWiFiLost:
                return "WIFI离线";
            case (int)PunishmentDef.typeGameOver:
                return "服务器杀死";
            default:
                return "未知";
        }
    }

    private string GetDocumentPath(int die_robotid,long gameID)
    {
        // Files go under the desktop, in 击杀检测数据, then one folder per game id.
        string root = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
        string floder = Path.Combine(root, "击杀检测数据");
        string floder2  = Path.Combine(floder, "比赛ID" + gameID);
        string file     = Path.Combine(floder2, die_robotid + "号机器人死亡信息" + GetNowTime() + ".csv");

        if (!Directory.Exists(floder)) Directory.CreateDirectory(floder);
        if (!Directory.Exists(floder2)) Directory.CreateDirectory(floder2);

        return file;
    }

    private string GetNowTime()
    {
        int year    = DateTime.Now.Year;
        int month   = DateTime.Now.Month;
        int day     = DateTime.Now.Day;

        int hour    = DateTime.Now.Hour;
        int minute  = DateTime.Now.Minute;
        int second  = DateTime.Now.Second;

        // Builds a local-time stamp with year, month, day, hour, minute and second; every field
        // after the year is zero-padded to two digits.
        string strDateTime = string.Format("{0}年{1:D2}月{2:D2}日{3:D2}时{4:D2}分{5:D2}秒", year, month, day, hour, minute, second);

        return strDateTime;
    }
}
