/*
 * Works out which robot caused one recorded HP change and reports it to the game service. The
 * constructor copies time windows and factors from DetectKillerConfig and registers for
 * FindAttackerComplete. StartFindAttacker gathers recorded attack sources near the event time,
 * scores each against the hit by range, height, aim, projectile type and team, and takes the
 * heaviest enemy, or the heaviest teammate when no enemy qualifies. The chosen pair goes into
 * shared per-victim lists and its attackID is flagged so later searches skip it; on a death,
 * assists come from the snapshot list, which is then cleared. OnFindAttackerComplete reports, logs
 * to attackLogData and destroys the instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class DetectAttacker:GameServiceObject {
    // 受击检查时间
    private float attack_foreTime;
    /// <summary>
    /// With attack_foreTime, bounds how long before (fore) or after (back) the hit an attack may be
    /// recorded and still match; the damage pair widens the outer window FillAtkSrcList uses around
    /// dead_time.
    /// </summary>
    private float attack_backTime;
    private float damage_foreTime;
    private float damage_backTime;
    /// <summary>
    /// Time of the HP change this instance explains; the centre of the FillAtkSrcList window.
    /// </summary>
    private float dead_time;
    private float waitTime;

    // 世界坐标系转换
    private float world_angle_offset;

    // 候选攻击策略系数
    private float factor_distance;
    private float factor_angle;
    /// <summary>
    /// Multiplied in when the hit type equals the source's hitType.
    /// </summary>
    private float factor_bulletType;
    private float factor_bullet2Golf;
    private float factor_golf2Bullet;
    /// <summary>
    /// Multiplied in when victim and source ids fall in the same id range, as tested in
    /// WeightFunc_Team.
    /// </summary>
    private float factor_team;

    //子弹速度大于此值乘上系数factor_bullet2Golf和系数factor_golf2Bullet，否则乘上另一组
    private const float BULLET_THRESHOLD_SPEED=25;

    /// <summary>
    /// Factor for a Shoot hit matched to a Cannon source at or above BULLET_THRESHOLD_SPEED; the
    /// UNDER value applies below that speed.
    /// </summary>
    private const float ABOVE_THRESHOLD_BULLET2GOLF_FACTOR = 0.6f;
    private const float UNDER_THRESHOLD_BULLET2GOLF_FACTOR = 0.1f;
    //高尔夫球速度大于此值乘上系数factor_golf2Bullet，否则乘上另一组
    private const float GOLF_THRESHOLD_SPEED=10;

    /// <summary>
    /// Factor for a Cannon hit matched to a Shoot source at or above GOLF_THRESHOLD_SPEED; the
    /// UNDER value applies below that speed.
    /// </summary>
    private const float ABOVE_THRESHOLD_GOLF2BULLET_FACTOR = 0.1f;
    private const float UNDER_THRESHOLD_GOLF2BULLET_FACTOR = 0.6f;
    //需调整的值
    //防止乘上0的系数，此值保证乘上的值不是0，需调整的值
    private const float ERROR_ANGLE_FACTOR=0.01f;
    /// <summary>
    /// Largest difference in degrees, either way, between gun yaw and the bearing to the victim
    /// before factorAngle is cut to ERROR_ANGLE_FACTOR.
    /// </summary>
    private const float ANGLE_THRESHOLD_lIMIT=60;
    /// <summary>
    /// Subtracted inside both distance errors, so a prediction 0.3 shorter than the measured value
    /// scores as exact.
    /// </summary>
    private const float DISTANCE_NORMAL_NOISE = -0.3f;
    /// <summary>
    /// Used in the projectile flight equations of WeightFunc_Distance.
    /// </summary>
    private const float GRAVITATIONAL_ACCELERATION = 9.8f;
    //需调整的值

    //锁对象
    static object lockObj=new object();
    /// <summary>
    /// Static, so every instance locks on the same objects: lockObj guards the per-victim pair
    /// lists and lockatkId guards the attackIdFlag table.
    /// </summary>
    static object lockatkId = new object();

    // 本地缓存
    RecordManager m_recordMgr=null;
    /// <summary>
    /// The HP change being explained; its userid filters FindAttackerComplete events and is
    /// reported as the victim.
    /// </summary>
    HPChangedRecordEvent m_ackEvent;

    /// <summary>
    /// Chooses the death path, with assists, over the plain damage report.
    /// </summary>
    bool isDead = false;

    #region 过程状态
    private float m_curTime = 0;
    //寻找击杀者已完成
    System.Delegate m_findKillerComplete = null;
    #endregion

    /// <summary>
    /// Config values are copied into fields here, so a search keeps the values read at
    /// construction. The handler registered at the end is removed again in OnFindAttackerComplete.
    /// </summary>
    public DetectAttacker(HPChangedRecordEvent _deathEvent) {
        dead_time=_deathEvent.hpChangeTime;

        m_recordMgr=RecordManager.Instance;

        m_ackEvent=_deathEvent;
        
        waitTime=DetectKillerConfig.Waittime;
        attack_foreTime=DetectKillerConfig.AttackForeTime;
        attack_backTime=DetectKillerConfig.AttackBackTime;
        damage_foreTime=DetectKillerConfig.DamageForeTime;
        damage_backTime=DetectKillerConfig.DamageBackTime;
        // 攻击系数
        factor_distance=DetectKillerConfig.DistanceFactor;
        factor_angle=DetectKillerConfig.AngleFactor;
        factor_bulletType=DetectKillerConfig.BulletTypeFactor;
        factor_bullet2Golf=DetectKillerConfig.Bullet2GolfFactor;
        factor_golf2Bullet=DetectKillerConfig.Golf2BulletFactor;
        factor_team=DetectKillerConfig.TeamFactor;
        // 世界坐标系
        world_angle_offset=MapOffsetConfig.MapOffsetAngle;

        AddEvent(EventDef.FindAttackerComplete,new Action<FindAttackerCompleteEvent>(OnFindAttackerComplete));
    }

    /// <summary>
    /// Ignores completions for other victims. A new delegate for the same method and instance
    /// compares equal to the registered one, so the RemoveEvent below drops the registration.
    /// </summary>
    private void OnFindAttackerComplete(FindAttackerCompleteEvent ev){
        if(ev.deadId!=m_ackEvent.userid)
            return;

        CompleteAttackerReport completeAttackerReport=(CompleteAttackerReport)ev.proto;
        // Passes the victim id from the damage data and the chosen attacker's id; an attacker id
        // of 0 means none was found.
        ReportKillerToGameService(completeAttackerReport.Isdead, completeAttackerReport.attackerReport.dmgData.userId, completeAttackerReport.attackerReport.attacker.src.userId, completeAttackerReport.attackedByTeammateID, completeAttackerReport.assistList, completeAttackerReport.attackerReport.dmgData);

        // Keeps the full report, all enemy candidates included, in the attack log queue.
        m_recordMgr.m_recordData.attackLogData.Enqueue(completeAttackerReport.attackerReport);

        RemoveEvent(EventDef.FindAttackerComplete,new Action<FindAttackerCompleteEvent>(OnFindAttackerComplete));
        m_findKillerComplete=null;
        
        ServiceObject.Destroy(this);
    }

    public override void OnDestroy() {
        // Unregisters a stored FindKillerComplete handler if one is held, before the base cleanup.
        if(m_findKillerComplete!=null){
             RemoveEvent(EventDef.FindKillerComplete,m_findKillerComplete);
             m_findKillerComplete=null;
        }
        base.OnDestroy();
    }

    /// <summary>
    /// 开启检测
    /// </summary>
    /// <param name="DmgData"></param>
    /// <param name="ev"></param>
    public void StartFindAttacker(DamageSrcData DmgData, HPChangedRecordEvent ev) {
        // mainType 3 sets isDead, which later selects the assist list and the death notice.
        if(ev.mainType==3) isDead=true;

        AttackDetectSrcData Data = new AttackDetectSrcData();
        Data.dmgData=DmgData;
        // Candidates come from the recorded attack sources near dead_time, newest first, with
        // already attributed attacks left out.
        FillAtkSrcList(ref Data);

        // 无攻击者. 可能是自杀、撞臂等
        if (!(Data.attackList.Count != 0 && DmgData != null)
            || !(ev.hpchangeType == (int)RecordDataType.Shoot || ev.hpchangeType == (int)RecordDataType.Cannon))
        {
            // Reached when no candidate was gathered, DmgData is null, or the hit was neither
            // Shoot nor Cannon. The change is reported with killer 0, no teammate and an empty
            // assist list, a report holding only the damage data is logged, and the instance is
            // destroyed without any weighting.
            Shell.LogInfo_Debug(LogType.Log_Other, 0, "无受击者,也无击杀者");
            ReportKillerToGameService(isDead, m_ackEvent.userid, 0, 0, new List<int>(), DmgData);
            AttackDetectReport attackerReport =new AttackDetectReport();
            attackerReport.dmgData=Data.dmgData;
            m_recordMgr.m_recordData.attackLogData.Enqueue(attackerReport);
            ServiceObject.Destroy(this);
        }
        else
            StartFindAttacker((object)Data);
    }

    /// <summary>
    /// Runs synchronously and ends by calling OnFindAttackerComplete itself rather than waiting for
    /// an event.
    /// </summary>
    private void StartFindAttacker(object _srcCheckData) {

        AttackDetectSrcData srcCheckData = (AttackDetectSrcData)_srcCheckData;
        AttackDetectReport attackerReport =new AttackDetectReport();

        CompleteAttackerReport completeAttackerReport=new CompleteAttackerReport();

        // 找到权重最大的点
        // 敌攻击权值
        int maxEnemyIndex = 0;
        // Weights start at 0 and only a strictly larger total replaces the best. If every enemy
        // scores 0, the index stays 0 and the first enemy is chosen; ties keep the earlier
        // candidate.
        float maxEnemyWeight = 0;
        //己方攻击权值
        int maxTeamormateIndex = 0;
        float maxTeammateWeight = 0;

        // Same-team candidates are kept apart and only used when no enemy candidate remains.
        List<AttackResult> teammateAttack=new List<AttackResult>();

        attackerReport.dmgData=srcCheckData.dmgData;

        attackerReport.potentials=new List<AttackResult>();

        for (int attackListIndex = 0; attackListIndex < srcCheckData.attackList.Count; attackListIndex++) {

            // A second, narrower window around this hit's own gametime: a hit at 10.0 with
            // attack_foreTime 0.5 and attack_backTime 0.2 keeps sources from 9.5 to 10.2
            // inclusive.
            if (srcCheckData.attackList[attackListIndex].gametime > srcCheckData.dmgData.gametime + attack_backTime)
            {
                continue;
            }

            else if (srcCheckData.attackList[attackListIndex].gametime < srcCheckData.dmgData.gametime - attack_foreTime)
            {
                continue;
            }

            // A robot's own attack is never a candidate for its own damage.
            if (srcCheckData.attackList[attackListIndex].userId == attackerReport.dmgData.userId)
            {
                continue;
            }

            AttackResult atkResult = new AttackResult();

            atkResult.src = srcCheckData.attackList[attackListIndex];
            atkResult.weight = new AttackerWeightData();
            // Every factor starts at 1, and each weight function then multiplies its own factor.
            atkResult.weight.factorDistance = 1;
            atkResult.weight.factorVerticalDistance = 1;
            atkResult.weight.factorAngle = 1;
            atkResult.weight.factorBulletType = 1;
            atkResult.weight.factorTeam = 1;
            CalculateWeight(attackerReport.dmgData, ref atkResult);//计算出这个子弹、攻击与被击之后的权重
            // Sides are split here by RobotManager.GetTeamId; the weighting's team factor uses raw
            // id ranges instead.
            if (RobotManager.GetTeamId(attackerReport.dmgData.userId) == RobotManager.GetTeamId(srcCheckData.attackList[attackListIndex].userId)){
                if (atkResult.weight.total > maxTeammateWeight){
                    // The index is taken before Add, so it points at the entry about to be
                    // appended.
                    maxTeamormateIndex = teammateAttack.Count;
                    maxTeammateWeight = atkResult.weight.total;
                }
                teammateAttack.Add(atkResult);
            }
            else{
                // 找最大权值
                if (atkResult.weight.total > maxEnemyWeight){
                    maxEnemyIndex = attackerReport.potentials.Count;
                    maxEnemyWeight = atkResult.weight.total;
                }

                attackerReport.potentials.Add(atkResult);
            }
            
        }

        // 没找到
        if(attackerReport.potentials.Count == 0){
            // Fallback when no enemy source matched: the heaviest teammate source becomes the
            // attacker and its id is stored as attackedByTeammateID. With no teammate either, an
            // empty result with attacker id 0 is used.
            attackerReport.attacker = new AttackResult();

            if (teammateAttack.Count != 0){
                completeAttackerReport.attackedByTeammateID=teammateAttack[maxTeamormateIndex].src.userId;
                attackerReport.attacker=teammateAttack[maxTeamormateIndex];
                Shell.LogInfo_Debug(LogType.Log_Other, 0, "敌方攻击匹配列表为空，是己方攻击");
            }
            else{
                attackerReport.attacker.src.userId = 0;
                Shell.LogInfo_Debug(LogType.Log_Other, 0, "攻击匹配列表为空");
            }
        }else{
            attackerReport.attacker = attackerReport.potentials[maxEnemyIndex];
        }
        completeAttackerReport.pairedAttacker =new PairedShoot();

        // Pairs the chosen source and its weights with the victim's damage data; this pair feeds
        // the shared lists and the assist search.
        PairedShoot pairedAttacker =new PairedShoot();
        pairedAttacker.attacker=attackerReport.attacker.src;
        pairedAttacker.weight=attackerReport.attacker.weight;
        pairedAttacker.victim=attackerReport.dmgData;

        completeAttackerReport.pairedAttacker =pairedAttacker;

        completeAttackerReport.attackerReport=attackerReport;

        // Zero when nothing matched; also used below to keep the killer out of the assist list.
        int killerId = attackerReport.attacker.src.userId;
        
          //检查填入数据是否完整
        if(completeAttackerReport.attackerReport==null){
            completeAttackerReport.attackerReport=new AttackDetectReport();
            completeAttackerReport.attackerReport.dmgData=srcCheckData.dmgData;
            completeAttackerReport.attackerReport.potentials=new List<AttackResult>();
            completeAttackerReport.attackerReport.dmgData.userId=srcCheckData.dmgData.userId;
            completeAttackerReport.attackerReport.attacker.src.userId = 0;
            killerId = 0;
            Shell.LogInfo_Debug(LogType.Log_Other, 0, "非敌方所攻击");
        }

        // 缓存候选结果
        lock (lockObj)
        {
            // Both dictionaries receive the pair. robotDmgSrcDic keeps every pair for the victim,
            // while robotDmgSrcDicSnap is cleared after each death, so it holds only the pairs
            // since that victim's last death.
            if (!m_recordMgr.m_recordData.robotDmgSrcDic.ContainsKey(pairedAttacker.victim.userId))
            {
                m_recordMgr.m_recordData.robotDmgSrcDic.Add(pairedAttacker.victim.userId, new List<PairedShoot>());
            }

            m_recordMgr.m_recordData.robotDmgSrcDic[pairedAttacker.victim.userId].Add(pairedAttacker);

            if (!m_recordMgr.m_recordData.robotDmgSrcDicSnap.ContainsKey(pairedAttacker.victim.userId))
            {
                m_recordMgr.m_recordData.robotDmgSrcDicSnap.Add(pairedAttacker.victim.userId, new List<PairedShoot>());
            }

            m_recordMgr.m_recordData.robotDmgSrcDicSnap[pairedAttacker.victim.userId].Add(pairedAttacker);
           
        }

        lock (lockatkId)
        {
            // Marks the source as used so that FillAtkSrcList in later searches skips it and one
            // shot is attributed only once.
            m_recordMgr.m_recordData.attackIdFlag[completeAttackerReport.pairedAttacker.attacker.attackID] = true;
        }

        if (isDead == true){
            List<int> assistList=new List<int>();
            // Assists are drawn from the victim's pairs since its last death.
            for (int i = 0; i < m_recordMgr.m_recordData.robotDmgSrcDicSnap[pairedAttacker.victim.userId].Count; i++)
            {
                // Attacker 0 marks a pair for which no attacker was found.
                if (m_recordMgr.m_recordData.robotDmgSrcDicSnap[pairedAttacker.victim.userId][i].attacker.userId == 0)
                    continue;

                // A pair where attacker and victim are both 101 or above, or both below 101,
                // counts as same side and gives no assist.
                if ((m_recordMgr.m_recordData.robotDmgSrcDicSnap[pairedAttacker.victim.userId][i].attacker.userId >= 101 && m_recordMgr.m_recordData.robotDmgSrcDicSnap[pairedAttacker.victim.userId][i].victim.userId >= 101)
                 || (m_recordMgr.m_recordData.robotDmgSrcDicSnap[pairedAttacker.victim.userId][i].attacker.userId < 101 && m_recordMgr.m_recordData.robotDmgSrcDicSnap[pairedAttacker.victim.userId][i].victim.userId < 101))
                {
                    continue;
                }

                if (m_recordMgr.m_recordData.robotDmgSrcDicSnap[pairedAttacker.victim.userId][i].attacker.userId == killerId)
                    continue;

                assistList.Add(m_recordMgr.m_recordData.robotDmgSrcDicSnap[pairedAttacker.victim.userId][i].attacker.userId);
            }
            
            // A robot that scored several hits appears only once.
            assistList=assistList.Distinct().ToList();

            completeAttackerReport.assistList=assistList;

            completeAttackerReport.Isdead=true;

            FindAttackerCompleteEvent findAttackerCompleteEvent=new FindAttackerCompleteEvent();
            findAttackerCompleteEvent.proto=completeAttackerReport;
            findAttackerCompleteEvent.deadId=(byte)m_ackEvent.userid;

            // Reports, logs and destroys the instance before the snapshot is cleared below; the
            // remaining lines use only local values and the shared record.
            OnFindAttackerComplete(findAttackerCompleteEvent);
            // Clearing after the report means the next life's assist history starts empty.
            m_recordMgr.m_recordData.robotDmgSrcDicSnap[pairedAttacker.victim.userId].Clear();

            Shell.LogInfo_Debug(LogType.Log_Other, 0, "攻击检测攻击源长度{0}", srcCheckData.attackList.Count);
            
            Shell.LogSuc_Game(LogType.Log_Robot, attackerReport.dmgData.userId,
                "受击者已死亡！受击者：{0}， 攻击者：{1}", 
                attackerReport.dmgData.userId,
                completeAttackerReport.pairedAttacker.attacker.userId);
        }
        else
        {
            // A non-fatal hit reports the attacker with no assist list.
            completeAttackerReport.Isdead=false;
            completeAttackerReport.assistList=null;

            FindAttackerCompleteEvent findAttackerCompleteEvent=new FindAttackerCompleteEvent();
            findAttackerCompleteEvent.proto=completeAttackerReport;
            findAttackerCompleteEvent.deadId=(byte)m_ackEvent.userid;

            OnFindAttackerComplete(findAttackerCompleteEvent);
            Shell.LogSuc_Game(LogType.Log_Robot, attackerReport.dmgData.userId,
                "受击者：{0}， 攻击者：{1}", 
                attackerReport.dmgData.userId,
                completeAttackerReport.pairedAttacker.attacker.userId);
        }
    }

    /// <summary>
    /// The total is 100 times the product of the factors. With all factors at 1 except an aim miss
    /// of 0.01, the total is 1, so one factor near zero pulls the whole candidate down.
    /// </summary>
    private void CalculateWeight(DamageSrcData damage,ref AttackResult atkResult)
    {

        WeightFunc_Distance(damage, ref atkResult);

        WeightFunc_Angle(damage, ref atkResult);

        WeightFunc_Bullet(damage, ref atkResult);

        WeightFunc_Team(damage, ref atkResult);


        atkResult.weight.total = 100 * atkResult.weight.factorAngle * atkResult.weight.factorDistance 
                                    * atkResult.weight.factorBulletType * atkResult.weight.factorTeam * atkResult.weight.factorVerticalDistance;
    }

    // S = uxtby + 0.5a(t^2 - x^2)    uv(cos b) - vt = x
    private void WeightFunc_Distance(DamageSrcData dead,ref AttackResult atkResult)
    {

        // Predicts the projectile's horizontal range and height at hit time from launch speed,
        // gunPitch (radians for Math.Cos and Math.Sin) and launch height z, then scores each error
        // by exp(-error). When predicted and measured range are equal, the error is 0.3 and the
        // factor is about 0.74.
        float hitTime = dead.gametime;           //被打中时间

        float v_x = atkResult.src.speed*(float)Math.Cos(atkResult.src.gunPitch);
        float v_z = atkResult.src.speed * (float)Math.Sin(atkResult.src.gunPitch);
        // Height gained from launch to the peak, v_z²/2g; with v_z 9.8 that is 4.9.
        float z_vtime = (v_z * v_z) / (2 * GRAVITATIONAL_ACCELERATION);    //最高点高度

        float t_up = v_z / GRAVITATIONAL_ACCELERATION; //达最高点时间
        // Time to fall from the peak down to height 0, counting the launch height z; t_all then
        // pads the whole flight by 10%.
        float t_fall = (float)Math.Sqrt((z_vtime + atkResult.src.z) * 2 / GRAVITATIONAL_ACCELERATION);   //落到水平面的时间
        float t_all = (t_up + t_fall) * 1.1f;
        float z_hp = (GRAVITATIONAL_ACCELERATION * t_fall * t_fall) / 2;       //落地时高度


        //计算水平理论距离
        float x_now = v_x * (float)Math.Min(t_all, hitTime - atkResult.src.gametime);

        // Range is v_x times the elapsed time, capped at t_all so no travel is credited after
        // landing. A negative range, from a source timed after the hit or a pitch with negative
        // cosine, cuts factorDistance tenfold.
        if (x_now < 0)
        {
            atkResult.weight.factorDistance *= 0.1f;
        }

        // Measured horizontal distance between launch point and victim gps, ignoring height.
        float x_real = (float)Math.Sqrt(Math.Pow(atkResult.src.x - dead.gps.x, 2) + Math.Pow(atkResult.src.y - dead.gps.y, 2));

        float z_real = (float)Math.Abs(atkResult.src.z - dead.gps.z);

        float x_delta = z_hp - z_vtime;   //垂直方向落点与最高点垂直距离

        float x_derror = Math.Abs(x_now - x_real - DISTANCE_NORMAL_NOISE);

        float z_now = 0;

        // During the climb, height is the rise so far; after the peak, it is the peak minus the
        // drop since then, taken as an absolute value. With pitch 0 and 0.5 s elapsed this gives
        // |0 − 9.8·0.25/2| = 1.225.
        if (hitTime - atkResult.src.gametime <= t_up)
        {
            z_now += (v_z * v_z - (float)Math.Pow(v_z - GRAVITATIONAL_ACCELERATION * (hitTime - atkResult.src.gametime), 2)) / (2 * GRAVITATIONAL_ACCELERATION);
        }
        else
        {
            z_now += z_vtime;
            z_now -= (hitTime - atkResult.src.gametime - t_up) * (hitTime - atkResult.src.gametime - t_up) * GRAVITATIONAL_ACCELERATION / 2;
            z_now = (float)Math.Abs(z_now);
        }

        if (z_now < 0)
        {
            atkResult.weight.factorVerticalDistance *= 0.1f;
        }

        // The vertical error uses the same 0.3 offset as the horizontal one.
        float z_delta = (float)Math.Abs(z_now - z_real - DISTANCE_NORMAL_NOISE);

        atkResult.weight.factorVerticalDistance *= (float)(Math.Exp(-(z_delta)));

        atkResult.weight.factorDistance *= (float)(Math.Exp(-(x_derror)));
    }

    /// <summary>
    /// 角度判定(修正)
    /// </summary>
    /// <param name="damage"></param>
    /// <param name="atkResult"></param>
    private void WeightFunc_Angle(DamageSrcData damage, ref AttackResult atkResult)
    {
  

        // Bearing from attacker to victim in degrees: acos gives the angle from +x, the sign flips
        // when the victim is not above in y, and 90 minus it measures from +y. A victim straight
        // along +y gives 0, along +x gives 90.
        float p1_x = damage.gps.x;
        float p1_y = damage.gps.y;
        float p2_x = atkResult.src.x;
        float p2_y = atkResult.src.y;

        // If attacker and victim share x and y, the division yields NaN; no comparison below then
        // holds and factorAngle stays unchanged.
        float attAngle = (float)(Math.Acos((p1_x - p2_x)/Math.Sqrt((p2_x - p1_x) * (p2_x - p1_x) + (p2_y - p1_y) * (p2_y - p1_y))) / Math.PI * 180.0);

        if (p1_y - p2_y <= 0)
        {
            attAngle = -attAngle;
        }

        attAngle = 90 - attAngle;

        while (attAngle > 360)
        {
            attAngle -= 360;
        }

        while (attAngle < 0)
        {
            attAngle += 360;
        }

        // Gun yaw is moved into map bearings by subtracting MapOffsetAngle and wrapped into the 0
        // to 360 range.
        float curAngle = atkResult.src.gunYaw - world_angle_offset;
        while (curAngle > 360)
        {
            curAngle -= 360;
        }

        while (curAngle < 0)
        {
            curAngle += 360;
        }
        float deltaAngle = curAngle - attAngle;
        while (deltaAngle > 360)
        {
            deltaAngle -= 360;
        }
        while (deltaAngle < 0)
        {
            deltaAngle += 360;
        }

        // A difference within 60° either way is accepted: yaw 350 and bearing 10 give 340, and
        // 360−340 = 20 keeps the factor. Any larger miss drops it to 0.01.
        if ((Math.Abs(deltaAngle) > ANGLE_THRESHOLD_lIMIT )&& (Math.Abs(360-deltaAngle) > ANGLE_THRESHOLD_lIMIT))
        {
            atkResult.weight.factorAngle *= ERROR_ANGLE_FACTOR;
        }
    }

    /// <summary>
    /// 子弹\高尔夫权值计算
    /// </summary>
    /// <param name="damage"></param>
    /// <param name="atkResult"></param>
    private void WeightFunc_Bullet(DamageSrcData damage, ref AttackResult atkResult)
    {

        // The same type multiplies by factor_bulletType. A Shoot hit from a Cannon source, or a
        // Cannon hit from a Shoot source, takes a speed-dependent constant: a Cannon source at
        // speed 30 for a Shoot hit gives 0.6. Any other mix leaves the factor at 1.
        if (damage.hpChangeType == atkResult.src.hitType)
        {
            atkResult.weight.factorBulletType *= factor_bulletType;
        }
        else if((damage.hpChangeType == (int)RecordDataType.Shoot)&&(atkResult.src.hitType == (int)RecordDataType.Cannon)&&(atkResult.src.speed >= (float)BULLET_THRESHOLD_SPEED))
        {
            atkResult.weight.factorBulletType *= ABOVE_THRESHOLD_BULLET2GOLF_FACTOR;
        }
        else if ((damage.hpChangeType == (int)RecordDataType.Shoot) && (atkResult.src.hitType == (int)RecordDataType.Cannon) && (atkResult.src.speed < (float)BULLET_THRESHOLD_SPEED))
        {
            atkResult.weight.factorBulletType *= UNDER_THRESHOLD_BULLET2GOLF_FACTOR;
        }
        else if ((damage.hpChangeType == (int)RecordDataType.Cannon) && (atkResult.src.hitType == (int)RecordDataType.Shoot) && (atkResult.src.speed >= (float)GOLF_THRESHOLD_SPEED))
        {
            atkResult.weight.factorBulletType *= ABOVE_THRESHOLD_GOLF2BULLET_FACTOR;
        }
        else if ((damage.hpChangeType == (int)RecordDataType.Cannon) && (atkResult.src.hitType == (int)RecordDataType.Shoot) && (atkResult.src.speed < (float)GOLF_THRESHOLD_SPEED))
        {
            atkResult.weight.factorBulletType *= UNDER_THRESHOLD_GOLF2BULLET_FACTOR;
        }
    }


    /// <summary>
    /// 队伍判定
    /// </summary>
    /// <param name="dead"></param>
    /// <param name="atkResult"></param>
    private void WeightFunc_Team(DamageSrcData dead,ref AttackResult atkResult)
    {
        // Same side here means both ids are 101 or above, or both are 10 or below; ids from 11 to
        // 100 never match.
        if (((dead.userId >= 101) && (atkResult.src.userId >= 101)) || ((dead.userId <= 10) && (atkResult.src.userId <= 10)))
        {
            atkResult.weight.factorTeam *= factor_team;
        }
    }

    /// <summary>
    /// 上报击杀者
    /// </summary>
    /// <param name="isdead">是否死亡。false为仅受击</param>
    /// <param name="damageid">受击者</param>
    /// <param name="murdererid">击杀者</param>
    /// <param name="assistList">助攻者,若无则为null</param>
    /// <param name="dmgData">受击者信息</param>
    private void ReportKillerToGameService(bool isdead,int damageid,int murdererid,int teammate_killer_id,List<int> assistList,DamageSrcData dmgData){

        // originMurderId keeps the detected attacker. When a teammate id is given, murdererid
        // becomes 0, so the constructor argument and finalmurdererId are 0 while originMurderId
        // still names the source.
        int originMurderId = murdererid;
        if(isdead)
        {
            string proStr = "";
            proStr += string.Format("Robot{0}杀死了Robot{1}",murdererid,damageid);
            // assistList is null on the non-fatal path. Otherwise the text lists each assist, and
            // one log line is written per assist.
            if(assistList!=null)
            {
                if(assistList.Count!=0)
                {
                    proStr += ", 助攻者为";
                    for (int i = 0; i < assistList.Count; ++i)
                    {
                        proStr += "机器人" + assistList[i];
                        Shell.LogSuc_Game(LogType.Log_Other, assistList[i], "Robot{0}获得了参与击杀Robot{1}的助攻", assistList[i], damageid);
                    }
                }
            }

            if(teammate_killer_id!=0)
            {
                proStr += string.Format("实际击杀者为Robot{0}",teammate_killer_id);
                murdererid=0;
            }
            Shell.LogSuc_Game(LogType.Log_Other, 0,proStr);
        }

        if (isdead)
        {
            RobotDeathKillerNotifyEvent ev = new RobotDeathKillerNotifyEvent(murdererid);
            ev.deathRtId = damageid;
            ev.originMurderId = originMurderId;
            ev.finalmurdererId = murdererid;
            ev.assistId = assistList;
            SendEvent(ev);
        }
        else
        {
            // A non-fatal hit sends the damage data with the attacker instead of a death notice.
            RobotDmgAttrackerNotifyEvent ev = new RobotDmgAttrackerNotifyEvent(murdererid);
            ev.dmgData = dmgData;
            ev.dmgRtId = damageid;
            ev.originMurderId = originMurderId;
            ev.finalmurdererId = murdererid;
            ev.assistId = assistList;
            SendEvent(ev);
        }
    }

    /// <summary>
    /// Walks the recorded sources newest first inside dead_time's window, widened by both damage
    /// and attack margins. Attributed entries and later ones are passed over, and the first entry
    /// older than the lower bound ends the walk, which relies on atkSrcList being in time order.
    /// </summary>
    private void FillAtkSrcList(ref AttackDetectSrcData srcData) {

        srcData.attackList=new List<AttackSrcData>();
        List<AttackSrcData> temp_atkSrcList=m_recordMgr.m_recordData.atkSrcList;

        int attackSrcLen= temp_atkSrcList.Count;

        for (int i = attackSrcLen-1; i >=0; i--)
        {
            lock (lockatkId)
            {
                // Read under lockatkId because other instances set these flags when they settle an
                // attacker.
                if (m_recordMgr.m_recordData.attackIdFlag[temp_atkSrcList[i].attackID])
                    continue;
            }

            if (temp_atkSrcList[i].gametime > dead_time + damage_backTime + attack_backTime)
            {
                continue;
            }

            else if (temp_atkSrcList[i].gametime < dead_time - damage_foreTime - attack_foreTime)
            {
                // Returning rather than skipping means nothing older than this entry is scanned.
                return;
            }

            srcData.attackList.Add(temp_atkSrcList[i]);
        }
    }

}
