/*
 * Builds per-robot-type configuration sync tabs. A lazily created single instance keeps a
 * dictionary from the integer value of each ROBOT_TYPE to a private builder method, and the static
 * CreateRobotConfigTab looks up the builder for a type and runs it. Each builder creates a new tab
 * object and pulls the robot's data, module count, module impact, over-power and armor settings
 * from the config getters. It copies them field by field into the tab's robotInitCfgTab, scaling
 * and casting to byte or ushort, and fills fixed limit tables. Instance must be read before
 * CreateRobotConfigTab is called, or that call returns null.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Pairs a registry of builders with a single shared instance. The builders are instance methods,
/// so each delegate stored in m_dic is bound to the object whose constructor registered it. A tab
/// is never cached: every request runs a builder that allocates a fresh tab and re-queries the
/// config getters.
/// </summary>
public class RobotConfigTabFactory
{
    /// <summary>
    /// Assigned only inside the Instance getter. An object made with the public constructor
    /// elsewhere does not land here, so CreateRobotConfigTab keeps returning null until Instance
    /// has been read at least once.
    /// </summary>
    private static RobotConfigTabFactory m_instance;

    /// <summary>
    /// Key is the int value of a ROBOT_TYPE member and value is a parameterless builder returning
    /// the tab as its base type. Init fills it with nine entries and nothing in this class adds or
    /// removes entries afterwards, so any other key fails the lookup in CreateRobotConfigTab.
    /// </summary>
    private Dictionary<int, Func<RobotConfigSyncTab>> m_dic = new Dictionary<int, Func<RobotConfigSyncTab>>();

	/// <summary>
	/// Public, so more than one factory object can exist, each with its own registry. Only the one
	/// created through Instance is reachable from the static CreateRobotConfigTab.
	/// </summary>
	public RobotConfigTabFactory()
	{
        // Runs exactly once per object. A second Init on the same object would throw
        // ArgumentException from Dictionary.Add, because all nine keys would already be present.
        Init();
	}

    /// <summary>
    /// Lazy accessor: the first read constructs the factory, which also fills its registry through
    /// Init, and stores it. Every later read returns that same object. Reading it is the step that
    /// makes CreateRobotConfigTab usable.
    /// </summary>
    public static RobotConfigTabFactory Instance
    {
        get
        {
            // This null check is the only point where m_instance is ever assigned. If the
            // constructor throws, the field stays null and the next read tries again.
            if (m_instance == null)
            {
                m_instance = new RobotConfigTabFactory();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Registers one builder per supported robot type. Each enum member is cast to int so the key
    /// matches the int that callers pass to CreateRobotConfigTab. Each method name converts to a
    /// Func&lt;RobotConfigSyncTab&gt; bound to this instance.
    /// </summary>
    private void Init()
    {
        // The order of these Add calls has no effect on lookup. What matters is that every key is
        // distinct: if two ROBOT_TYPE members shared a value, Add would throw and the factory
        // would never be constructed.
        m_dic.Add((int)ROBOT_TYPE.ROBOT_TYPE_INFANTRY,      OnCreateInfantryConfigTab);
        m_dic.Add((int)ROBOT_TYPE.ROBOT_TYPE_HERO,          OnCreateHeroConfigTab);
        // The engineer type is served by the builder named for sappers, which creates a
        // SapperRoboConfigtSyncTab.
        m_dic.Add((int)ROBOT_TYPE.ROBOT_TYPE_ENGINEER,      OnCreateSapperConfigTab);
        m_dic.Add((int)ROBOT_TYPE.ROBOT_TYPE_GUARD,         OnCreateGuardConfigTab);
        m_dic.Add((int)ROBOT_TYPE.ROBOT_TYPE_AIRPLANE,      OnCreateAirPlaneConfigTab);
        // The base, cruise-missile, radar and outpost entries all lead to builders that create a
        // BaseRobotConfigSyncTab and read the base robot's data config. They differ only in the
        // robot type used for the tab byte and for the module and armor lookups.
        m_dic.Add((int)ROBOT_TYPE.ROBOT_TYPE_BASE,          OnCreateBaseStationConfigTab);
        m_dic.Add((int)ROBOT_TYPE.ROBOT_TYPE_CRUISEMISSILE, OnCreateMissleConfigTab);
        m_dic.Add((int)ROBOT_TYPE.ROBOT_TYPE_RADAR,         OnCreateRadarConfigTab);
        // The last of nine entries. A robot type added to ROBOT_TYPE gets no tab until a builder
        // is written and registered here.
        m_dic.Add((int)ROBOT_TYPE.ROBOT_TYPE_OUTPOST,       OnCreateOutpostConfigTab); 
    }

    /// <summary>
    /// Static entry point that returns a freshly built tab for the given int robot type, or null
    /// when no factory instance exists yet. Tracing (int)ROBOT_TYPE.ROBOT_TYPE_HERO: the dictionary
    /// yields OnCreateHeroConfigTab, which returns a HeroRobotConfigSyncTab as RobotConfigSyncTab.
    /// An int that is not one of the nine registered keys makes the indexer throw
    /// KeyNotFoundException rather than return null.
    /// </summary>
    public static RobotConfigSyncTab CreateRobotConfigTab(int type)
    {
        // Checks the field directly and does not go through Instance, so this guard never creates
        // the factory. The null result is the only sign that Instance was not read first.
        if (m_instance == null)
            return null;
        // DynamicInvoke calls the delegate late-bound and returns object, so the result is cast
        // back to the base tab type. An exception thrown inside a builder, such as an index error
        // on the over-power list, reaches the caller wrapped in TargetInvocationException. Each
        // call allocates a new tab, so a caller may change the returned object without affecting
        // later calls.
        return (RobotConfigSyncTab)m_instance.m_dic[type].DynamicInvoke();
    }

    /// <summary>
    /// Base-station builder. It creates the tab with the type byte, gathers four config sources,
    /// copies the module, health, power, shooter, heat and armor sections into robotInitCfgTab, and
    /// returns it. None of the nine builders calls a shared helper, so a change to this field
    /// mapping has to be repeated in each of them.
    /// </summary>
    private RobotConfigSyncTab OnCreateBaseStationConfigTab()
    {
        // The robot type is narrowed to a byte for the tab's constructor. The same type is used
        // below as an int for the module and armor lookups, so the two always name the same robot.
        BaseRobotConfigSyncTab robotInitCfgTab = new BaseRobotConfigSyncTab((byte)ROBOT_TYPE.ROBOT_TYPE_BASE);
        // Reads the base data config for the official rule set. The outpost, radar and
        // cruise-missile builders make this identical call, so all four get the same health, power
        // and shooter numbers.
        RobotDataConfigItem robotConfig = RobotsConfig.GetBaseRobotDataConfig((int)ROBOT_INIT_CONFIG_TYPE.ROBOT_INIT_CONFIG_TYPE_OFFICIAL);
        // Module counts and module impact flags are looked up per robot type rather than per rule
        // set, unlike the data config on the line above.
        RobotModuleNumConfigItem modeNumConfig = RobotsConfig.GetRobotModuleNumConfig((int)ROBOT_TYPE.ROBOT_TYPE_BASE);
        RobotModuleImpConfigItem implConfig = RobotsConfig.GetRobotModuleImpConfig((int)ROBOT_TYPE.ROBOT_TYPE_BASE);
        // Indices 0 to 2 of this list are read for the power table below. A list with fewer than
        // three items throws ArgumentOutOfRangeException, which CreateRobotConfigTab passes on
        // wrapped in TargetInvocationException.
        List<OverPowerConfigItem> overPowerConfig = OverPowerConfig.GetConfig();
        //全文件统一赛制版本号
        robotInitCfgTab.robotInitCfgTab.robotConfigVersion = GlobeConfig.Robot_Config_Version;
        // Every builder sets red. A caller that needs the other side has to overwrite color on the
        // returned tab.
        robotInitCfgTab.robotInitCfgTab.color = (byte)RobotConfigType.ROBOT_COLOR_RED;
        // Count fields are copied without casts, so the config fields must already be assignable
        // to the tab's count fields.
        robotInitCfgTab.robotInitCfgTab.moudleNum.smallStrikeNum = modeNumConfig.smallAmorNum;                  // 小装甲数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.bigStrikeNum = modeNumConfig.bigAmorNum;                      // 大装甲数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.lightBarNUm = modeNumConfig.ledbarNum;                       // 灯条数量
        // The power module count is the constant 1 and is not taken from modeNumConfig, whatever
        // that config holds for this robot.
        robotInitCfgTab.robotInitCfgTab.moudleNum.powerNum = (byte)1;                       // 电源管理数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.smallShootNum = modeNumConfig.smallShooterNum;                // 小发射数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.bigShootNum = modeNumConfig.bigShooterNum;                   // 大发射数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.cameraNum = modeNumConfig.cameraRxNum;                       // 摄像头数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.rfidNum = modeNumConfig.rfidNum;                             // rfid数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.uwbNum = modeNumConfig.uwbNum;                               // UWB数量  
        // Convert.ToByte turns each impact flag into a byte. A true/false flag becomes 1 or 0,
        // while a numeric flag outside 0 to 255 would throw OverflowException instead of wrapping.
        robotInitCfgTab.robotInitCfgTab.moudleNum.smallArmorImp = Convert.ToByte(implConfig.isSmallAmorImp);   // 小装甲影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.bigArmorImp = Convert.ToByte(implConfig.isBigAmorImp);       // 大装甲影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.lightBrdImp = Convert.ToByte(implConfig.isLedBarImp);        // 灯条影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.powerBrdImp = Convert.ToByte(implConfig.isPowerImp);         // 电源管理影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.smallShotImp = Convert.ToByte(implConfig.isSmallShooterImp); // 小发射影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.bigShotImp = Convert.ToByte(implConfig.isBigShooterImp);     // 大发射影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.cameraImp = Convert.ToByte(implConfig.isCameraImp);          // 摄像头影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.rfidImp = Convert.ToByte(implConfig.isRfidImp);              // rfid影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.uwbImp = Convert.ToByte(implConfig.isUwbImp);                // UWB影响
        // The ushort casts in this section run unchecked. For an integer source only the low 16
        // bits survive, so 70000 arrives as 4464 and -1 as 65535. Config values must stay within 0
        // to 65535 to arrive unchanged.
        robotInitCfgTab.robotInitCfgTab.healthCalc.healthPointStart = (ushort)robotConfig.robotHP;              // 机器人起始血量
        robotInitCfgTab.robotInitCfgTab.healthCalc.healthPointFull = (ushort)robotConfig.robotMaxHP;            // 机器人最大血量
        robotInitCfgTab.robotInitCfgTab.healthCalc.bulletHurt = (ushort)robotConfig.bulletHurt;                 // 弹丸扣血量
        robotInitCfgTab.robotInitCfgTab.healthCalc.golfHurt = (ushort)robotConfig.golfHurt;                     // 小球扣血量
        robotInitCfgTab.robotInitCfgTab.healthCalc.impactHurt = (ushort)robotConfig.crashHurt;                  // 碰撞扣血值

        // Threshold and both buffer values come from the data config through the same unchecked
        // ushort casts as the health section.
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerThreshold = (ushort)robotConfig.fixedPower;              // 功率阈值
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerBuffer1 = (ushort)robotConfig.cachePowerThresholdRecoverable;// 可恢复功率缓冲
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerBuffer2 = (ushort)robotConfig.cachePowerThresholdUnrecoverable;//不可恢复功率缓冲基础值
        // The maximum power penalty is the constant 10000 and does not come from config. The
        // shooter and heat maximum-penalty constants below are also 10000, in every builder.
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerMaxhurt = 10000;                                         // 最大扣血值
        // Over-power fractions are scaled by 100 and truncated toward zero into a byte. For
        // example, 0.5 becomes 50 and 1.257 becomes 125.7, which truncates to 125. A fraction must
        // stay between 0 and 2.55 to fit a byte.
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[0] = (byte)(overPowerConfig[0].overPowerThreashold * 100f);                 // 功率超级电容阈值
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[1] = (byte)(overPowerConfig[1].overPowerThreashold * 100f);                 // 功率标准
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[2] = (byte)(overPowerConfig[2].overPowerThreashold * 100f);                 // 功率超级电容阈值
        // Slots 3 to 5 hold the penalties of list items 0, 1 and 2, in the same order as the
        // thresholds in slots 0 to 2. The resulting layout is threshold0, threshold1, threshold2,
        // penalty0, penalty1, penalty2, so slot 3 pairs with slot 0. The indexing requires
        // powerHurtTab to hold at least six entries.
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[3] = (byte)(overPowerConfig[0].overPowerPenalty * 100f);                 // 功率扣血系数
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[4] = (byte)(overPowerConfig[1].overPowerPenalty * 100f);                 // 功率扣血系数
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[5] = (byte)(overPowerConfig[2].overPowerPenalty * 100f);                 // 功率扣血系数

        // Shooter slot 0 is the small muzzle. Its threshold is assigned without a cast, so its
        // type follows the config field directly.
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdThreshold = robotConfig.fireSpeedSmallMuzzle;  // 小发射超速阈值
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdMaxHurt = 10000;                                // 小发射超速最大扣血
        // These six entries are constants: 0, 10, 5, 50, 10 and 100, in that order. The config is
        // not consulted for them, and every builder writes the same values.
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[0] = 0;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[1] = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[2] = 5;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[3] = 50;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[4] = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[5] = 100;
        // The heat threshold for slot 0 is filled from kineticEnergySmallMuzzle, narrowed with the
        // same unchecked ushort cast used for the health values.
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatSpdThreshold = (ushort)robotConfig.kineticEnergySmallMuzzle;//小发射热量阈值
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatSpdMaxHurt = 10000;                                     // 小发射热量最大扣血
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatHurtTab[0] = 5;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatHurtTab[1] = 2;
        // The cooldown frequency is the constant 10, and only the cooldown step per tick comes
        // from config.
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatCDFreq = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatCDStep = (ushort)robotConfig.coolDownSmallMuzzle;
        // 大
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdThreshold = robotConfig.fireSpeedBigMuzzle;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdMaxHurt = 10000;
        // The big-muzzle table uses different constants from slot 0: 0, 2, 10, 5, 20 and 10,
        // against 0, 10, 5, 50, 10 and 100 for the small muzzle.
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[0] = 0;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[1] = 2;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[2] = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[3] = 5;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[4] = 20;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[5] = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatSpdThreshold = (ushort)robotConfig.kineticEnergyBigMuzzle;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatSpdMaxHurt = 10000;
        // The heat penalty entries 5 and 2 and the cooldown frequency 10 match slot 0; only the
        // threshold and step come from the big-muzzle config.
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatHurtTab[0] = 5;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatHurtTab[1] = 2;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatCDFreq = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatCDStep = (ushort)robotConfig.coolDownBigMuzzle;

        // Armor parameters come from a separate config source keyed by the same robot type int as
        // the module lookups.
        robotInitCfgTab.robotInitCfgTab.armorData.armorParaData = ArmorParaConfig.GetArmorItemByRobotType((int)ROBOT_TYPE.ROBOT_TYPE_BASE);   // 装甲板参数

        // The concrete tab is returned as its base type so the method fits the
        // Func<RobotConfigSyncTab> stored in m_dic.
        return robotInitCfgTab;
    }

    /// <summary>
    /// Airplane builder. It follows the same field mapping, constants and casts as the base-station
    /// builder, differing only in the tab class, the data getter, and the robot type used for the
    /// module and armor lookups.
    /// </summary>
    private RobotConfigSyncTab OnCreateAirPlaneConfigTab()
    {
        // The airplane tab class gets the airplane type byte. Later code receives it through the
        // base-type return value.
        AirplaneRobotConfigSyncTab robotInitCfgTab = new AirplaneRobotConfigSyncTab((byte)ROBOT_TYPE.ROBOT_TYPE_AIRPLANE);
        // Uses the airplane-specific data getter with the official rule set, so health and power
        // values differ from the shared base data.
        RobotDataConfigItem robotConfig = RobotsConfig.GetAirplaneRobotDataConfig((int)ROBOT_INIT_CONFIG_TYPE.ROBOT_INIT_CONFIG_TYPE_OFFICIAL);
        RobotModuleNumConfigItem modeNumConfig = RobotsConfig.GetRobotModuleNumConfig((int)ROBOT_TYPE.ROBOT_TYPE_AIRPLANE);
        RobotModuleImpConfigItem implConfig = RobotsConfig.GetRobotModuleImpConfig((int)ROBOT_TYPE.ROBOT_TYPE_AIRPLANE);
        // Same three-item requirement on the over-power list as in the other builders; fewer items
        // throw before the tab is returned.
        List<OverPowerConfigItem> overPowerConfig = OverPowerConfig.GetConfig();
        //全文件统一赛制版本号
        robotInitCfgTab.robotInitCfgTab.robotConfigVersion = GlobeConfig.Robot_Config_Version;
        robotInitCfgTab.robotInitCfgTab.color = (byte)RobotConfigType.ROBOT_COLOR_RED;
        robotInitCfgTab.robotInitCfgTab.moudleNum.smallStrikeNum = modeNumConfig.smallAmorNum;                  // 小装甲数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.bigStrikeNum = modeNumConfig.bigAmorNum;                      // 大装甲数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.lightBarNUm = modeNumConfig.ledbarNum;                       // 灯条数量
        // Again a constant single power module, independent of the airplane's module count config.
        robotInitCfgTab.robotInitCfgTab.moudleNum.powerNum = (byte)1;                       // 电源管理数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.smallShootNum = modeNumConfig.smallShooterNum;                // 小发射数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.bigShootNum = modeNumConfig.bigShooterNum;                   // 大发射数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.cameraNum = modeNumConfig.cameraRxNum;                       // 摄像头数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.rfidNum = modeNumConfig.rfidNum;                             // rfid数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.uwbNum = modeNumConfig.uwbNum;                               // UWB数量  
        // Impact flags go through Convert.ToByte, so a true/false flag lands as 1 or 0 in the tab.
        robotInitCfgTab.robotInitCfgTab.moudleNum.smallArmorImp = Convert.ToByte(implConfig.isSmallAmorImp);   // 小装甲影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.bigArmorImp = Convert.ToByte(implConfig.isBigAmorImp);       // 大装甲影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.lightBrdImp = Convert.ToByte(implConfig.isLedBarImp);        // 灯条影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.powerBrdImp = Convert.ToByte(implConfig.isPowerImp);         // 电源管理影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.smallShotImp = Convert.ToByte(implConfig.isSmallShooterImp); // 小发射影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.bigShotImp = Convert.ToByte(implConfig.isBigShooterImp);     // 大发射影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.cameraImp = Convert.ToByte(implConfig.isCameraImp);          // 摄像头影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.rfidImp = Convert.ToByte(implConfig.isRfidImp);              // rfid影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.uwbImp = Convert.ToByte(implConfig.isUwbImp);                // UWB影响
        // Health values use unchecked ushort narrowing; an airplane HP config of 70000, for
        // instance, would arrive as 4464.
        robotInitCfgTab.robotInitCfgTab.healthCalc.healthPointStart = (ushort)robotConfig.robotHP;              // 机器人起始血量
        robotInitCfgTab.robotInitCfgTab.healthCalc.healthPointFull = (ushort)robotConfig.robotMaxHP;            // 机器人最大血量
        robotInitCfgTab.robotInitCfgTab.healthCalc.bulletHurt = (ushort)robotConfig.bulletHurt;                 // 弹丸扣血量
        robotInitCfgTab.robotInitCfgTab.healthCalc.golfHurt = (ushort)robotConfig.golfHurt;                     // 小球扣血量
        robotInitCfgTab.robotInitCfgTab.healthCalc.impactHurt = (ushort)robotConfig.crashHurt;                  // 碰撞扣血值

        robotInitCfgTab.robotInitCfgTab.gameLimit.powerThreshold = (ushort)robotConfig.fixedPower;              // 功率阈值
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerBuffer1 = (ushort)robotConfig.cachePowerThresholdRecoverable;// 可恢复功率缓冲
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerBuffer2 = (ushort)robotConfig.cachePowerThresholdUnrecoverable;//不可恢复功率缓冲基础值
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerMaxhurt = 10000;                                         // 最大扣血值
        // Same percentage scaling as elsewhere: a threshold of 0.8 is written as 80, and any
        // fractional part left after multiplying by 100 is dropped.
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[0] = (byte)(overPowerConfig[0].overPowerThreashold * 100f);                 // 功率超级电容阈值
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[1] = (byte)(overPowerConfig[1].overPowerThreashold * 100f);                 // 功率标准
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[2] = (byte)(overPowerConfig[2].overPowerThreashold * 100f);                 // 功率超级电容阈值
        // Penalties fill slots 3 to 5 in list order, after the three thresholds.
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[3] = (byte)(overPowerConfig[0].overPowerPenalty * 100f);                 // 功率扣血系数
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[4] = (byte)(overPowerConfig[1].overPowerPenalty * 100f);                 // 功率扣血系数
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[5] = (byte)(overPowerConfig[2].overPowerPenalty * 100f);                 // 功率扣血系数

        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdThreshold = robotConfig.fireSpeedSmallMuzzle;  // 小发射超速阈值
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdMaxHurt = 10000;                                // 小发射超速最大扣血
        // Fixed small-muzzle table, identical to the base-station builder's: 0, 10, 5, 50, 10,
        // 100.
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[0] = 0;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[1] = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[2] = 5;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[3] = 50;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[4] = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[5] = 100;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatSpdThreshold = (ushort)robotConfig.kineticEnergySmallMuzzle;//小发射热量阈值
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatSpdMaxHurt = 10000;                                     // 小发射热量最大扣血
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatHurtTab[0] = 5;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatHurtTab[1] = 2;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatCDFreq = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatCDStep = (ushort)robotConfig.coolDownSmallMuzzle;
        // 大
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdThreshold = robotConfig.fireSpeedBigMuzzle;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdMaxHurt = 10000;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[0] = 0;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[1] = 2;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[2] = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[3] = 5;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[4] = 20;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[5] = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatSpdThreshold = (ushort)robotConfig.kineticEnergyBigMuzzle;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatSpdMaxHurt = 10000;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatHurtTab[0] = 5;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatHurtTab[1] = 2;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatCDFreq = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatCDStep = (ushort)robotConfig.coolDownBigMuzzle;

        // Armor data is looked up for the airplane type, matching the type passed to the module
        // lookups at the top of this method.
        robotInitCfgTab.robotInitCfgTab.armorData.armorParaData = ArmorParaConfig.GetArmorItemByRobotType((int)ROBOT_TYPE.ROBOT_TYPE_AIRPLANE);   // 装甲板参数

        return robotInitCfgTab;
    }

    /// <summary>
    /// Guard builder. It uses the guard tab class and guard data getter; the rest of the mapping
    /// matches the other builders line for line.
    /// </summary>
    private RobotConfigSyncTab OnCreateGuardConfigTab()
    {
        // The guard tab receives the guard type byte, the same value that keys this builder in
        // m_dic.
        GuardRobotConfigSyncTab robotInitCfgTab = new GuardRobotConfigSyncTab((byte)ROBOT_TYPE.ROBOT_TYPE_GUARD);
        // The guard data getter takes the official rule set, as the base, airplane and sapper
        // builders do.
        RobotDataConfigItem robotConfig = RobotsConfig.GetGuardRobotDataConfig((int)ROBOT_INIT_CONFIG_TYPE.ROBOT_INIT_CONFIG_TYPE_OFFICIAL);
        // Module counts and impact flags are looked up with the guard type, so a guard with no big
        // shooter simply gets whatever count the config holds, possibly 0.
        RobotModuleNumConfigItem modeNumConfig = RobotsConfig.GetRobotModuleNumConfig((int)ROBOT_TYPE.ROBOT_TYPE_GUARD);
        RobotModuleImpConfigItem implConfig = RobotsConfig.GetRobotModuleImpConfig((int)ROBOT_TYPE.ROBOT_TYPE_GUARD);
        List<OverPowerConfigItem> overPowerConfig = OverPowerConfig.GetConfig();
        //全文件统一赛制版本号
        robotInitCfgTab.robotInitCfgTab.robotConfigVersion = GlobeConfig.Robot_Config_Version;
        robotInitCfgTab.robotInitCfgTab.color = (byte)RobotConfigType.ROBOT_COLOR_RED;
        robotInitCfgTab.robotInitCfgTab.moudleNum.smallStrikeNum = modeNumConfig.smallAmorNum;                  // 小装甲数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.bigStrikeNum = modeNumConfig.bigAmorNum;                      // 大装甲数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.lightBarNUm = modeNumConfig.ledbarNum;                       // 灯条数量
        // Constant 1 for the power module count, as in every builder.
        robotInitCfgTab.robotInitCfgTab.moudleNum.powerNum = (byte)1;                       // 电源管理数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.smallShootNum = modeNumConfig.smallShooterNum;                // 小发射数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.bigShootNum = modeNumConfig.bigShooterNum;                   // 大发射数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.cameraNum = modeNumConfig.cameraRxNum;                       // 摄像头数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.rfidNum = modeNumConfig.rfidNum;                             // rfid数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.uwbNum = modeNumConfig.uwbNum;                               // UWB数量  
        robotInitCfgTab.robotInitCfgTab.moudleNum.smallArmorImp = Convert.ToByte(implConfig.isSmallAmorImp);   // 小装甲影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.bigArmorImp = Convert.ToByte(implConfig.isBigAmorImp);       // 大装甲影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.lightBrdImp = Convert.ToByte(implConfig.isLedBarImp);        // 灯条影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.powerBrdImp = Convert.ToByte(implConfig.isPowerImp);         // 电源管理影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.smallShotImp = Convert.ToByte(implConfig.isSmallShooterImp); // 小发射影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.bigShotImp = Convert.ToByte(implConfig.isBigShooterImp);     // 大发射影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.cameraImp = Convert.ToByte(implConfig.isCameraImp);          // 摄像头影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.rfidImp = Convert.ToByte(implConfig.isRfidImp);              // rfid影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.uwbImp = Convert.ToByte(implConfig.isUwbImp);                // UWB影响
        // Start and full health are copied separately; neither the code here nor any builder
        // checks that start health does not exceed full health.
        robotInitCfgTab.robotInitCfgTab.healthCalc.healthPointStart = (ushort)robotConfig.robotHP;              // 机器人起始血量
        robotInitCfgTab.robotInitCfgTab.healthCalc.healthPointFull = (ushort)robotConfig.robotMaxHP;            // 机器人最大血量
        robotInitCfgTab.robotInitCfgTab.healthCalc.bulletHurt = (ushort)robotConfig.bulletHurt;                 // 弹丸扣血量
        robotInitCfgTab.robotInitCfgTab.healthCalc.golfHurt = (ushort)robotConfig.golfHurt;                     // 小球扣血量
        robotInitCfgTab.robotInitCfgTab.healthCalc.impactHurt = (ushort)robotConfig.crashHurt;                  // 碰撞扣血值

        robotInitCfgTab.robotInitCfgTab.gameLimit.powerThreshold = (ushort)robotConfig.fixedPower;              // 功率阈值
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerBuffer1 = (ushort)robotConfig.cachePowerThresholdRecoverable;// 可恢复功率缓冲
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerBuffer2 = (ushort)robotConfig.cachePowerThresholdUnrecoverable;//不可恢复功率缓冲基础值
        // Constant 10000 for the maximum power penalty, independent of the guard's config.
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerMaxhurt = 10000;                                         // 最大扣血值

        // Threshold scaled to a byte percentage; 0.35 becomes 35, and a value above 2.55 does not
        // fit a byte.
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[0] = (byte)(overPowerConfig[0].overPowerThreashold * 100f);                 // 功率超级电容阈值
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[1] = (byte)(overPowerConfig[1].overPowerThreashold * 100f);                 // 功率标准
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[2] = (byte)(overPowerConfig[2].overPowerThreashold * 100f);                 // 功率超级电容阈值
        // Penalties in slots 3 to 5 follow the thresholds in the same item order.
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[3] = (byte)(overPowerConfig[0].overPowerPenalty * 100f);                 // 功率扣血系数
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[4] = (byte)(overPowerConfig[1].overPowerPenalty * 100f);                 // 功率扣血系数
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[5] = (byte)(overPowerConfig[2].overPowerPenalty * 100f);                 // 功率扣血系数

        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdThreshold = robotConfig.fireSpeedSmallMuzzle;  // 小发射超速阈值
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdMaxHurt = 10000;                                // 小发射超速最大扣血
        // The same six fixed small-muzzle constants as the other builders.
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[0] = 0;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[1] = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[2] = 5;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[3] = 50;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[4] = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[5] = 100;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatSpdThreshold = (ushort)robotConfig.kineticEnergySmallMuzzle;//小发射热量阈值
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatSpdMaxHurt = 10000;                                     // 小发射热量最大扣血
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatHurtTab[0] = 5;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatHurtTab[1] = 2;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatCDFreq = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatCDStep = (ushort)robotConfig.coolDownSmallMuzzle;
        // 大
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdThreshold = robotConfig.fireSpeedBigMuzzle;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdMaxHurt = 10000;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[0] = 0;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[1] = 2;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[2] = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[3] = 5;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[4] = 20;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[5] = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatSpdThreshold = (ushort)robotConfig.kineticEnergyBigMuzzle;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatSpdMaxHurt = 10000;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatHurtTab[0] = 5;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatHurtTab[1] = 2;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatCDFreq = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatCDStep = (ushort)robotConfig.coolDownBigMuzzle;

        // Armor data is fetched for the guard type.
        robotInitCfgTab.robotInitCfgTab.armorData.armorParaData = ArmorParaConfig.GetArmorItemByRobotType((int)ROBOT_TYPE.ROBOT_TYPE_GUARD);   // 装甲板参数

        return robotInitCfgTab;
    }

    /// <summary>
    /// Hero builder. Apart from its data lookup argument, it matches the other builders field for
    /// field.
    /// </summary>
    private RobotConfigSyncTab OnCreateHeroConfigTab()
    {
        // The hero tab is created with the hero type byte.
        HeroRobotConfigSyncTab robotInitCfgTab = new HeroRobotConfigSyncTab((byte)ROBOT_TYPE.ROBOT_TYPE_HERO);
        // Passes the literal 1 to the hero data getter, where most builders pass the official
        // config type enum. The two agree only if that enum member's value is 1.
        RobotDataConfigItem robotConfig = RobotsConfig.GetHeroRobotDataConfig(1);
        RobotModuleNumConfigItem modeNumConfig = RobotsConfig.GetRobotModuleNumConfig((int)ROBOT_TYPE.ROBOT_TYPE_HERO);
        RobotModuleImpConfigItem implConfig = RobotsConfig.GetRobotModuleImpConfig((int)ROBOT_TYPE.ROBOT_TYPE_HERO);
        // The over-power list is read again here; each builder calls the getter itself instead of
        // sharing one result.
        List<OverPowerConfigItem> overPowerConfig = OverPowerConfig.GetConfig();
        //全文件统一赛制版本号
        robotInitCfgTab.robotInitCfgTab.robotConfigVersion = GlobeConfig.Robot_Config_Version;
        robotInitCfgTab.robotInitCfgTab.color = (byte)RobotConfigType.ROBOT_COLOR_RED;
        robotInitCfgTab.robotInitCfgTab.moudleNum.smallStrikeNum = modeNumConfig.smallAmorNum;                  // 小装甲数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.bigStrikeNum = modeNumConfig.bigAmorNum;                      // 大装甲数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.lightBarNUm = modeNumConfig.ledbarNum;                       // 灯条数量
        // The power module count is fixed at 1 for the hero as well.
        robotInitCfgTab.robotInitCfgTab.moudleNum.powerNum = (byte)1;                       // 电源管理数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.smallShootNum = modeNumConfig.smallShooterNum;                // 小发射数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.bigShootNum = modeNumConfig.bigShooterNum;                   // 大发射数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.cameraNum = modeNumConfig.cameraRxNum;                       // 摄像头数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.rfidNum = modeNumConfig.rfidNum;                             // rfid数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.uwbNum = modeNumConfig.uwbNum;                               // UWB数量  
        // Each impact flag becomes one byte through Convert.ToByte.
        robotInitCfgTab.robotInitCfgTab.moudleNum.smallArmorImp = Convert.ToByte(implConfig.isSmallAmorImp);   // 小装甲影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.bigArmorImp = Convert.ToByte(implConfig.isBigAmorImp);       // 大装甲影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.lightBrdImp = Convert.ToByte(implConfig.isLedBarImp);        // 灯条影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.powerBrdImp = Convert.ToByte(implConfig.isPowerImp);         // 电源管理影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.smallShotImp = Convert.ToByte(implConfig.isSmallShooterImp); // 小发射影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.bigShotImp = Convert.ToByte(implConfig.isBigShooterImp);     // 大发射影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.cameraImp = Convert.ToByte(implConfig.isCameraImp);          // 摄像头影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.rfidImp = Convert.ToByte(implConfig.isRfidImp);              // rfid影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.uwbImp = Convert.ToByte(implConfig.isUwbImp);                // UWB影响
        // The hero's health values are narrowed to ushort; with an HP of 65536, for example, the
        // tab would hold 0.
        robotInitCfgTab.robotInitCfgTab.healthCalc.healthPointStart = (ushort)robotConfig.robotHP;              // 机器人起始血量
        robotInitCfgTab.robotInitCfgTab.healthCalc.healthPointFull = (ushort)robotConfig.robotMaxHP;            // 机器人最大血量
        robotInitCfgTab.robotInitCfgTab.healthCalc.bulletHurt = (ushort)robotConfig.bulletHurt;                 // 弹丸扣血量
        robotInitCfgTab.robotInitCfgTab.healthCalc.golfHurt = (ushort)robotConfig.golfHurt;                     // 小球扣血量
        robotInitCfgTab.robotInitCfgTab.healthCalc.impactHurt = (ushort)robotConfig.crashHurt;                  // 碰撞扣血值

        robotInitCfgTab.robotInitCfgTab.gameLimit.powerThreshold = (ushort)robotConfig.fixedPower;              // 功率阈值
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerBuffer1 = (ushort)robotConfig.cachePowerThresholdRecoverable;// 可恢复功率缓冲
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerBuffer2 = (ushort)robotConfig.cachePowerThresholdUnrecoverable;//不可恢复功率缓冲基础值
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerMaxhurt = 10000;                                         // 最大扣血值
        // The three thresholds take slots 0 to 2 as whole percentages, truncated.
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[0] = (byte)(overPowerConfig[0].overPowerThreashold * 100f);                 // 功率超级电容阈值
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[1] = (byte)(overPowerConfig[1].overPowerThreashold * 100f);                 // 功率标准
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[2] = (byte)(overPowerConfig[2].overPowerThreashold * 100f);                 // 功率超级电容阈值
        // Slots 3 to 5 take the three penalties scaled the same way; a penalty of 0.1 is written
        // as 10.
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[3] = (byte)(overPowerConfig[0].overPowerPenalty * 100f);                 // 功率扣血系数
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[4] = (byte)(overPowerConfig[1].overPowerPenalty * 100f);                 // 功率扣血系数
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[5] = (byte)(overPowerConfig[2].overPowerPenalty * 100f);                 // 功率扣血系数

        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdThreshold = robotConfig.fireSpeedSmallMuzzle;  // 小发射超速阈值
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdMaxHurt = 10000;                                // 小发射超速最大扣血
        // The fixed small-muzzle constants, unchanged for the hero.
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[0] = 0;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[1] = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[2] = 5;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[3] = 50;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[4] = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[5] = 100;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatSpdThreshold = (ushort)robotConfig.kineticEnergySmallMuzzle;//小发射热量阈值
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatSpdMaxHurt = 10000;                                     // 小发射热量最大扣血
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatHurtTab[0] = 5;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatHurtTab[1] = 2;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatCDFreq = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatCDStep = (ushort)robotConfig.coolDownSmallMuzzle;
        // 大
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdThreshold = robotConfig.fireSpeedBigMuzzle;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdMaxHurt = 10000;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[0] = 0;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[1] = 2;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[2] = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[3] = 5;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[4] = 20;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[5] = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatSpdThreshold = (ushort)robotConfig.kineticEnergyBigMuzzle;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatSpdMaxHurt = 10000;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatHurtTab[0] = 5;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatHurtTab[1] = 2;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatCDFreq = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatCDStep = (ushort)robotConfig.coolDownBigMuzzle;
        // Armor data for the hero type is assigned directly after the heat limits.
        robotInitCfgTab.robotInitCfgTab.armorData.armorParaData = ArmorParaConfig.GetArmorItemByRobotType((int)ROBOT_TYPE.ROBOT_TYPE_HERO);   // 装甲板参数

        return robotInitCfgTab;
    }

    /// <summary>
    /// Sapper builder, registered under the engineer type. It uses the same mapping as the others.
    /// </summary>
    private RobotConfigSyncTab OnCreateSapperConfigTab()
    {
        // The tab class is SapperRoboConfigtSyncTab, constructed with the engineer type byte
        // rather than a separate sapper value.
        SapperRoboConfigtSyncTab robotInitCfgTab = new SapperRoboConfigtSyncTab((byte)ROBOT_TYPE.ROBOT_TYPE_ENGINEER);
        // The sapper data getter takes the official rule set.
        RobotDataConfigItem robotConfig = RobotsConfig.GetSapperRobotDataConfig((int)ROBOT_INIT_CONFIG_TYPE.ROBOT_INIT_CONFIG_TYPE_OFFICIAL);
        // Module and impact lookups use the engineer type, the same key that routes to this
        // builder.
        RobotModuleNumConfigItem modeNumConfig = RobotsConfig.GetRobotModuleNumConfig((int)ROBOT_TYPE.ROBOT_TYPE_ENGINEER);
        RobotModuleImpConfigItem implConfig = RobotsConfig.GetRobotModuleImpConfig((int)ROBOT_TYPE.ROBOT_TYPE_ENGINEER);
        List<OverPowerConfigItem> overPowerConfig = OverPowerConfig.GetConfig();
        //全文件统一赛制版本号
        robotInitCfgTab.robotInitCfgTab.robotConfigVersion = GlobeConfig.Robot_Config_Version;
        robotInitCfgTab.robotInitCfgTab.color = (byte)RobotConfigType.ROBOT_COLOR_RED;
        robotInitCfgTab.robotInitCfgTab.moudleNum.smallStrikeNum = modeNumConfig.smallAmorNum;                  // 小装甲数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.bigStrikeNum = modeNumConfig.bigAmorNum;                      // 大装甲数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.lightBarNUm = modeNumConfig.ledbarNum;                       // 灯条数量
        // A single power module, as for every robot type.
        robotInitCfgTab.robotInitCfgTab.moudleNum.powerNum = (byte)1;                       // 电源管理数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.smallShootNum = modeNumConfig.smallShooterNum;                // 小发射数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.bigShootNum = modeNumConfig.bigShooterNum;                   // 大发射数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.cameraNum = modeNumConfig.cameraRxNum;                       // 摄像头数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.rfidNum = modeNumConfig.rfidNum;                             // rfid数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.uwbNum = modeNumConfig.uwbNum;                               // UWB数量  
        robotInitCfgTab.robotInitCfgTab.moudleNum.smallArmorImp = Convert.ToByte(implConfig.isSmallAmorImp);   // 小装甲影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.bigArmorImp = Convert.ToByte(implConfig.isBigAmorImp);       // 大装甲影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.lightBrdImp = Convert.ToByte(implConfig.isLedBarImp);        // 灯条影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.powerBrdImp = Convert.ToByte(implConfig.isPowerImp);         // 电源管理影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.smallShotImp = Convert.ToByte(implConfig.isSmallShooterImp); // 小发射影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.bigShotImp = Convert.ToByte(implConfig.isBigShooterImp);     // 大发射影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.cameraImp = Convert.ToByte(implConfig.isCameraImp);          // 摄像头影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.rfidImp = Convert.ToByte(implConfig.isRfidImp);              // rfid影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.uwbImp = Convert.ToByte(implConfig.isUwbImp);                // UWB影响
        // Health fields are narrowed the same way as in the other builders, keeping only the low
        // 16 bits of an integer value.
        robotInitCfgTab.robotInitCfgTab.healthCalc.healthPointStart = (ushort)robotConfig.robotHP;              // 机器人起始血量
        robotInitCfgTab.robotInitCfgTab.healthCalc.healthPointFull = (ushort)robotConfig.robotMaxHP;            // 机器人最大血量
        robotInitCfgTab.robotInitCfgTab.healthCalc.bulletHurt = (ushort)robotConfig.bulletHurt;                 // 弹丸扣血量
        robotInitCfgTab.robotInitCfgTab.healthCalc.golfHurt = (ushort)robotConfig.golfHurt;                     // 小球扣血量
        robotInitCfgTab.robotInitCfgTab.healthCalc.impactHurt = (ushort)robotConfig.crashHurt;                  // 碰撞扣血值

        robotInitCfgTab.robotInitCfgTab.gameLimit.powerThreshold = (ushort)robotConfig.fixedPower;              // 功率阈值
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerBuffer1 = (ushort)robotConfig.cachePowerThresholdRecoverable;// 可恢复功率缓冲
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerBuffer2 = (ushort)robotConfig.cachePowerThresholdUnrecoverable;//不可恢复功率缓冲基础值
        // The fixed maximum power penalty of 10000.
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerMaxhurt = 10000;                                         // 最大扣血值

        // Threshold percentages follow the same truncation; 0.999 times 100 gives 99.9, stored as
        // 99.
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[0] = (byte)(overPowerConfig[0].overPowerThreashold * 100f);                 // 功率超级电容阈值
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[1] = (byte)(overPowerConfig[1].overPowerThreashold * 100f);                 // 功率标准
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[2] = (byte)(overPowerConfig[2].overPowerThreashold * 100f);                 // 功率超级电容阈值
        // Penalties follow in slots 3 to 5.
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[3] = (byte)(overPowerConfig[0].overPowerPenalty * 100f);                 // 功率扣血系数
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[4] = (byte)(overPowerConfig[1].overPowerPenalty * 100f);                 // 功率扣血系数
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[5] = (byte)(overPowerConfig[2].overPowerPenalty * 100f);                 // 功率扣血系数

        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdThreshold = robotConfig.fireSpeedSmallMuzzle;  // 小发射超速阈值
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdMaxHurt = 10000;                                // 小发射超速最大扣血
        // The fixed six-entry small-muzzle table.
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[0] = 0;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[1] = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[2] = 5;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[3] = 50;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[4] = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[5] = 100;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatSpdThreshold = (ushort)robotConfig.kineticEnergySmallMuzzle;//小发射热量阈值
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatSpdMaxHurt = 10000;                                     // 小发射热量最大扣血
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatHurtTab[0] = 5;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatHurtTab[1] = 2;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatCDFreq = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatCDStep = (ushort)robotConfig.coolDownSmallMuzzle;
        // 大
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdThreshold = robotConfig.fireSpeedBigMuzzle;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdMaxHurt = 10000;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[0] = 0;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[1] = 2;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[2] = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[3] = 5;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[4] = 20;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[5] = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatSpdThreshold = (ushort)robotConfig.kineticEnergyBigMuzzle;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatSpdMaxHurt = 10000;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatHurtTab[0] = 5;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatHurtTab[1] = 2;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatCDFreq = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatCDStep = (ushort)robotConfig.coolDownBigMuzzle;
        // Armor data is keyed by the engineer type.
        robotInitCfgTab.robotInitCfgTab.armorData.armorParaData = ArmorParaConfig.GetArmorItemByRobotType((int)ROBOT_TYPE.ROBOT_TYPE_ENGINEER);   // 装甲板参数

        return robotInitCfgTab;
    }

    /// <summary>
    /// Infantry builder. Like the hero builder, it passes a literal to its data getter; the rest of
    /// its mapping is the same as the others.
    /// </summary>
    private RobotConfigSyncTab OnCreateInfantryConfigTab()
    {
        // The infantry tab gets the infantry type byte.
        InfantryRobotConfigSyncTab robotInitCfgTab = new InfantryRobotConfigSyncTab((byte)ROBOT_TYPE.ROBOT_TYPE_INFANTRY);
        // The data getter receives 1 directly instead of the official config type enum used by
        // most builders, so its result depends on what 1 selects in that getter.
        RobotDataConfigItem robotConfig = RobotsConfig.GetInfantaryRobotDataConfig(1);
        RobotModuleNumConfigItem modeNumConfig = RobotsConfig.GetRobotModuleNumConfig((int)ROBOT_TYPE.ROBOT_TYPE_INFANTRY);
        RobotModuleImpConfigItem implConfig = RobotsConfig.GetRobotModuleImpConfig((int)ROBOT_TYPE.ROBOT_TYPE_INFANTRY);
        // The three-item requirement on the over-power list applies here too.
        List<OverPowerConfigItem> overPowerConfig = OverPowerConfig.GetConfig();
        //全文件统一赛制版本号
        robotInitCfgTab.robotInitCfgTab.robotConfigVersion = GlobeConfig.Robot_Config_Version;
        robotInitCfgTab.robotInitCfgTab.color = (byte)RobotConfigType.ROBOT_COLOR_RED;
        robotInitCfgTab.robotInitCfgTab.moudleNum.smallStrikeNum = modeNumConfig.smallAmorNum;                  // 小装甲数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.bigStrikeNum = modeNumConfig.bigAmorNum;                      // 大装甲数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.lightBarNUm = modeNumConfig.ledbarNum;                       // 灯条数量
        // The power module count is the fixed 1.
        robotInitCfgTab.robotInitCfgTab.moudleNum.powerNum = (byte)1;                       // 电源管理数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.smallShootNum = modeNumConfig.smallShooterNum;                // 小发射数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.bigShootNum = modeNumConfig.bigShooterNum;                   // 大发射数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.cameraNum = modeNumConfig.cameraRxNum;                       // 摄像头数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.rfidNum = modeNumConfig.rfidNum;                             // rfid数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.uwbNum = modeNumConfig.uwbNum;                               // UWB数量  
        // Impact flags are converted to bytes one by one.
        robotInitCfgTab.robotInitCfgTab.moudleNum.smallArmorImp = Convert.ToByte(implConfig.isSmallAmorImp);   // 小装甲影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.bigArmorImp = Convert.ToByte(implConfig.isBigAmorImp);       // 大装甲影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.lightBrdImp = Convert.ToByte(implConfig.isLedBarImp);        // 灯条影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.powerBrdImp = Convert.ToByte(implConfig.isPowerImp);         // 电源管理影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.smallShotImp = Convert.ToByte(implConfig.isSmallShooterImp); // 小发射影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.bigShotImp = Convert.ToByte(implConfig.isBigShooterImp);     // 大发射影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.cameraImp = Convert.ToByte(implConfig.isCameraImp);          // 摄像头影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.rfidImp = Convert.ToByte(implConfig.isRfidImp);              // rfid影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.uwbImp = Convert.ToByte(implConfig.isUwbImp);                // UWB影响
        // Infantry health values go through unchecked ushort narrowing.
        robotInitCfgTab.robotInitCfgTab.healthCalc.healthPointStart = (ushort)robotConfig.robotHP;              // 机器人起始血量
        robotInitCfgTab.robotInitCfgTab.healthCalc.healthPointFull = (ushort)robotConfig.robotMaxHP;            // 机器人最大血量
        robotInitCfgTab.robotInitCfgTab.healthCalc.bulletHurt = (ushort)robotConfig.bulletHurt;                 // 弹丸扣血量
        robotInitCfgTab.robotInitCfgTab.healthCalc.golfHurt = (ushort)robotConfig.golfHurt;                     // 小球扣血量
        robotInitCfgTab.robotInitCfgTab.healthCalc.impactHurt = (ushort)robotConfig.crashHurt;                  // 碰撞扣血值

        robotInitCfgTab.robotInitCfgTab.gameLimit.powerThreshold = (ushort)robotConfig.fixedPower;              // 功率阈值
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerBuffer1 = (ushort)robotConfig.cachePowerThresholdRecoverable;// 可恢复功率缓冲
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerBuffer2 = (ushort)robotConfig.cachePowerThresholdUnrecoverable;//不可恢复功率缓冲基础值
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerMaxhurt = 10000;                                         // 最大扣血值

        // The first over-power threshold is scaled by 100 and truncated into slot 0.
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[0] = (byte)(overPowerConfig[0].overPowerThreashold * 100f);                 // 功率超级电容阈值
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[1] = (byte)(overPowerConfig[1].overPowerThreashold * 100f);                 // 功率标准
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[2] = (byte)(overPowerConfig[2].overPowerThreashold * 100f);                 // 功率超级电容阈值
        // Penalties fill slots 3 to 5.
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[3] = (byte)(overPowerConfig[0].overPowerPenalty * 100f);                 // 功率扣血系数
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[4] = (byte)(overPowerConfig[1].overPowerPenalty * 100f);                 // 功率扣血系数
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[5] = (byte)(overPowerConfig[2].overPowerPenalty * 100f);                 // 功率扣血系数

        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdThreshold = robotConfig.fireSpeedSmallMuzzle;  // 小发射超速阈值
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdMaxHurt = 10000;                                // 小发射超速最大扣血
        // The constant small-muzzle table again; config values never reach these six entries.
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[0] = 0;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[1] = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[2] = 5;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[3] = 50;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[4] = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[5] = 100;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatSpdThreshold = (ushort)robotConfig.kineticEnergySmallMuzzle;//小发射热量阈值
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatSpdMaxHurt = 10000;                                     // 小发射热量最大扣血
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatHurtTab[0] = 5;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatHurtTab[1] = 2;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatCDFreq = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatCDStep = (ushort)robotConfig.coolDownSmallMuzzle;
        // 大
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdThreshold = robotConfig.fireSpeedBigMuzzle;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdMaxHurt = 10000;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[0] = 0;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[1] = 2;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[2] = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[3] = 5;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[4] = 20;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[5] = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatSpdThreshold = (ushort)robotConfig.kineticEnergyBigMuzzle;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatSpdMaxHurt = 10000;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatHurtTab[0] = 5;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatHurtTab[1] = 2;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatCDFreq = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatCDStep = (ushort)robotConfig.coolDownBigMuzzle;
        // Armor data is keyed by the infantry type.
        robotInitCfgTab.robotInitCfgTab.armorData.armorParaData = ArmorParaConfig.GetArmorItemByRobotType((int)ROBOT_TYPE.ROBOT_TYPE_INFANTRY);   // 装甲板参数

        return robotInitCfgTab;
    }

    /// <summary>
    /// Outpost builder. It reuses the base tab class and the base robot's data config, so its
    /// health, power and shooter numbers match the base station's. Only the module counts, impact
    /// flags and armor data come from outpost-specific lookups.
    /// </summary>
    private RobotConfigSyncTab OnCreateOutpostConfigTab()
    {
        // A BaseRobotConfigSyncTab is created, but with the outpost type byte, which keeps the tab
        // distinguishable from the base station's.
        BaseRobotConfigSyncTab robotInitCfgTab = new BaseRobotConfigSyncTab((byte)ROBOT_TYPE.ROBOT_TYPE_OUTPOST);
        // This is the same call as in the base-station builder; the outpost has no data getter of
        // its own here.
        RobotDataConfigItem robotConfig = RobotsConfig.GetBaseRobotDataConfig((int)ROBOT_INIT_CONFIG_TYPE.ROBOT_INIT_CONFIG_TYPE_OFFICIAL);
        // Module counts and impact flags switch to the outpost type, so this is where the outpost
        // tab differs from the base station's.
        RobotModuleNumConfigItem modeNumConfig = RobotsConfig.GetRobotModuleNumConfig((int)ROBOT_TYPE.ROBOT_TYPE_OUTPOST);
        RobotModuleImpConfigItem implConfig = RobotsConfig.GetRobotModuleImpConfig((int)ROBOT_TYPE.ROBOT_TYPE_OUTPOST);
        List<OverPowerConfigItem> overPowerConfig = OverPowerConfig.GetConfig();
        //全文件统一赛制版本号
        robotInitCfgTab.robotInitCfgTab.robotConfigVersion = GlobeConfig.Robot_Config_Version;
        robotInitCfgTab.robotInitCfgTab.color = (byte)RobotConfigType.ROBOT_COLOR_RED;
        robotInitCfgTab.robotInitCfgTab.moudleNum.smallStrikeNum = modeNumConfig.smallAmorNum;                  // 小装甲数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.bigStrikeNum = modeNumConfig.bigAmorNum;                      // 大装甲数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.lightBarNUm = modeNumConfig.ledbarNum;                       // 灯条数量
        // The power module count is fixed at 1.
        robotInitCfgTab.robotInitCfgTab.moudleNum.powerNum = (byte)1;                       // 电源管理数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.smallShootNum = modeNumConfig.smallShooterNum;                // 小发射数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.bigShootNum = modeNumConfig.bigShooterNum;                   // 大发射数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.cameraNum = modeNumConfig.cameraRxNum;                       // 摄像头数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.rfidNum = modeNumConfig.rfidNum;                             // rfid数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.uwbNum = modeNumConfig.uwbNum;                               // UWB数量  
        robotInitCfgTab.robotInitCfgTab.moudleNum.smallArmorImp = Convert.ToByte(implConfig.isSmallAmorImp);   // 小装甲影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.bigArmorImp = Convert.ToByte(implConfig.isBigAmorImp);       // 大装甲影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.lightBrdImp = Convert.ToByte(implConfig.isLedBarImp);        // 灯条影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.powerBrdImp = Convert.ToByte(implConfig.isPowerImp);         // 电源管理影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.smallShotImp = Convert.ToByte(implConfig.isSmallShooterImp); // 小发射影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.bigShotImp = Convert.ToByte(implConfig.isBigShooterImp);     // 大发射影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.cameraImp = Convert.ToByte(implConfig.isCameraImp);          // 摄像头影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.rfidImp = Convert.ToByte(implConfig.isRfidImp);              // rfid影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.uwbImp = Convert.ToByte(implConfig.isUwbImp);                // UWB影响
        // The health values come from the base data config, so an outpost starts with the same HP
        // as the base station.
        robotInitCfgTab.robotInitCfgTab.healthCalc.healthPointStart = (ushort)robotConfig.robotHP;              // 机器人起始血量
        robotInitCfgTab.robotInitCfgTab.healthCalc.healthPointFull = (ushort)robotConfig.robotMaxHP;            // 机器人最大血量
        robotInitCfgTab.robotInitCfgTab.healthCalc.bulletHurt = (ushort)robotConfig.bulletHurt;                 // 弹丸扣血量
        robotInitCfgTab.robotInitCfgTab.healthCalc.golfHurt = (ushort)robotConfig.golfHurt;                     // 小球扣血量
        robotInitCfgTab.robotInitCfgTab.healthCalc.impactHurt = (ushort)robotConfig.crashHurt;                  // 碰撞扣血值

        robotInitCfgTab.robotInitCfgTab.gameLimit.powerThreshold = (ushort)robotConfig.fixedPower;              // 功率阈值
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerBuffer1 = (ushort)robotConfig.cachePowerThresholdRecoverable;// 可恢复功率缓冲
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerBuffer2 = (ushort)robotConfig.cachePowerThresholdUnrecoverable;//不可恢复功率缓冲基础值
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerMaxhurt = 10000;                                         // 最大扣血值

        // Over-power values are shared by all robot types, since OverPowerConfig.GetConfig takes
        // no type argument.
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[0] = (byte)(overPowerConfig[0].overPowerThreashold * 100f);                 // 功率超级电容阈值
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[1] = (byte)(overPowerConfig[1].overPowerThreashold * 100f);                 // 功率标准
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[2] = (byte)(overPowerConfig[2].overPowerThreashold * 100f);                 // 功率超级电容阈值
        // Penalty slots follow the same ordering rule as the other builders.
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[3] = (byte)(overPowerConfig[0].overPowerPenalty * 100f);                 // 功率扣血系数
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[4] = (byte)(overPowerConfig[1].overPowerPenalty * 100f);                 // 功率扣血系数
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[5] = (byte)(overPowerConfig[2].overPowerPenalty * 100f);                 // 功率扣血系数

        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdThreshold = robotConfig.fireSpeedSmallMuzzle;  // 小发射超速阈值
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdMaxHurt = 10000;                                // 小发射超速最大扣血
        // The fixed small-muzzle constants.
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[0] = 0;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[1] = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[2] = 5;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[3] = 50;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[4] = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[5] = 100;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatSpdThreshold = (ushort)robotConfig.kineticEnergySmallMuzzle;//小发射热量阈值
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatSpdMaxHurt = 10000;                                     // 小发射热量最大扣血
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatHurtTab[0] = 5;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatHurtTab[1] = 2;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatCDFreq = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatCDStep = (ushort)robotConfig.coolDownSmallMuzzle;
        // 大
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdThreshold = robotConfig.fireSpeedBigMuzzle;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdMaxHurt = 10000;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[0] = 0;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[1] = 2;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[2] = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[3] = 5;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[4] = 20;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[5] = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatSpdThreshold = (ushort)robotConfig.kineticEnergyBigMuzzle;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatSpdMaxHurt = 10000;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatHurtTab[0] = 5;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatHurtTab[1] = 2;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatCDFreq = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatCDStep = (ushort)robotConfig.coolDownBigMuzzle;

        // Armor data is the outpost's own, looked up by the outpost type.
        robotInitCfgTab.robotInitCfgTab.armorData.armorParaData = ArmorParaConfig.GetArmorItemByRobotType((int)ROBOT_TYPE.ROBOT_TYPE_OUTPOST);   // 装甲板参数

        return robotInitCfgTab;
    }

    /// <summary>
    /// Radar builder. It follows the outpost pattern: base tab class and base data config, with
    /// radar-specific module, impact and armor lookups.
    /// </summary>
    private RobotConfigSyncTab OnCreateRadarConfigTab()
    {
        // A base tab is created with the radar type byte.
        BaseRobotConfigSyncTab robotInitCfgTab = new BaseRobotConfigSyncTab((byte)ROBOT_TYPE.ROBOT_TYPE_RADAR);
        // Shares the base data config, so the radar's health and limit fields match the base
        // station's values.
        RobotDataConfigItem robotConfig = RobotsConfig.GetBaseRobotDataConfig((int)ROBOT_INIT_CONFIG_TYPE.ROBOT_INIT_CONFIG_TYPE_OFFICIAL);
        // The radar's own module counts, which can be 0 for shooters; the builder copies them
        // without any check.
        RobotModuleNumConfigItem modeNumConfig = RobotsConfig.GetRobotModuleNumConfig((int)ROBOT_TYPE.ROBOT_TYPE_RADAR);
        RobotModuleImpConfigItem implConfig = RobotsConfig.GetRobotModuleImpConfig((int)ROBOT_TYPE.ROBOT_TYPE_RADAR);
        List<OverPowerConfigItem> overPowerConfig = OverPowerConfig.GetConfig();
        //全文件统一赛制版本号
        robotInitCfgTab.robotInitCfgTab.robotConfigVersion = GlobeConfig.Robot_Config_Version;
        robotInitCfgTab.robotInitCfgTab.color = (byte)RobotConfigType.ROBOT_COLOR_RED;
        robotInitCfgTab.robotInitCfgTab.moudleNum.smallStrikeNum = modeNumConfig.smallAmorNum;                  // 小装甲数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.bigStrikeNum = modeNumConfig.bigAmorNum;                      // 大装甲数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.lightBarNUm = modeNumConfig.ledbarNum;                       // 灯条数量
        // The power module count is fixed at 1 even for the radar.
        robotInitCfgTab.robotInitCfgTab.moudleNum.powerNum = (byte)1;                       // 电源管理数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.smallShootNum = modeNumConfig.smallShooterNum;                // 小发射数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.bigShootNum = modeNumConfig.bigShooterNum;                   // 大发射数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.cameraNum = modeNumConfig.cameraRxNum;                       // 摄像头数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.rfidNum = modeNumConfig.rfidNum;                             // rfid数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.uwbNum = modeNumConfig.uwbNum;                               // UWB数量  
        robotInitCfgTab.robotInitCfgTab.moudleNum.smallArmorImp = Convert.ToByte(implConfig.isSmallAmorImp);   // 小装甲影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.bigArmorImp = Convert.ToByte(implConfig.isBigAmorImp);       // 大装甲影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.lightBrdImp = Convert.ToByte(implConfig.isLedBarImp);        // 灯条影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.powerBrdImp = Convert.ToByte(implConfig.isPowerImp);         // 电源管理影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.smallShotImp = Convert.ToByte(implConfig.isSmallShooterImp); // 小发射影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.bigShotImp = Convert.ToByte(implConfig.isBigShooterImp);     // 大发射影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.cameraImp = Convert.ToByte(implConfig.isCameraImp);          // 摄像头影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.rfidImp = Convert.ToByte(implConfig.isRfidImp);              // rfid影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.uwbImp = Convert.ToByte(implConfig.isUwbImp);                // UWB影响
        // Health values, taken from the base data, are narrowed to ushort.
        robotInitCfgTab.robotInitCfgTab.healthCalc.healthPointStart = (ushort)robotConfig.robotHP;              // 机器人起始血量
        robotInitCfgTab.robotInitCfgTab.healthCalc.healthPointFull = (ushort)robotConfig.robotMaxHP;            // 机器人最大血量
        robotInitCfgTab.robotInitCfgTab.healthCalc.bulletHurt = (ushort)robotConfig.bulletHurt;                 // 弹丸扣血量
        robotInitCfgTab.robotInitCfgTab.healthCalc.golfHurt = (ushort)robotConfig.golfHurt;                     // 小球扣血量
        robotInitCfgTab.robotInitCfgTab.healthCalc.impactHurt = (ushort)robotConfig.crashHurt;                  // 碰撞扣血值

        robotInitCfgTab.robotInitCfgTab.gameLimit.powerThreshold = (ushort)robotConfig.fixedPower;              // 功率阈值
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerBuffer1 = (ushort)robotConfig.cachePowerThresholdRecoverable;// 可恢复功率缓冲
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerBuffer2 = (ushort)robotConfig.cachePowerThresholdUnrecoverable;//不可恢复功率缓冲基础值
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerMaxhurt = 10000;                                         // 最大扣血值

        // Thresholds are scaled to byte percentages from the shared over-power list.
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[0] = (byte)(overPowerConfig[0].overPowerThreashold * 100f);                 // 功率超级电容阈值
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[1] = (byte)(overPowerConfig[1].overPowerThreashold * 100f);                 // 功率标准
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[2] = (byte)(overPowerConfig[2].overPowerThreashold * 100f);                 // 功率超级电容阈值
        // Penalties occupy slots 3 to 5.
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[3] = (byte)(overPowerConfig[0].overPowerPenalty * 100f);                 // 功率扣血系数
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[4] = (byte)(overPowerConfig[1].overPowerPenalty * 100f);                 // 功率扣血系数
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[5] = (byte)(overPowerConfig[2].overPowerPenalty * 100f);                 // 功率扣血系数

        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdThreshold = robotConfig.fireSpeedSmallMuzzle;  // 小发射超速阈值
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdMaxHurt = 10000;                                // 小发射超速最大扣血
        // The constant small-muzzle table, written even if the radar has no small shooter.
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[0] = 0;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[1] = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[2] = 5;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[3] = 50;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[4] = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[5] = 100;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatSpdThreshold = (ushort)robotConfig.kineticEnergySmallMuzzle;//小发射热量阈值
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatSpdMaxHurt = 10000;                                     // 小发射热量最大扣血
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatHurtTab[0] = 5;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatHurtTab[1] = 2;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatCDFreq = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatCDStep = (ushort)robotConfig.coolDownSmallMuzzle;
        // 大
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdThreshold = robotConfig.fireSpeedBigMuzzle;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdMaxHurt = 10000;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[0] = 0;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[1] = 2;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[2] = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[3] = 5;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[4] = 20;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[5] = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatSpdThreshold = (ushort)robotConfig.kineticEnergyBigMuzzle;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatSpdMaxHurt = 10000;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatHurtTab[0] = 5;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatHurtTab[1] = 2;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatCDFreq = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatCDStep = (ushort)robotConfig.coolDownBigMuzzle;

        // Armor data is looked up for the radar type.
        robotInitCfgTab.robotInitCfgTab.armorData.armorParaData = ArmorParaConfig.GetArmorItemByRobotType((int)ROBOT_TYPE.ROBOT_TYPE_RADAR);   // 装甲板参数

        return robotInitCfgTab;
    }

    /// <summary>
    /// Cruise-missile builder, registered under the cruise-missile type and following the same
    /// base-class pattern as the outpost and radar builders.
    /// </summary>
    private RobotConfigSyncTab OnCreateMissleConfigTab()
    {
        // A base tab is created with the cruise-missile type byte.
        BaseRobotConfigSyncTab robotInitCfgTab = new BaseRobotConfigSyncTab((byte)ROBOT_TYPE.ROBOT_TYPE_CRUISEMISSILE);
        // Uses the base data config, like the outpost and radar builders.
        RobotDataConfigItem robotConfig = RobotsConfig.GetBaseRobotDataConfig((int)ROBOT_INIT_CONFIG_TYPE.ROBOT_INIT_CONFIG_TYPE_OFFICIAL);
        // Module counts and impact flags for the cruise-missile type.
        RobotModuleNumConfigItem modeNumConfig = RobotsConfig.GetRobotModuleNumConfig((int)ROBOT_TYPE.ROBOT_TYPE_CRUISEMISSILE);
        RobotModuleImpConfigItem implConfig = RobotsConfig.GetRobotModuleImpConfig((int)ROBOT_TYPE.ROBOT_TYPE_CRUISEMISSILE);
        List<OverPowerConfigItem> overPowerConfig = OverPowerConfig.GetConfig();
        //全文件统一赛制版本号
        robotInitCfgTab.robotInitCfgTab.robotConfigVersion = GlobeConfig.Robot_Config_Version;
        robotInitCfgTab.robotInitCfgTab.color = (byte)RobotConfigType.ROBOT_COLOR_RED;
        robotInitCfgTab.robotInitCfgTab.moudleNum.smallStrikeNum = modeNumConfig.smallAmorNum;                  // 小装甲数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.bigStrikeNum = modeNumConfig.bigAmorNum;                      // 大装甲数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.lightBarNUm = modeNumConfig.ledbarNum;                       // 灯条数量
        // The power module count is fixed at 1.
        robotInitCfgTab.robotInitCfgTab.moudleNum.powerNum = (byte)1;                                           // 电源管理数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.smallShootNum = modeNumConfig.smallShooterNum;                // 小发射数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.bigShootNum = modeNumConfig.bigShooterNum;                   // 大发射数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.cameraNum = modeNumConfig.cameraRxNum;                       // 摄像头数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.rfidNum = modeNumConfig.rfidNum;                             // rfid数量
        robotInitCfgTab.robotInitCfgTab.moudleNum.uwbNum = modeNumConfig.uwbNum;                               // UWB数量  
        robotInitCfgTab.robotInitCfgTab.moudleNum.smallArmorImp = Convert.ToByte(implConfig.isSmallAmorImp);   // 小装甲影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.bigArmorImp = Convert.ToByte(implConfig.isBigAmorImp);       // 大装甲影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.lightBrdImp = Convert.ToByte(implConfig.isLedBarImp);        // 灯条影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.powerBrdImp = Convert.ToByte(implConfig.isPowerImp);         // 电源管理影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.smallShotImp = Convert.ToByte(implConfig.isSmallShooterImp); // 小发射影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.bigShotImp = Convert.ToByte(implConfig.isBigShooterImp);     // 大发射影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.cameraImp = Convert.ToByte(implConfig.isCameraImp);          // 摄像头影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.rfidImp = Convert.ToByte(implConfig.isRfidImp);              // rfid影响
        robotInitCfgTab.robotInitCfgTab.moudleNum.uwbImp = Convert.ToByte(implConfig.isUwbImp);                // UWB影响
        // Health values from the base data are narrowed to ushort.
        robotInitCfgTab.robotInitCfgTab.healthCalc.healthPointStart = (ushort)robotConfig.robotHP;              // 机器人起始血量
        robotInitCfgTab.robotInitCfgTab.healthCalc.healthPointFull = (ushort)robotConfig.robotMaxHP;            // 机器人最大血量
        robotInitCfgTab.robotInitCfgTab.healthCalc.bulletHurt = (ushort)robotConfig.bulletHurt;                 // 弹丸扣血量
        robotInitCfgTab.robotInitCfgTab.healthCalc.golfHurt = (ushort)robotConfig.golfHurt;                     // 小球扣血量
        robotInitCfgTab.robotInitCfgTab.healthCalc.impactHurt = (ushort)robotConfig.crashHurt;                  // 碰撞扣血值

        robotInitCfgTab.robotInitCfgTab.gameLimit.powerThreshold = (ushort)robotConfig.fixedPower;              // 功率阈值
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerBuffer1 = (ushort)robotConfig.cachePowerThresholdRecoverable;// 可恢复功率缓冲
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerBuffer2 = (ushort)robotConfig.cachePowerThresholdUnrecoverable;//不可恢复功率缓冲基础值
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerMaxhurt = 10000;                                         // 最大扣血值

        // Over-power thresholds are scaled by 100 and truncated into bytes.
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[0] = (byte)(overPowerConfig[0].overPowerThreashold * 100f);                 // 功率超级电容阈值
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[1] = (byte)(overPowerConfig[1].overPowerThreashold * 100f);                 // 功率标准
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[2] = (byte)(overPowerConfig[2].overPowerThreashold * 100f);                 // 功率超级电容阈值
        // Penalty slots follow the thresholds.
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[3] = (byte)(overPowerConfig[0].overPowerPenalty * 100f);                 // 功率扣血系数
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[4] = (byte)(overPowerConfig[1].overPowerPenalty * 100f);                 // 功率扣血系数
        robotInitCfgTab.robotInitCfgTab.gameLimit.powerHurtTab[5] = (byte)(overPowerConfig[2].overPowerPenalty * 100f);                 // 功率扣血系数

        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdThreshold = robotConfig.fireSpeedSmallMuzzle;  // 小发射超速阈值
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdMaxHurt = 10000;                                // 小发射超速最大扣血
        // The same fixed small-muzzle constants.
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[0] = 0;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[1] = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[2] = 5;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[3] = 50;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[4] = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[0].shooterSpdHurtTab[5] = 100;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatSpdThreshold = (ushort)robotConfig.kineticEnergySmallMuzzle;//小发射热量阈值
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatSpdMaxHurt = 10000;                                     // 小发射热量最大扣血
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatHurtTab[0] = 5;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatHurtTab[1] = 2;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatCDFreq = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[0].heatCDStep = (ushort)robotConfig.coolDownSmallMuzzle;
        // 大
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdThreshold = robotConfig.fireSpeedBigMuzzle;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdMaxHurt = 10000;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[0] = 0;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[1] = 2;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[2] = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[3] = 5;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[4] = 20;
        robotInitCfgTab.robotInitCfgTab.gameLimit.shooterLimits[1].shooterSpdHurtTab[5] = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatSpdThreshold = (ushort)robotConfig.kineticEnergyBigMuzzle;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatSpdMaxHurt = 10000;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatHurtTab[0] = 5;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatHurtTab[1] = 2;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatCDFreq = 10;
        robotInitCfgTab.robotInitCfgTab.gameLimit.heatLimits[1].heatCDStep = (ushort)robotConfig.coolDownBigMuzzle;

        // Armor data is looked up for the cruise-missile type.
        robotInitCfgTab.robotInitCfgTab.armorData.armorParaData = ArmorParaConfig.GetArmorItemByRobotType((int)ROBOT_TYPE.ROBOT_TYPE_CRUISEMISSILE);   // 装甲板参数

        // Returned through the base type, like every builder, so CreateRobotConfigTab can cast the
        // DynamicInvoke result uniformly.
        return robotInitCfgTab;
    }


}
