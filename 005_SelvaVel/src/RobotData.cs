/*
 * Plain data records for a match: an HP-change event with its position, kill and attack reports
 * built around that event, the per-robot state record, per-shooter limits, and a running tally of
 * HP loss. Only two types carry logic. The RobotData and DamageSrcData constructors allocate their
 * nested objects so callers can write into them straight away. RTSData adds each HP change to the
 * counter for its damage type and to a total, so its counters stay in step as long as callers go
 * through StatisticData and Clear.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// One HP-change event for a robot: who was hit, when, from which direction, by how much, and
/// whether it was fatal.
/// </summary>
public class DamageSrcData
{
    public long gameID;
    public int damageID;
    public float gametime;
    public int userId;
    public GPS gps;
    public int hpChangeType;
    public int dir;
    public float gunYaw;
    public int hpChange;
    public bool bFatal;            //判断判定角色被击打后死亡
    public int remainHP; //记录击杀剩余血量
    /// <summary>
    /// Allocates gps up front so callers can set position fields on a new record without a null
    /// check.
    /// </summary>
    public DamageSrcData()
    {
        gps = new GPS();
    }
}

public class GPS
{
    public float x;
    public float y;
    public float z;
    public float yaw;
}

/// <summary>
/// Pairs the damage record of the robot that died with the AttackResult chosen as killer, plus a
/// list of further AttackResult entries.
/// </summary>
public class KillDetectReport
{
    public DamageSrcData dead;
    public AttackResult killer;
    public List<AttackResult> potentials;
}

/// <summary>
/// Same shape as KillDetectReport, but built around a damage record rather than a death.
/// </summary>
public class AttackDetectReport
{
    public DamageSrcData dmgData;
    public AttackResult attacker;
    public List<AttackResult> potentials;
}

/*比赛中的机器人参数信息*/
public class RobotData
{
    //----生存相关参数 client/proto/robot_status.proto******
    //*机器人ID共12位，红色方1-6，对应0x1-0x6; 蓝色方11-16，对应0x11-0x16。
    //Uchar一个字节数，红色方0-5，对应0x1-0x6; 蓝色方10-15，对应0x0A-0x0F。
    //为了兼容旧版本minihmi，600条规则中于机器人type类型相关判断依旧采用机器人ID
    public int userid;          //记录带红色或蓝色的机器人ID，对战中状态监测等使用userid进行优先级判断，单独监测robot类型优先级减半
    public int id;              //机器人ID,红蓝双方ID唯一
    public int type;            //类型:1.HeroRobot 2.InfantryRobot 3.EngineerRobot 4.SentryRobot 5.AuxiliaryRobot
    public int level;           //等级:1/2/3
    public int warningCredit;   //裁判系统失分值以及黄牌，每次对抗赛开始时会更新将成功获取的裁判系统的数据
    public int fixHp;           //机器人上限血量:规则定义
    public int curhp;           //当前血量
    public int hurtBullet;      //判定机器人被弹丸击打扣血量：规则定义
    public int hurtGolf;        //判定机器人被高尔夫弹丸击打扣血量：规则定义
    public int hurtCrash;       //判定机器人撞击扣血量：规则定义
    public int hurtMissle;      //判定机器人被大能量块击打扣血量：规则定义
    public int hurtGolfTri;     //每次Golf弹，以及每30mm能量弹撞击到场地随机扣机器人血量：规则定义
    public float voltage;       //充电电压
    public float current;       //充电电流
    public byte rssi;              //信号强度，RSSI=100+Prx 单位为dBm
    public UInt32 cpuID;         //CPUID

    //----功率传输相关参数 client/proto/robot_power.proto -----规则定义******
    public float fixPower;          //数值同上限血量相关
    public float curPower;          //当前剩余功率
    public float cachePower;        //电机缓冲功率:60J/1080J
    public float fixCachePowerRecoverableThreshold;   //缓冲功率剩余低于300J/1080J可回复
    public float fixCachePowerUnRecoverableThreshold;  //缓冲功率剩余低于60J/1080J不可回复

    //----发射相关参数 client/proto/robot_shoot.proto ******
    public bool isHasExtShooter; //机器人是否装有大发射单元
    public float fixSmallSpeed;     //弹丸速度上限值只读默认30m/s
    public float fixSmallFreq;      //弹丸发射频率上限值只读默认30Hz
    public float fixSmallHeatEnergy;    //弹丸热能累积值上限只读默认240J
    public float fixSmallHeatEnergyCoolRate;  //弹丸热能累积值冷却速度:个机器人通常都是25J/s
    public float fixBigSpeed;   //大能量块速度上限值只读默认30m/s
    public float fixBigFreq;    //大能量块发射频率上限值只读默认1Hz
    public float fixBigHeatEnergy;  //大能量块热能累积值上限只读1000J
    public float fixBigHeatEnergyCoolRate;    //大能量块热能累积值冷却速度:个机器人通常都是250J/s

    //----经验相关参数 client/proto/robot_exp.proto
    public float expOffer;          //可提供经验，等级越高可提供的经验越高，值在规则中定义/6s即给经验6个单位，10s即给经验10个单位
    public float fixExpUpgradeNeed;     //升级需要经验：规则定义
    public float curExp;            //当前经验:设置的目的是经验值可能超出fixExpUpgradeNeed value
    public float fixExpAddRate;     //消灭敌方角色，经验增益倍数0.5
    public float curExpAddRate;     //消灭敌方角色，当前经验增益倍数0.5

    //----复活相关参数 client/proto/robot_resurrect.proto ------
    public int fixRebornCD;     //每次复活需要CD时间：规则定义:单位0.1s
    public int curRebornCD;         //每次复活剩余CD时间:单位0.1s

    //----以下数据可根据rule.txt规则由数据层直接通过发送接口推送 -------
    public byte surviveStatus;        //生死状态:0死1活
    public byte joinStatus;         //参赛状态:0未入场1已入场

    public byte amorNum;          //armor总数量
    public byte smallShooterNum;  //smallshooter总数量
    public byte bigShooterNum;    //bigshooter总数量
    public byte rfidNum;          //rfid总数量
    public byte cameraTxNum;      //cameraTx总数量
    public byte cameraRxNum;      //cameraRx总数量
    public byte ledbarNum;        //ledbar总数量
    public byte uwbNum;           //uwb总数量
    public byte capNum;           //电容总数量
    /// <summary>
    /// Starts at 1 rather than the default 0; the other module counts start at 0.
    /// </summary>
    public byte mainControlNum = 1; //主板总数,默认为1，多余1会出现多机器人共效果情况

    public bool mainControlOnline;       //主控模块是否在线,机器人发射状态:防弹仓开启、痛击反击开启、待机位置靠近基地通知数据层
    public bool smallShooterOnline1;     //smallshooter 1是否在线
    public bool smallShooterOnline2;     //smallshooter 2是否在线
    public bool bigShooterOnline;        //bigshooter是否在线
    public bool rfidOnline;              //rfid模块是否在线
    public bool powerModule;       //电机的功率缓冲模块是否在线
    public bool rfid0;             //rfid第一块感应板（可检测特定的能量机关等）
    public bool rfid1;             //rfid第二块感应板
    public bool blood0;            //障碍物被击打模块
    public bool blood1;            //障碍物被击打模块
    public bool blood2;            //障碍物被击打模块
    /// <summary>
    /// Fixed at ten slots, so armor indexes must be 0 to 9 or an IndexOutOfRangeException is
    /// thrown.
    /// </summary>
    public bool[] amorOnline = new bool[10];  //blood装甲模块
    public bool shooterDetect0;         //弹丸检测
    public bool shooterDetect1;         //弹丸检测
    public bool shooterDetect2;         //弹丸检测
    public bool uwb;                   //uwb是否在线
    public bool camera;                 //相机是否在线
    public bool cap;                   //电容是否在线
    public bool strike0;                   //障碍物击打模块
    public bool strike1;                  //障碍物击打模块
    public bool strike2;                   //障碍物击打模块
    public bool strike3;                   //障碍物击打模块
    public bool strike4;                   //障碍物击打模块
    public bool strike5;                   //障碍物击打模块
    public bool strike6;                   //障碍物击打模块
    public bool strike7;                   //障碍物击打模块
    public bool strike8;                   //障碍物击打模块
    public bool strike9;                   //障碍物击打模块

    //坐标系数据
    public float x;  //位置
    public float y;  //位置
    public float z;  //位置
    public float compass; //罗盘朝向

    public byte anchor_mask;            //ancho 是否在线
    public byte wifi_en;                 //wifi_en 是否使能
    public byte chassis_power;        //底盘进入电源管理模块是否断开 断开 为0 未断开 为1
    public byte gimbal_power;         //云台进入电源管理模块是否断开 断开 为0 未断开 为1
    public byte shooters_power;       //发射机构进入电源管理模块是否断开 断开 为0 未断开 为1
    /// <summary>
    /// Base-device code reads JOINSTATE and SURVIVALSTATE from this state machine, so it must be
    /// assigned before a match reaches Battle.
    /// </summary>
    public RobotStatusMachine m_robotStateMachine; //机器人状态机
    public UInt32 lightEffectMask; //机器人底板灯光效果的mask

    public int deadReason;        //死亡原因
    public float deadTime;        //死亡时间

    //----------角色用到的自定义数据---------
    public float customData1;
    public float customData2;
    public float customData3;

    //大发射器快发射器数组放置位置
    public BigShooterData[] bigShooters = new BigShooterData[1];
    public SmallShooterData[] smallShooters = new SmallShooterData[2];

    /// <summary>
    /// Walks both shooter arrays over their full Length, so changing an array size above needs no
    /// change here.
    /// </summary>
    public RobotData()
    {
        for (int i = 0; i < smallShooters.Length; i++)
        {
            smallShooters[i] = new SmallShooterData();
        }
        for (int i = 0; i < bigShooters.Length; i++)
        {
            bigShooters[i] = new BigShooterData();
        }
    }

    public byte mask;
    public int bulletSum;           //某机器人每场比赛实时发射子弹总数量
    public int golfSum;             //某机器人每场比赛实时发射高尔夫子弹总数量
    public int availableSmallBulletNum;  //可发射的17mm弹丸数
    /// <summary>
    /// Starts empty; each key maps to a list of entries, and callers must create the list before
    /// adding to a new key.
    /// </summary>
    public Dictionary<string, List<性能体系_数据>> m_性能体系数据 = new Dictionary<string, List<性能体系_数据>>();  //性能体系: 目标类型 -> 各武器的性能数据
    public int hadBullet;            //每次复活重新兑换的子弹数
    /// <summary>
    /// Defaults to true, unlike the other bool fields, which start false.
    /// </summary>
    public bool RebornRFID = true;
    public RTSData rtsData;      //红蓝方机器人RTS每场实时属于该机器人的掉血数据
    public int byAttackTotal;
    public byte murderId;
    public byte teamId;
    public int assistNum;        //每局比赛中助攻数量
    public int killNum;
    public int rebornNum;        //每次机器人重生计数
    public int deadNum;           //机器人死亡数
    public int small_hit_num;
    public int big_hit_num;
    public int small_base_hit_num; //击打红方或蓝方vision图片进入红方或蓝方基地小击打前哨站数量。
    public int big_base_hit_num;  //击打红方或蓝方vision图片进入红方或蓝方基地大击打前哨站数量。
    public int small_rune;  //小能量机关数量
    public int big_rune; //大能量机关数量

    public int rescue_num;  //被救次数

    public int warning2;  //红黄牌积分，由裁判端设置，随外场赛开始每局比赛进入服务器（自己本地）
    public int warning3;
    public float remaindReviveTime;	//剩余复活时间，单位：秒

    public int current_freq;     //当前射频
    public int tx_connect;       //wifile连接状态
    public int current_speed_rate;  //当前射速
    public int current_country_code; //当前频宽
    public int current_performance_point;     //当前评分
    public int hpLevel;        //上限血量显示级别
    public int chassisPowerLevel;   //上限功率显示级别
    public int shootSpeedLevel;    //弹丸初速度显示级别
    public bool damageFlagWithFiveSecond;//判断该机器人受弹5秒是否扣血的专用性变量，不参与规则，只做5s检测

    /// <summary>
    /// Defaults to true, so the capacitor counts as OK until something clears it.
    /// </summary>
    public bool iscapok = true;
    /// <summary>
    /// Four parallel arrays of 200 counters each; any index used with them must be 0 to 199.
    /// </summary>
    public int[] robot_bullet_hurt = new int[200];
    public int[] robot_bullet_number = new int[200];
    public int[] robot_golf_hurt = new int[200];
    public int[] robot_golf_number = new int[200];
}

//小弹丸
public class SmallShooterData
{
    public float fixSmallSpeed;     //弹丸速度上限值只读默认30m/s
    public float curSmallSpeed;     //当前可用弹丸速度
    public float fixSmallFreq;      //弹丸发射频率上限值只读默认30Hz
    public float curSmallFreq;      //当前可用弹丸频率
    public float fixSmallHeatEnergy;    //弹丸热能累积值上限只读默认240J
    public float curSmallHeatEnergy;    //当前可用弹丸热能累积值
    public float fixSmallHeatEnergyCoolRate;  //弹丸热能累积值冷却速度:个机器人通常都是25J/s
    public float curSmallHeatEnergyCoolRate;  //当前弹丸热能累积值冷却速度
}

//大弹丸
public class BigShooterData
{
    public float fixBigSpeed;   //大能量块速度上限值只读默认30m/s
    public float curBigSpeed;   //当前可用大能量块速度
    public float fixBigFreq;    //大能量块发射频率上限值只读默认1Hz
    public float curBigFreq;    //当前可用大能量块频率
    public float fixBigHeatEnergy;  //大能量块热能累积值上限只读1000J
    public float curBigHeatEnergy;  //当前大结能量块热能累积值
    public float fixBigHeatEnergyCoolRate;    //大能量块热能累积值冷却速度:个机器人通常都是250J/s
    public float curBigHeatEnergyCoolRate;   //当前大能量块热能累积值冷却速度
}


/// <summary>
/// Running HP-loss totals for one robot, one counter per damage type plus an overall sum.
/// </summary>
public class RTSData
{
    public hp_change_detail_val detail;

    /// <summary>
    /// Zeroes every counter, including all, so all again equals the sum of the per-type counters.
    /// </summary>
    public void Clear()
    {
        detail.bybullet = 0;
        detail.bygolf = 0;
        detail.bymissile = 0;
        detail.byoverspeed = 0;
        detail.byoverfreq = 0;
        detail.byoverpower = 0;
        detail.byoverheat = 0;
        detail.bymoduleoffline = 0;
        detail.bypunish = 0;
        detail.bykill = 0;
        detail.bycrash = 0;
        detail.bywifioffline = 0;
        detail.all = 0;
    }

    /// <summary>
    /// Adds val to the counter matching hpChangeType and to all. Example: val 10 with BULLET raises
    /// bybullet by 10 and all by 10. val is added as given, with no sign or range check.
    /// </summary>
    public void StatisticData(int val, int hpChangeType)
    {
        switch (hpChangeType)
        {
            case HURT_TYPE.BULLET:
                {
                    detail.bybullet += val;
                    break;
                }
            case HURT_TYPE.GOLF:
                {
                    detail.bygolf += val;
                    break;
                }
            case HURT_TYPE.MISSILE:
                {
                    detail.bymissile += val;
                    break;
                }
            case HURT_TYPE.OVERSPEED:
                {
                    detail.byoverspeed += val;
                    break;
                }
            case HURT_TYPE.OVERFREQ:
                {
                    detail.byoverfreq += val;
                    break;
                }
            case HURT_TYPE.OVERPOWER:
                {
                    detail.byoverpower += val;
                    break;
                }
            case HURT_TYPE.OVERHEAT:
                {
                    detail.byoverheat += val;
                    break;
                }
            case HURT_TYPE.MODULE_OFFLINE:
                {
                    detail.bymoduleoffline += val;
                    break;
                }
            // RESET damage is counted under bypunish; no separate reset counter exists.
            case HURT_TYPE.RESET:
                {
                    detail.bypunish += val;
                    break;
                }
            case HURT_TYPE.KILL:
                {
                    detail.bykill += val;
                    break;
                }
            case HURT_TYPE.CRASH:
                {
                    detail.bycrash += val;
                    break;
                }
            case HURT_TYPE.WIFI_OFFLINE:
                {
                    detail.bywifioffline += val;
                    break;
                }
            // Unknown types return before all is updated, so unrecognised changes are not counted
            // anywhere.
            default:
                {
                    return;
                }
        }
        // Reached only from a matched case, which keeps all equal to the sum of the per-type
        // counters.
        detail.all += val;
    }
}
