/*
 * Handles a team's base, whose damage rules add dart strikes on top of the usual hit processing.
 * An infrared check message that arrives during the matching silo's detection window records the
 * match time in missle_hit_time. A later hit on armor 3 counts as a dart only if it lands within
 * one second after such a time. Proc_OnHit then builds the damage from a base value, buff scaling,
 * absorption shields and BuckleBloodByHit before recording and broadcasting the hit. Robot ids 10
 * and 110 choose which silo and RFID base area apply, and Start must run first because it creates
 * the timestamp list and subscribes the handlers.
 */
using System;
using System.Collections.Generic;

public class BaseStationRobot : Robot
{
    /// <summary>
    /// Match times (passTime) of accepted infrared detections in arrival order. It stays null until
    /// Start runs.
    /// </summary>
    public List<float> missle_hit_time = null;
    public BaseStationRobot(int id, int type, int level) : base(id, type, level)
    {
    }
    public override void Start()
    {
        base.Start();
        AddEvent(EventDef.BaseStatRobotNotify, OnBaseStatRobotNotifyEvent);
        AddEvent(ProtoDef.CMD_RobotIRCheck, OnCMD_RobotIRCheck);
        missle_hit_time = new List<float>();
    }
    /// <summary>
    /// A type 4 hit, the dart type set by Proc_OnHit, on robot 10 or 110 invalidates the red or
    /// blue RFID base area before the normal record is written.
    /// </summary>
    public override void Proc_HitRecord(int amornumber, int hitVal, int hitType, bool bDeath)
    {
        if (hitType == 4)
        {
            if (m_rdata.id == 10)
                RFIDManager2020.Instance.InvalidBaseArea(RfidArea.Red);
            if (m_rdata.id == 110)
                RFIDManager2020.Instance.InvalidBaseArea(RfidArea.Blue);
        }
        base.Proc_HitRecord(amornumber, hitVal, hitType, bDeath);
    }
    /// <summary>
    /// Acts only on notices addressed to this base's user id, and only while the base has joined.
    /// It then dispatches on two flags: whether this is the team's first death, and whether the
    /// dead robot is ID_RLOT or ID_BLOT.
    /// </summary>
    void OnBaseStatRobotNotifyEvent(BaseStatRobotNotifyEnv ev) {
        if (m_rdata.userid != ev.baseStatRecvID)
            return;
        if (!m_rdata.m_robotStateMachine.JOINSTATE)
            return;
        switch (ev.bFirstDeathInTeam)
        {
            case true:
                if (bGuardRobot(ev.deathRobotID))
                {
                    FirstDeathIsGuard();
                    break;
                }
                else
                {
                    FirstDeathIsNotGuard();
                    break;
                }
            case false:
                if (bGuardRobot(ev.deathRobotID))
                {
                    OtherDeathIsGuard();
                    break;
                }
                else
                {
                    OtherDeathIsNotGuard();
                    break;
                }
        }
        return;
    }

    /// <summary>
    /// True only for ID_RLOT and ID_BLOT.
    /// </summary>
    bool bGuardRobot(int deathId) {

        if (deathId == (int)RobotId.ID_RLOT ||
            deathId == (int)RobotId.ID_BLOT)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Picks this team's guard from the base user id, ID_RB to ID_RLOT and ID_BB to ID_BLOT, and
    /// returns its JOINSTATE. Any other user id gives false.
    /// </summary>
    bool bHasGuardRobot() {
        bool bHas = false;
        if (m_rdata.userid == (int)RobotId.ID_RB)
        {
            bHas = m_rbMgr.robots[(int)RobotId.ID_RLOT].m_rdata.m_robotStateMachine.JOINSTATE;
        }
        else if (m_rdata.userid == (int)RobotId.ID_BB)
        {
            bHas = m_rbMgr.robots[(int)RobotId.ID_BLOT].m_rdata.m_robotStateMachine.JOINSTATE;
        }
        return bHas;
    }

    void FirstDeathIsGuard() {

    }
    void FirstDeathIsNotGuard() {

    }
    void OtherDeathIsGuard() { 
    
    }
    void OtherDeathIsNotGuard()
    {

    }

    /// <summary>
    /// Only armor 3 can take a dart hit. Robot 10 checks silo2 and robot 110 checks silo1; outside
    /// that silo's detection window the hit is logged and rejected. Any other armor or robot id
    /// returns false.
    /// </summary>
    public bool CheckMissleBeat(int hittype, int amornumber)
    {
        if (amornumber == 3)
        {
            if (m_rdata.id == 10)
            {
                if (EnvManager.Instance.silo2.is_detection_windows)
                {
                    return CheckAttackTime();
                }
                else
                    Shell.LogWarning_Game(LogType.Log_Robot, m_rdata.id, "飞镖靶检测到打击，但非窗口期，忽略");
            }
            else if (m_rdata.id == 110)
            {
                if (EnvManager.Instance.silo1.is_detection_windows)
                {
                    return CheckAttackTime();
                }
                else
                    Shell.LogWarning_Game(LogType.Log_Robot, m_rdata.id, "飞镖靶检测到打击，但非窗口期，忽略");
            }
        }
        return false;
    }

    /// <summary>
    /// Walks a copy of the timestamps so removals from the live list don't shift the loop. A time
    /// at or before the current passTime and at most 1 s old matches and returns true; an older one
    /// is logged and the head entry removed; a future one is only logged. Example: [3.0, 9.6] at
    /// passTime 10.2 drops 3.0, which is 7.2 s old, then matches 9.6, which is 0.6 s old.
    /// </summary>
    private bool CheckAttackTime()
    {
        if (missle_hit_time != null)
        {
            if (missle_hit_time.Count != 0)
            {
                List<float> nowMissleTime = new List<float>();
                for (int i = 0; i < missle_hit_time.Count; i++)
                {
                    nowMissleTime.Add(missle_hit_time[i]);
                }

                for (int i = 0; i < nowMissleTime.Count ; i++)
                {
                    if (m_data.passTime >= nowMissleTime[i])
                    {
                        if (m_data.passTime - nowMissleTime[i] <= 1.0f)
                        {
                            missle_hit_time.RemoveAt(0);
                            return true;
                        }
                        else
                        {
                            Shell.LogWarning_Game(LogType.Log_Robot, m_rdata.id, "镖靶检测到打击，但是与红外数据相差超过1s 红外时间为{0}  受击打时间为{1}", nowMissleTime[i], m_data.passTime);
                            missle_hit_time.RemoveAt(0);
                        }
                    }
                    else
                    {
                        Shell.LogWarning_Game(LogType.Log_Robot, m_rdata.id, "受击在飞镖红外检测以后，不予处理");
                    }
                }
            }
            else
            {
                Shell.LogWarning_Game(LogType.Log_Robot, m_rdata.id, "红外数组为空");
            }

        }
        return false;
    }

    /// <summary>
    /// Damage is a negative amount built in stages: a base value from hit type and armor, then buff
    /// scaling, then absorption shields, then BuckleBloodByHit. Death check, hit record and client
    /// notice follow in that order and use the final amount.
    /// </summary>
    public override void Proc_OnHit(int hittype, int amornumber, float pressure)
    {
        if (m_rdata.curhp <= 0)
            return;


        // A confirmed dart becomes hit type 4 and raises the hitting count of silo2 for robot 10,
        // or silo1 for any other id.
        if (CheckMissleBeat(hittype, amornumber))
        {
            //是否检测到飞镖的打击，如果检测到的话转用飞镖类型的基地打击计算方式
            Shell.LogWarning_Game(LogType.Log_Robot, m_rdata.id, "检测到飞镖攻击  受击打类型为飞镖");
            hittype = 4;
            if (m_rdata.id == 10)
            {
                EnvManager.Instance.silo2.mislleHittingCount++;
            }
            else
            {
                EnvManager.Instance.silo1.mislleHittingCount++;
            }
        }
        // From here on, type 3 is handled as a type 1 hit.
        if (hittype == 3)
        {
            hittype = 1;
        }

        int amount = 0;
        // Armor 6 takes damage only from type 2 hits, via hurtGolfTri.
        if (amornumber == 6)
        {
            //三角形精度模块
            if (hittype == 2)
                amount = -m_rdata.hurtGolfTri;
            else
                amount = 0;
        }
        else if (amornumber == 3 && hittype == 1)
        {
            //子弹打镖靶无效
            amount = 0;
        }
        else
        {
            if (hittype == 2)
                amount = -m_rdata.hurtGolf;
            else if (hittype == 4)
                amount = -m_rdata.hurtMissle;
            else if (hittype == 1)
                amount = -m_rdata.hurtBullet;
            else if (hittype == 3)
                amount = -m_rdata.hurtCrash;
        }

        // buff伤害处理(易伤，免疫)
        CalcDamageVisitor visitor = new CalcDamageVisitor();
        // All buffs feed one visitor, and its attackValid, vulnerablePercent and shieldPercent
        // decide the scaling below.
        foreach (var buff in buffSlots)
        {
            if (buff != null)
            {
                buff.CalculateDamage(visitor);
            }
        }
        if (visitor.attackValid)
        {
            if (hittype == 3 || hittype == 4)   //小弹(金币击杀) 或者 飞镖击打，只计算免疫系数
            {
                // Only the shield factor applies: -200 with shieldPercent 0.5 gives -100.
                amount = (int)Math.Round(amount * (1 - visitor.shieldPercent), MidpointRounding.AwayFromZero);
            }
            else
            {
                // Both factors apply, rounded with halves away from zero: -45 × 1.5 × (1 − 0.2) =
                // -54.
                amount = (int)Math.Round(amount * visitor.vulnerablePercent * (1 - visitor.shieldPercent), MidpointRounding.AwayFromZero);
                if (hittype == 2)
                {
                    // A base that already holds this buff takes no type 2 damage. Otherwise, if
                    // the other side's robot (ID_BI1 for red, ID_RI1 for blue) has the 狙击符 buff,
                    // the amount is multiplied by 2.5 and truncated toward zero, so -43 becomes
                    // -107. The buff is then added to robots 10 and 11 for red, or 110 and 111 for
                    // blue.
                    if (CheckBuffExist("高尔夫防御符100"))
                    {
                        amount = 0;
                        Shell.LogWarning_Game(LogType.Log_Robot, m_rdata.id, "基地有高尔夫免疫符，此次伤害已免疫");
                    }
                    else
                    {
                        if (m_rdata.teamId == 1)
                        {
                            if (m_rbMgr.robots[(int)RobotId.ID_BI1].CheckBuffExist("狙击符"))
                            {
                                amount = (int)(amount * 2.5f);
                                m_rbMgr.AddBuffInTop(10, "高尔夫防御符100");
                                m_rbMgr.AddBuffInTop(11, "高尔夫防御符100");
                                Shell.LogWarning_Game(LogType.Log_Robot, m_rdata.id, "红方基地受到狙击，已为前哨站和基地添加高尔夫免疫符");
                            }
                        }
                        if (m_rdata.teamId == 2)
                        {
                            if (m_rbMgr.robots[(int)RobotId.ID_RI1].CheckBuffExist("狙击符"))
                            {
                                amount = (int)(amount * 2.5f);
                                m_rbMgr.AddBuffInTop(110, "高尔夫防御符100");
                                m_rbMgr.AddBuffInTop(111, "高尔夫防御符100");
                                Shell.LogWarning_Game(LogType.Log_Robot, m_rdata.id, "蓝方基地受到狙击，已为前哨站和基地添加高尔夫免疫符");
                            }
                        }
                    }
                }
            }
        }
        else
        {
            amount = 0;
        }

        // 吸收伤害buff处理
        foreach (var buff in buffSlots)
        {
            // Only InventedShieldBuff instances use the two-argument CalculateDamage, and each
            // result is rounded back to an int. Several such buffs apply one after another in slot
            // order.
            if (buff != null && buff.GetType() == typeof(InventedShieldBuff))
            {
                amount = (int)Math.Round(buff.CalculateDamage(amount, hittype), MidpointRounding.AwayFromZero);
            }
        }
        //其他buff的加成(AGV)
        amount = BuckleBloodByHit(amount, hittype, amornumber, pressure);
        ///是否死亡
        bool bDeath = Proc_OnDeath(hittype);

        ///击打记录
        Proc_HitRecord(amornumber, amount, hittype, bDeath);

        ///给客户端发送击打通知
        PostClientsHitNotify(amornumber, hittype);
    }
    /// <summary>
    /// Records the current passTime only when the message carries this base's own id and the paired
    /// silo's window is open. Robot 10 uses silo2 and robot 110 uses silo1, matching
    /// CheckMissleBeat.
    /// </summary>
    void OnCMD_RobotIRCheck( RecvProtoEvent ev)
    {
        if (ev.userid == m_rdata.id)
        {
            Shell.LogWarning_Game(LogType.Log_Robot, ev.userid, "机器人{0}收到红外检测数据", ev.userid);
            if (m_rdata.id == 10)
            {
                if (EnvManager.Instance.silo2.is_detection_windows)
                {
                    missle_hit_time.Add(m_data.passTime);
                }
                else
                {
                    return;
                }
           
            }
            else if (m_rdata.id == 110)
            {
                if (EnvManager.Instance.silo1.is_detection_windows)
                {
                    missle_hit_time.Add(m_data.passTime);
                }
                else
                {
                    return;
                }
            }
        }  
    }
    /// <summary>
    /// Unsubscribes both handlers before the base cleanup runs.
    /// </summary>
    public override void OnDestroy()
    {
        RemoveEvent(EventDef.BaseStatRobotNotify, OnBaseStatRobotNotifyEvent);
        RemoveEvent(ProtoDef.CMD_RobotIRCheck, OnCMD_RobotIRCheck);
        base.OnDestroy();
    }
}
