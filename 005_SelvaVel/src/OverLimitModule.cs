/*
 * Applies health penalties for exceeding shot speed, shooter heat and chassis power, and cools
 * shooter heat over time. OnFire handles each weapon fire event: it checks muzzle speed against
 * the robot's limit, adds heat to the shooter that fired and broadcasts the shot to all clients.
 * Update runs fixed 0.1 s steps that cool every small and big shooter, charge penalties while heat
 * sits in the first overheat band, and check chassis power. Penalties go through a Robot
 * BuckleBloodBy call, Proc_OnDeath and Proc_HitRecord; the sentry instead has its chassis power
 * cut and restored through ControlModule.
 */
using System;

/// <summary>
/// 此模块执行所有和超限有关的功能，包含超温，超射频，超射速等
/// </summary>
public class OverLimitModule:GameServiceObject
{
    /// <summary>
    /// 持有此模块的机器人
    /// </summary>
    private Robot m_robot;

    /// <summary>
    /// 小能量机关热量累计时间
    /// </summary>
    public float m_smallHeatTime = 0;

    /// <summary>
    /// 大能量机关热量累计时间
    /// </summary>
    public float m_bigHeatTime = 0;

    /// <summary>
    /// 底盘功率计量时间
    /// </summary>
    public float m_powerTime = 0;

    /// <summary>
    /// 哨兵的电容能量
    /// </summary>
    public float m_guardPowerUp = 100;

    /// <summary>
    /// 计时步长
    /// </summary>
    public const float m_powerTimeFactor = 0.1f;

    /// <summary>
    /// Set in Start and read for the match progress; once the game is over, shots add no heat.
    /// </summary>
    DataManager m_data;

    /// <summary>
    /// 持有自己的robotdata
    /// </summary>
    private RobotData m_rdata;

    /// <summary>
    /// 构造
    /// </summary>
    /// <param name="robot"></param>
    public OverLimitModule(Robot robot)
    {
        m_robot = robot;
        m_rdata = robot.m_rdata;
    }

    public override void Start()
    {
        m_data = DataManager.Instance;
    }

    /// <summary>
    /// 帧更新
    /// </summary>
    public override void Update()
    {
        // The three timers advance together but fire independently; when one exceeds 0.1 s, 0.1 is
        // subtracted and its step runs once, so a long frame runs at most one step and the rest
        // waits in the timer.
        m_smallHeatTime += GameService.deltaTime;
        m_powerTime += GameService.deltaTime;
        m_bigHeatTime += GameService.deltaTime;

        //小能量机关
        if (m_smallHeatTime > m_powerTimeFactor)
        {
            m_smallHeatTime -= m_powerTimeFactor;

            // Every shooter in the array is stepped each time, so cooling and first-band penalties
            // apply per shooter.
            for (int i = 0; i < m_rdata.smallShooters.Length; i++)
            {
                OnSmallHeat(i);
            }
        }

        //大能量机关
        if (m_bigHeatTime > m_powerTimeFactor)
        {
            m_bigHeatTime -= m_powerTimeFactor;

            for (int i = 0; i < m_rdata.bigShooters.Length; i++)
            {
                OnBigHeat(i);
            }
        }

        //底盘功率
        if (m_powerTime > m_powerTimeFactor)
        {
            m_powerTime -= m_powerTimeFactor;
            OnPower();
        }
    }

    /// <summary>
    /// 开火
    /// </summary>
    public void OnFire(weapon_fire_event_t weaponFireEvent)
    {
        // Shots from a robot at 0 hp or below are ignored entirely: no penalty, no heat and no
        // broadcast.
        if(m_robot.m_rdata.curhp<=0)
        {
            return;
        }

        // Speed is checked before heat is added, and both may deduct health for the same shot; if
        // the speed penalty kills the robot, the heat step still adds heat but
        // Proc_OnOverHeatEnergyDesHP skips the deduction.
        Proc_OnWeaponFireSpeed(weaponFireEvent);
        Proc_OnOverHeatEnergy(weaponFireEvent);

        WeaponFireNotify notify = new WeaponFireNotify()
        {
            robotid = (byte)m_robot.m_rdata.userid,
            angle = weaponFireEvent.yaw,
            bullet_type = weaponFireEvent.bullet_type,
            speed = weaponFireEvent.speed
        };
        // The shot is broadcast to all clients whether or not a penalty was applied.
        PostProto(ProtoDef.WeaponFire, notify, UserID.CLIENTS_ALL);
    }

    /// <summary>
    /// 检查功率
    /// </summary>
    public void OnPower()
    {
        // A robot with no power limit configured, fixPower 0 or less, is never checked; this also
        // keeps fixPower away from zero when Proc_OnOverPower divides by it.
        if (m_rdata.fixPower <= 0)
        {
            return;
        }

        if (m_robot.m_rdata.curhp <= 0)
        {
            return;
        }

        // The sentry is not docked health for excess power. A powered chassis (chassis_power 1) is
        // cut once cachePower reaches 0; a cut one gets PowerUp once cachePower is above
        // m_guardPowerUp (100).
        if (m_rdata.type == robotType.Sentry_ID)
        {
            if(m_rdata.chassis_power==0)
            {//底盘是下电状态
                if (m_rdata.cachePower > m_guardPowerUp)
                {//有容量，恢复上电
                    m_robot.controlModule.PowerUp();
                }
            }
            else
            {//底盘是上电状态
                if (m_rdata.cachePower <= 0)
                {//超功率，断电
                    Proc_OnOverPowerGuardOff();
                }
            }
        }
        else
        {
            // Other robot types are charged only once their buffer power cachePower has run out;
            // how far curPower exceeds fixPower then sets the penalty.
            if (m_rdata.cachePower <= 0)
            {
                Proc_OnOverPower();
            }
        }
    }

    /// <summary>
    /// 处理射速相关功能
    /// </summary>
    /// <param name="weaponFireEvent"></param>
    public void Proc_OnWeaponFireSpeed(weapon_fire_event_t weaponFireEvent)
    {
        if(m_robot.m_rdata.curhp<=0)
        {
            return;
        }

        float overSpeedValue = 0;
        float power = 0;
        int value = 0;
        float deltaHp = 0;
        if (weaponFireEvent.bullet_type == (int)bullet_type_def.BigAmmo)
        {
            overSpeedValue = weaponFireEvent.speed - m_rdata.fixBigSpeed;

            if (overSpeedValue <= 0)
            {
                return;
            }
            //O(1)的条件判断
            power = overSpeedValue / m_rdata.fixBigSpeed;
            // Big ammo costs a fixed share of fixHp by the excess relative to fixBigSpeed: up to
            // 10% over costs 10%, up to 20% costs 20%, beyond that 50%. E.g. limit 16 and speed
            // 17.5 give a ratio of 0.094, so a 500 hp robot loses 50.
            if (power > 0 && power <= m_powerTimeFactor)
            {
                deltaHp = m_rdata.fixHp * 0.1f;
            }
            else if (power > m_powerTimeFactor && power <= 0.2f)
            {
                deltaHp = m_rdata.fixHp * 0.2f;
            }
            else if (power > 0.2f)
            {
                deltaHp = m_rdata.fixHp * 0.5f;
            }
        }
        else if (weaponFireEvent.bullet_type == (int)bullet_type_def.SmallAmmo)
        {
            // Small ammo penalties come from the OverSpeedConfig table instead of fixed bands.
            overSpeedValue = weaponFireEvent.speed - m_rdata.fixSmallSpeed;

            if (overSpeedValue <= 0)
            {
                return;
            }
            deltaHp = Proc_OnOverSpeed(overSpeedValue);
        }

        // Rounded away from zero and then negated, so 49.5 becomes -50.
        value = -(int)Math.Round(deltaHp, MidpointRounding.AwayFromZero);
        int buckleValue =m_robot.BuckleBloodByOverShootSpeed(value, weaponFireEvent.speed, weaponFireEvent.bullet_type);
        OverLimitNotify notify = new OverLimitNotify();
        notify.type = OverLimitType.Ov_Speed;
        notify.value = buckleValue;
        // The OverLimit notice goes to userid + 40 and carries the value returned by
        // BuckleBloodByOverShootSpeed, not the requested one.
        PostProto(ProtoDef.OverLimit, notify, m_rdata.userid + 40);
        bool death = m_robot.Proc_OnDeath(HpChangeType.OVER_SPEED);
        m_robot.Proc_HitRecord(-1, buckleValue, OverLimitType.Ov_Speed, death);
    }

    float Proc_OnOverSpeed(float overSpeed)
    {
        // A missing table is logged and treated as no penalty.
        var overSpeedInfos = OverSpeedConfig.GetConfig();
        if (overSpeedInfos == null)
        {
            Shell.LogError_Game(LogType.Log_GameProc, 0, "OverSpeedConfig Error");
            return 0;
        }
        
        float deltaHp = 0;
        int configCount = overSpeedInfos.Count;

        // Scans from the last entry backwards and returns at the first threshold the excess
        // reaches (>=), so with thresholds in ascending order the highest band met applies. E.g.
        // thresholds 0, 5, 10 and an excess of 7 pick the entry for 5. An empty table or an excess
        // below every threshold gives 0.
        for (int i = configCount - 1; i >= 0; i--)
        {
            if (overSpeed >= overSpeedInfos[i].overSpeedThreashold)
            {
                deltaHp = m_rdata.fixHp * overSpeedInfos[i].overSpeedPenalty;
                return deltaHp;
            }
        }

        return 0;
    }

    /// <summary>
    /// 射频相关
    /// </summary>
    /// <param name="weaponFireEvent"></param>
    public void Proc_OnFreq(weapon_fire_event_t weaponFireEvent)
    {
        // More than 10 shots per second costs 10% of fixHp however far over, e.g. -20 for a 200 hp
        // robot.
        if (weaponFireEvent.frequency > 10)    //暂定一秒10发
        {
            float deltaHp = -m_rdata.fixHp * 0.1f;
            Proc_OnOverFreq(deltaHp, weaponFireEvent.frequency, weaponFireEvent.bullet_type);
        }
    }
    public void Proc_OnOverFreq(float damageHp, float frequency, int bulletType)
    {
        // damageHp arrives already negative, so it is rounded but not negated again as in the
        // other penalty paths.
        int value = (int)Math.Round(damageHp, MidpointRounding.AwayFromZero);
        int buckleValue = m_robot.BuckleBloodByOverFreq(value, frequency,bulletType);
        bool death = m_robot.Proc_OnDeath(HpChangeType.OVER_FREQ);
        m_robot.Proc_HitRecord(-1, buckleValue, OverLimitType.Ov_Freq, death);
    }

    /// <summary>
    /// 超功率相关功能
    /// </summary>
    public void Proc_OnOverPower()
    {
        var overPowerInfos = OverPowerConfig.GetConfig();
        if (overPowerInfos == null)
        {
            Shell.LogError_Game(LogType.Log_GameProc, 0, "Load Overpowr Config Fail");
            return;
        }

        // Excess as a fraction of the limit: fixPower 80 and curPower 100 give 0.25.
        float power = (m_rdata.curPower - m_rdata.fixPower) / m_rdata.fixPower;
        float deltaHp = 0;
        int value = 0;
        int configCount = overPowerInfos.Count;

        // Same backward scan as Proc_OnOverSpeed but with a strict >, and the penalty is scaled by
        // 0.1 because this runs once per 0.1 s step: penalty 0.5 with fixHp 400 costs 20 per step.
        for (int i = configCount - 1; i >= 0; i--)
        {
            if (power > overPowerInfos[i].overPowerThreashold)
            {
                deltaHp = m_rdata.fixHp * m_powerTimeFactor * overPowerInfos[i].overPowerPenalty;
                break;
            }
        }

        value = -(int)Math.Round(deltaHp, MidpointRounding.AwayFromZero);

        // When no band is met, or the penalty rounds to 0, nothing is deducted or sent.
        if (value >= 0)
        {
            return;
        }

        int buckleValue = m_robot.BuckleBloodByOverPower(value, m_rdata.curPower);
        OverLimitNotify notify = new OverLimitNotify();
        notify.type = OverLimitType.Ov_Power;
        notify.value = buckleValue;
        PostProto(ProtoDef.OverLimit, notify, m_rdata.userid + 40);
        bool death = m_robot.Proc_OnDeath(HpChangeType.OVER_POWER);
        m_robot.Proc_HitRecord(-1, buckleValue, OverLimitType.Ov_Power, death);
    }
    public void Proc_OnOverPowerGuardOff()
    {
        // The chassis is cut first; only userids 7 and 107 also get a red message, each with its
        // own second argument.
        m_robot.controlModule.PowerOff();

        if (m_rdata.userid == 7)
            MessageManager.SendRed(string.Format("我方哨兵功率超限，底盘断电"), 197);
        if (m_rdata.userid == 107)
            MessageManager.SendRed(string.Format("我方哨兵功率超限，底盘断电"), 198);
    }

    public void OnSmallHeat(int shoote_index)
    {
        if (m_rdata.fixSmallHeatEnergy <= 0)
        {
            return;
        }

        // First overheat band: heat strictly above fixSmallHeatEnergy and below fixSmallHeatEnergy
        // × FirstFactor costs overheat × fixHp × FirstPenalty each 0.1 s step. Heat at or above
        // the upper bound is charged when a shot adds heat, in SmallShooterHeatCalc.
        if (m_rdata.smallShooters[shoote_index].curSmallHeatEnergy > m_rdata.fixSmallHeatEnergy&&
            m_rdata.smallShooters[shoote_index].curSmallHeatEnergy < m_rdata.fixSmallHeatEnergy*OverHeatConfig.FirstFactor)
        {
            float overheat = m_rdata.smallShooters[shoote_index].curSmallHeatEnergy - m_rdata.fixSmallHeatEnergy;
            float damageHp = overheat * m_rdata.fixHp * -1 * OverHeatConfig.FirstPenalty;
            Proc_OnOverHeatEnergyDesHP(damageHp, m_rdata.smallShooters[shoote_index].curSmallHeatEnergy,1);
        }

        if (m_rdata.type == robotType.Infantry_ID
            && m_rdata.curhp > 0
            && m_rdata.curhp < m_rdata.fixHp * BloodLustThreashold)
        {//步兵嗜血状态
            m_rdata.smallShooters[shoote_index].curSmallHeatEnergy -= m_rdata.smallShooters[shoote_index].curSmallHeatEnergyCoolRate * m_powerTimeFactor;
        }
        else
        {
            m_rdata.smallShooters[shoote_index].curSmallHeatEnergy -= m_rdata.smallShooters[shoote_index].curSmallHeatEnergyCoolRate * m_powerTimeFactor;
        }

        // Cooling removes curSmallHeatEnergyCoolRate × 0.1 per step, so a rate of 40 per second
        // lowers heat by 4, and the result is floored at 0 so heat never goes negative.
        if (m_rdata.smallShooters[shoote_index].curSmallHeatEnergy < 0)
            m_rdata.smallShooters[shoote_index].curSmallHeatEnergy = 0;
    }

    public void OnBigHeat(int shoote_index)
    {
        if (m_rdata.fixBigHeatEnergy <= 0)
        {
            return;
        }

        // Big shooters have one per-step band between fixBigHeatEnergy and twice it, costing
        // overheat × fixHp × 0.004 × 0.1; e.g. limit 200, heat 300 and fixHp 500 give 100 × 500 ×
        // 0.0004 = 20 hp per step.
        if (m_rdata.bigShooters[shoote_index].curBigHeatEnergy > m_rdata.fixBigHeatEnergy&&
            m_rdata.bigShooters[shoote_index].curBigHeatEnergy < m_rdata.fixBigHeatEnergy*SecondStageHeatThreashold)
        {
            float overheat = m_rdata.bigShooters[shoote_index].curBigHeatEnergy - m_rdata.fixBigHeatEnergy;
            float damageHp = overheat * m_rdata.fixHp * -1 * GolfOverHeatPenaltyFactor * m_powerTimeFactor;
            Proc_OnOverHeatEnergyDesHP(damageHp, m_rdata.bigShooters[shoote_index].curBigHeatEnergy,2);
        }

        m_rdata.bigShooters[shoote_index].curBigHeatEnergy -= m_rdata.bigShooters[shoote_index].curBigHeatEnergyCoolRate * m_powerTimeFactor;

        if (m_rdata.bigShooters[shoote_index].curBigHeatEnergy < 0)
            m_rdata.bigShooters[shoote_index].curBigHeatEnergy = 0;

    }


    #region 超热量
    /// <summary>
    /// 处理超热量模块
    /// </summary>
    /// <param name="weaponFireEvent"></param>
    /// 
    public void Proc_OnOverHeatEnergy(weapon_fire_event_t weaponFireEvent)
    {
        // m_data is normally set in Start; this covers a shot that arrives before Start has run.
        if (m_data == null)
            m_data = DataManager.Instance;
        if (m_data.progress == (int)Progress.GameOver)
            return;
        
        // Shooter IDs map to array slots: small ammo from ID 0 goes to smallShooters[0] and from
        // ID 2 to smallShooters[1]; big ammo from ID 1 goes to bigShooters[0]. Any other pairing
        // adds no heat.
        if (weaponFireEvent.bullet_type == (int)bullet_type_def.SmallAmmo)
        {
            if (weaponFireEvent.shooterID == 0)  // 小能量机关增加热量
            {
                SmallShooterHeatCalc(0, weaponFireEvent);
            }
            else if (weaponFireEvent.shooterID == 2)
            {
                SmallShooterHeatCalc(1, weaponFireEvent);
            }
        }
        else if (weaponFireEvent.bullet_type == (int)bullet_type_def.BigAmmo)
        {
            if (weaponFireEvent.shooterID == 1)  // 大能量机关增加热量
            {
                BiglShooterHeatCalc(0, weaponFireEvent);
            }
        }
    }
    /// <summary>
    /// 在测速模块为小子弹并且能量机关为小能量机关时候，小能量机关热量进行处理
    /// </summary>
    /// <param name="weaponFireEvent"></param>
    public void SmallShooterHeatCalc(int _shooter_index, weapon_fire_event_t weaponFireEvent)
    {
        float overheat = 0f;
        if (m_rdata.fixSmallHeatEnergy <= 0)
            return;
        // A shooter starting from cold restarts the small-heat timer, so its first cooling step
        // comes a full 0.1 s after the shot; that timer is shared by every small shooter.
        if (m_rdata.smallShooters[_shooter_index].curSmallHeatEnergy == 0)
        {  //小能量机关开始计时
            m_smallHeatTime = 0f;
        }
        // Each small shot adds bulletHeat, 10 heat.
        m_rdata.smallShooters[_shooter_index].curSmallHeatEnergy += bulletHeat;
        Shell.LogInfo_Game(LogType.Log_Robot, m_rdata.userid,
            string.Format(
            "机器人:{0} 射速模块ID:{1} 子弹类型:{2} 射速:{3} 射频:{4} 热量:{5}", m_rdata.userid, weaponFireEvent.shooterID, weaponFireEvent.bullet_type, weaponFireEvent.speed, weaponFireEvent.frequency, m_rdata.smallShooters[_shooter_index].curSmallHeatEnergy));
        // Second band: heat at or above fixSmallHeatEnergy × FirstFactor is charged at once,
        // excess × fixHp × SecondPenalty, and heat is then set to SecondStageHeatThreashold, twice
        // the limit.
        float heatTemp = m_rdata.smallShooters[_shooter_index].curSmallHeatEnergy - m_rdata.fixSmallHeatEnergy * OverHeatConfig.FirstFactor;
        if (heatTemp < 0)
           return;
        overheat = heatTemp * m_rdata.fixHp* OverHeatConfig.SecondPenalty;
        m_rdata.smallShooters[_shooter_index].curSmallHeatEnergy = SecondStageHeatThreashold * m_rdata.fixSmallHeatEnergy;

        overheat = overheat * -1;
        float temp_head = m_rdata.smallShooters[_shooter_index].curSmallHeatEnergy;
        // The bullet type goes in the third argument here, while the per-step bands pass 1 for
        // small and 2 for big shooters.
        Proc_OnOverHeatEnergyDesHP(overheat, temp_head, weaponFireEvent.bullet_type);
    }
    /// <summary>
    /// 在测速模块为大子弹并且能量机关为大能量机关时候，大能量机关热量进行处理
    /// </summary>
    /// <param name="weaponFireEvent"></param>
    public void BiglShooterHeatCalc(int _shooter_index, weapon_fire_event_t weaponFireEvent)
    {
        float overheat = 0f;
        if (m_rdata.fixBigHeatEnergy <= 0)
            return;
        if (m_rdata.bigShooters[_shooter_index].curBigHeatEnergy == 0)
        {  //大能量机关开始计时
            m_bigHeatTime = 0f;
        }
        // Each big shot adds GolfHitHeat, 100 heat.
        m_rdata.bigShooters[_shooter_index].curBigHeatEnergy += GolfHitHeat;
        Shell.LogInfo_Game(LogType.Log_Robot, m_rdata.userid,
            string.Format(
            "机器人:{0} 射速模块ID:{1} 子弹类型:{2} 射速:{3} 射频:{4} 热量:{5}", m_rdata.userid, weaponFireEvent.shooterID, weaponFireEvent.bullet_type, weaponFireEvent.speed, weaponFireEvent.frequency, m_rdata.bigShooters[_shooter_index].curBigHeatEnergy));
        // Heat above twice the limit is charged at once at excess × 0.004 × fixHp and capped at
        // twice the limit; e.g. limit 200, heat 450 after the shot and fixHp 500: an excess of 50
        // costs 100 hp and heat drops to 400.
        float heatTemp = m_rdata.bigShooters[_shooter_index].curBigHeatEnergy - m_rdata.fixBigHeatEnergy * SecondStageHeatThreashold;
        if (heatTemp < 0)
            return;
        overheat = heatTemp * GolfOverHeatPenaltyFactor * m_rdata.fixHp;
        m_rdata.bigShooters[_shooter_index].curBigHeatEnergy = SecondStageHeatThreashold * m_rdata.fixBigHeatEnergy;
        overheat = overheat * -1;
        Proc_OnOverHeatEnergyDesHP(overheat, m_rdata.bigShooters[_shooter_index].curBigHeatEnergy, weaponFireEvent.bullet_type);
    }


    /// <summary>
    /// 超热量扣除血量
    /// </summary>
    /// <param name="damageHp"></param>
    /// <param name="curheat"></param>
    public void Proc_OnOverHeatEnergyDesHP(float damageHp, float curheat, int bulletType)
    {
        // Skipped for robots already at 0 hp or below, so no heat penalty follows a speed penalty
        // that killed the robot.
        if (m_robot.m_rdata.curhp <= 0)
            return;
        int value = 0;
        // damageHp is already negative and is rounded away from zero, e.g. -19.5 to -20.
        value = m_robot.BuckleBloodByOverHeat((int)Math.Round(damageHp, MidpointRounding.AwayFromZero), curheat, bulletType);
        OverLimitNotify notify = new OverLimitNotify();
        notify.type = OverLimitType.Ov_HeatEnergy;
        notify.value = value;
        PostProto(ProtoDef.OverLimit, notify, m_rdata.userid + 40);
        bool death = m_robot.Proc_OnDeath(HpChangeType.OVER_HEAT);
        m_robot.Proc_HitRecord(-1, value, OverLimitType.Ov_HeatEnergy, death);
    }
    
 
    ///小射速机关固定增加的散热量
    private static readonly int bulletHeat = 10;
    ///大射速机关固定增加的散热量
    private static readonly int GolfHitHeat = 100;
    ///二临界区
    private static readonly float SecondStageHeatThreashold = 2f;
    ///瓦特每打光子弹热量扣血的扣血系数 
    private static readonly float GolfOverHeatPenaltyFactor = 0.00400f;
    /// <summary>
    /// 嗜血
    /// </summary>
    private static readonly float BloodLustThreashold = 0.2f;
    private static readonly float BloodLustRatio = 2f;

    #endregion
}
