/*
 * Builds game robots from an integer type code. Init maps each RobotType value to a private
 * creator method, and the static CreateRobot overloads look up that creator on the lazily created
 * shared instance and run it with an id and a level. Every creator constructs its concrete robot
 * class, fetches a level-keyed data row and a per-type module-count row from RobotsConfig, and
 * passes both to InitRobotData, which fills the robot's m_rdata. The hero and infantry creators
 * then overwrite hp, power and muzzle speed with the first PerformanceConfig entry, so those
 * values win over the level row. The shared instance must exist, through Instance, before
 * CreateRobot is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class RobotFactory
{
    //创建机器人的工厂
    private static RobotFactory m_instance;

    //工厂类型和创建方式
    private Dictionary<int, Func<int, int, Robot>> m_dic = new Dictionary<int, Func<int, int, Robot>>();

    //构造方法 初始化
    public RobotFactory()
    {
        Init();
    }

    public static RobotFactory Instance
    {
        get
        {
            // Lazy creation with no locking: the first read builds the factory and its creator
            // table, and later reads return the same object.
            if(m_instance == null)
            {
                m_instance = (new RobotFactory());
            }
            return m_instance;
        }
    }

    //初始化
    private void Init()
    {
        //步兵
        m_dic.Add((int)RobotType.INFANTRY, OnCreateInfantry);
        //工程
        m_dic.Add((int)RobotType.SAPPER, OnCreateSapper);
        //英雄
        m_dic.Add((int)RobotType.HERO, OnCreateHero);
        //哨兵
        m_dic.Add((int)RobotType.GUARD, OnCreateGuard);
        //飞机
        m_dic.Add((int)RobotType.AIRPLANE, OnCreateAirPlane);
        //基地
        m_dic.Add((int)RobotType.BASESTATION, OnCreateBaseStation);
        //导弹
        m_dic.Add((int)RobotType.MISSLIE, OnCreateMisslie);
        //雷达
        m_dic.Add((int)RobotType.RADAR, OnCreateRadar);
        //前哨站
        m_dic.Add((int)RobotType.OUTPOST, OnCreateOutpost);

    }

    //创建场地设备X(兑换站), 类型是兑换站的机器人类型(ExchangeStationManager按它认兑换站)
    public Robot OnCreateEnvDeviceX(int id, int level)
    {
        // This creator is not in m_dic, so CreateRobot never reaches it; the exchange station is
        // built only by calling this method on an instance, and it gets no InitRobotData setup
        // here.
        return new ExchangeStationEnvRobot(id, RobotType.EXCHANGESTATION, level);
    }

    //创建机器人
    public static Robot CreateRobot(int id,int type, int level = 1)
    {
        // Returns null rather than creating the factory when Instance has never been read.
        if (m_instance == null)
        {
            return null;
        }
        Shell.LogInfo_Game(LogType.Log_Robot, id, "创建新的机器人 id:{0}",id);
        // The indexer throws KeyNotFoundException for a type code with no registered creator;
        // DynamicInvoke calls the delegate through reflection, boxing id and level and wrapping
        // any creator exception in TargetInvocationException.
        return (Robot)m_instance.m_dic[type].DynamicInvoke(id,level);
    }


    //创建机器人
    public static Robot CreateRobot(int id,ref Dictionary<int,byte> robotTypeTab, int level = 1)
    {
        if (m_instance == null)
        {
            return null;
        }
        Shell.LogInfo_Game(LogType.Log_Robot, id, "创建新的机器人 id:{0}", id);
        byte type = 0;
        // The caller's table takes priority over the standard table, and an id found in neither
        // makes the second lookup throw KeyNotFoundException; the table is only read here even
        // though it is passed by ref.
        if (robotTypeTab.ContainsKey(id))
        {
            type = robotTypeTab[id];
        }
        else
        {
            type = RobotLoginConfig.StandardRobotTypeTab[id];
        }
        // Only type codes 1 and 2 keep the requested level; for example id 7 with type 5 and level
        // 3 is created with level 0, so its creator receives 0 both for the robot and for its
        // config lookup.
        if(type == 1 || type == 2)
        {
            return (Robot)m_instance.m_dic[(int)type].DynamicInvoke(id, level);
        }
        return (Robot)m_instance.m_dic[(int)type].DynamicInvoke(id, 0);

    }

    //创建基地
    private Robot OnCreateBaseStation(int id,int level)
    {
        BaseStationRobot rbot = new BaseStationRobot(id, RobotType.BASESTATION,level);
        RobotDataConfigItem item = RobotsConfig.GetBaseRobotDataConfig(level);
        RobotModuleNumConfigItem moduleItem = RobotsConfig.GetRobotModuleNumConfig((int)RobotType.BASESTATION);
        InitRobotData(id, level, rbot, item,moduleItem);
        return rbot;
    }


    //创建飞机
    private Robot OnCreateAirPlane(int id, int level)
    {
        AirplaneRobot rbot = new AirplaneRobot(id, RobotType.AIRPLANE, level);
        RobotDataConfigItem item = RobotsConfig.GetAirplaneRobotDataConfig(level);
        RobotModuleNumConfigItem moduleItem = RobotsConfig.GetRobotModuleNumConfig((int)RobotType.AIRPLANE);
        InitRobotData(id, level, rbot, item, moduleItem);
        return rbot;
    }

    //创建哨兵
    private Robot OnCreateGuard(int id, int level)
    {
        GuardRobot rbot = new GuardRobot(id, RobotType.GUARD, level);
        RobotDataConfigItem item = RobotsConfig.GetGuardRobotDataConfig(level);
        RobotModuleNumConfigItem moduleItem =
            RobotsConfig.GetRobotModuleNumConfig((int)RobotType.GUARD);
        rbot.m_rdata.fixSmallSpeed = PerformanceConfig.Infantry.First().shootSpeed;
       
        InitRobotData(id, level, rbot, item, moduleItem);
        return rbot;
    }

    //创建英雄
    private Robot OnCreateHero(int id, int level)
    {
        HeroRobot rbot = new HeroRobot(id, RobotType.HERO, level);
        RobotDataConfigItem item = RobotsConfig.GetHeroRobotDataConfig(level);
        RobotModuleNumConfigItem moduleItem =
            RobotsConfig.GetRobotModuleNumConfig((int)RobotType.HERO);
        // InitRobotData runs first so that the PerformanceConfig values written below replace the
        // level row's hp, fixed power and muzzle speeds; reversing the order would lose them.
        InitRobotData(id, level, rbot, item, moduleItem);

        //配置参数加成
        rbot.m_rdata.curhp = PerformanceConfig.Hero.First().hp;
        // curhp and fixHp both take the first Hero entry's hp, so a new hero starts at full
        // health; First throws InvalidOperationException if the Hero sequence is empty.
        rbot.m_rdata.fixHp = PerformanceConfig.Hero.First().hp;
        rbot.m_rdata.fixPower = PerformanceConfig.Hero.First().fixPower;
        // The small muzzle speed comes from the first Infantry entry, not the Hero one; only the
        // big muzzle speed uses Hero data.
        rbot.m_rdata.fixSmallSpeed = PerformanceConfig.Infantry.First().shootSpeed;
        rbot.m_rdata.fixBigSpeed = PerformanceConfig.Hero.First().shootSpeed;
        return rbot;
    }

    //创建工程
    private Robot OnCreateSapper(int id, int level)
    {
        SapperRobot rbot = new SapperRobot(id, RobotType.SAPPER, level);
        RobotDataConfigItem item = RobotsConfig.GetSapperRobotDataConfig(level);
        RobotModuleNumConfigItem moduleItem = RobotsConfig.GetRobotModuleNumConfig((int)RobotType.SAPPER);

        rbot.m_rdata.fixSmallSpeed = PerformanceConfig.Infantry.First().shootSpeed;
        InitRobotData(id, level, rbot, item, moduleItem);
        return rbot;
    }

    //创建步兵
    private Robot OnCreateInfantry(int id, int level)
    {
        InfantryRobot rbot = new InfantryRobot(id, RobotType.INFANTRY, level);

        RobotDataConfigItem item = RobotsConfig.GetInfantaryRobotDataConfig(level);
        RobotModuleNumConfigItem moduleItem = RobotsConfig.GetRobotModuleNumConfig((int)RobotType.INFANTRY);
        // As with the hero, the overrides below must follow this call, which would otherwise reset
        // them from the level row.
        InitRobotData(id, level, rbot, item, moduleItem);


        //配置表参数
        rbot.m_rdata.curhp = PerformanceConfig.Infantry.First().hp;
        rbot.m_rdata.fixHp = PerformanceConfig.Infantry.First().hp;
        rbot.m_rdata.fixPower = PerformanceConfig.Infantry.First().fixPower;
        rbot.m_rdata.fixSmallSpeed = PerformanceConfig.Infantry.First().shootSpeed;

        return rbot;
    }

    //创建前哨站
    private Robot OnCreateOutpost(int id, int level)
    {
        OutpostRobot rbot = new OutpostRobot(id, RobotType.OUTPOST, level);
        RobotDataConfigItem item = RobotsConfig.GetOutpostRobotDataConfig(level);
        RobotModuleNumConfigItem moduleItem = RobotsConfig.GetRobotModuleNumConfig((int)RobotType.OUTPOST);
        InitRobotData(id, level, rbot, item, moduleItem);
        return rbot;
    }

    //创建雷达
    private Robot OnCreateRadar(int id, int level)
    {
        RadarRobot rbot = new RadarRobot(id, RobotType.RADAR, level);
        RobotDataConfigItem item = RobotsConfig.GetRadarRobotDataConfig(level);
        RobotModuleNumConfigItem moduleItem = RobotsConfig.GetRobotModuleNumConfig((int)RobotType.RADAR);
        InitRobotData(id, level, rbot, item, moduleItem);
        return rbot;
    }

    //创建导弹
    private Robot OnCreateMisslie(int id, int level)
    {
        MissleRobot rbot = new MissleRobot(id, RobotType.MISSLIE, level);
        RobotDataConfigItem item = RobotsConfig.GetMissleRobotDataConfig(level);
        RobotModuleNumConfigItem moduleItem = RobotsConfig.GetRobotModuleNumConfig((int)RobotType.MISSLIE);
        InitRobotData(id, level, rbot, item, moduleItem);
        return rbot;
    }

	//初始化基本数据
    private void InitRobotData(int id,int level,Robot robot, RobotDataConfigItem item, RobotModuleNumConfigItem moduleItem)
    {
        // Copies module counts from the per-type row first, then level-dependent values from item;
        // neither argument is checked for null.
        robot.m_rdata.mainControlNum = moduleItem.mainControlNum;

        // Big and small armour counts are summed into one total, e.g. 2 big plus 4 small gives 6;
        // in an unchecked context the explicit byte cast keeps only the low 8 bits of a sum above
        // 255.
        robot.m_rdata.amorNum = (byte)(moduleItem.bigAmorNum + moduleItem.smallAmorNum);
        robot.m_rdata.smallShooterNum = moduleItem.smallShooterNum;
        robot.m_rdata.bigShooterNum = moduleItem.bigShooterNum;
        robot.m_rdata.rfidNum = moduleItem.rfidNum;
        robot.m_rdata.cameraTxNum = moduleItem.cameraTxNum;
        robot.m_rdata.cameraRxNum = moduleItem.cameraRxNum;
        robot.m_rdata.ledbarNum = moduleItem.ledbarNum;
        robot.m_rdata.uwbNum = moduleItem.uwbNum;

		//机器人数据
        robot.m_rdata.level = item.robotLevel;
        robot.m_rdata.fixHp = item.robotMaxHP;
        // fixHp and curhp come from separate fields, so a robot starts at full health only if the
        // row sets robotHP equal to robotMaxHP.
        robot.m_rdata.curhp = item.robotHP;
        robot.m_rdata.warningCredit = WarningConfig.NormalCredit;
        //伤害数据
        robot.m_rdata.hurtBullet = item.bulletHurt;
        robot.m_rdata.hurtGolf = item.golfHurt;
        robot.m_rdata.hurtCrash = item.crashHurt;
        robot.m_rdata.hurtMissle = item.misslehHurt;
        robot.m_rdata.hurtGolfTri = item.golfHurtTri;
        //功率数据
        robot.m_rdata.fixPower = item.fixedPower;
        robot.m_rdata.curPower = 0;
        // The power buffer starts full at the recoverable threshold while the current power draw
        // starts at zero.
        robot.m_rdata.cachePower = item.cachePowerThresholdRecoverable;
        robot.m_rdata.fixCachePowerRecoverableThreshold = item.cachePowerThresholdRecoverable;
        robot.m_rdata.fixCachePowerUnRecoverableThreshold = item.cachePowerThresholdUnrecoverable;
        //枪管数据
        robot.m_rdata.fixSmallSpeed = item.fireSpeedSmallMuzzle;
        robot.m_rdata.fixSmallHeatEnergy = (int)item.kineticEnergySmallMuzzle;
        robot.m_rdata.fixSmallHeatEnergyCoolRate = item.coolDownSmallMuzzle;
        robot.m_rdata.fixBigSpeed = item.fireSpeedBigMuzzle;
        robot.m_rdata.fixBigHeatEnergy = (int)item.kineticEnergyBigMuzzle;
        robot.m_rdata.fixBigHeatEnergyCoolRate = item.coolDownBigMuzzle;
        //经验和获取增益
        robot.m_rdata.expOffer = item.beKilledExp;
        robot.m_rdata.fixExpUpgradeNeed = item.upgradeExp;
        robot.m_rdata.curExp = 0;
        robot.m_rdata.fixExpAddRate = item.addExpPerMin;
        robot.m_rdata.curExpAddRate = item.addExpPerMin;
        //复生
        robot.m_rdata.fixRebornCD = item.resurgenceDuration;
        // The current respawn countdown starts at the full configured duration, matching the fixed
        // value.
        robot.m_rdata.curRebornCD = item.resurgenceDuration;


        // A null or empty passiveSkill array adds nothing; otherwise each entry is handed in order
        // to RobotManager.Instance to attach to this robot.
        if (item.passiveSkill != null&&item.passiveSkill.Length!=0)
        {
            for (int i = 0; i < item.passiveSkill.Length; i++)
            {
                RobotManager.Instance.AddBuffInRobotFactory(robot, item.passiveSkill[i]);
            }

        }

        // Loops over the shooter arrays already allocated on m_rdata, not over the smallShooterNum
        // and bigShooterNum counts copied above; each barrel starts with zero speed and heat and
        // the row's cooling rate.
        for (int i = 0; i < robot.m_rdata.smallShooters.Length; i++)
        {
            robot.m_rdata.smallShooters[i].curSmallSpeed = 0;
            robot.m_rdata.smallShooters[i].curSmallHeatEnergy = 0;
            robot.m_rdata.smallShooters[i].curSmallHeatEnergyCoolRate = item.coolDownSmallMuzzle;

        }

        for (int i = 0; i < robot.m_rdata.bigShooters.Length; i++)
        {
            robot.m_rdata.bigShooters[i].curBigSpeed = 0;
            robot.m_rdata.bigShooters[i].curBigHeatEnergy = 0;
            robot.m_rdata.bigShooters[i].curBigHeatEnergyCoolRate = item.coolDownBigMuzzle;
        }

    }
}
