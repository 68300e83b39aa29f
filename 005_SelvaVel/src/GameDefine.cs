/*
 * Holds the numeric codes the server uses for damage and healing causes, game phases, robot and
 * device kinds, buffs, rune states, UI states and supply errors, as constants or static fields on
 * classes that contain no behaviour. Several classes repeat one code scheme. BattleTypeID,
 * HpChangeType, HitType, PunishType and DeathType give the same causes the same numbers, so a
 * value taken from one compares equal to the matching name in another, and HpChangeDescription
 * turns such a code into a label by indexing. Alias constants repeat existing values under other
 * names. Codes are comparable only within one scheme; for example, DeviceType.PC and
 * RobotType.BASESTATION are both 128.
 */
using Google.Protobuf;

/// <summary>
/// Cause codes 1–19: 1–4 are hits, 5–12 are penalties, disconnections and server kills, and 13–19
/// are recoveries plus a server reset at 16.
/// </summary>
public class BattleTypeID
{
    public const int HIT_BULLET         = 1;     //小子弹撞击
    public const int HIT_GOLF           = 2;     //大子弹撞击
    public const int HIT_CRASH          = 3;     //撞击
    public const int HIT_MISSILE        = 4;     //飞镖撞击
    public const int WARNING            = 5;     //警报
    public const int OVER_POWER         = 6;     //过功率
    public const int OVER_FREQ          = 7;     //过频率
    public const int OVER_SPEED         = 8;     //过速度
    public const int OVER_HEAT          = 9;     //过热量
    public const int MODULE_OFFLINE     = 10;    //模块离线
    public const int WIFI_OFFLINE       = 11;    //WiFi离线
    public const int SERVER_KILL        = 12;    //一定时间内未参加比赛服务器杀机
    public const int RECOVER_SAPPER     = 13;    //工程车回血
    public const int RECOVER_RFID       = 14;    //RFID回血
    public const int RECOVER_AIRPORT    = 15;    //停机坪回血
    public const int SERVER_RESET       = 16;    //服务重置
    public const int RECOVER_GUARD_KILL = 17;    //哨兵击杀回血
    public const int RECOVER_GUARD_ATTACK = 18;  //哨兵攻击回血
    /// <summary>
    /// Same value, 19, as HpChangeType.RECOVER_PERFORMANCE, so either name matches the same code.
    /// </summary>
    public const int RECVER_PERFORMANCE   = 19;  //性能系统回血
}
/// <summary>
/// Kinds of entries a record can hold: an HP change, a triggered event or a robot death.
/// </summary>
public class RecordType
{
    public const int HP_CHANGE      = 1;
    public const int TRIGGER_EVENT  = 2;
    public const int ROBOT_DEATH    = 3;
}
/// <summary>
/// Repeats every BattleTypeID value, 1 through 19, under the same names, so codes move between the
/// two classes unchanged.
/// </summary>
public class HpChangeType
{
    public const int HIT_GOLF = 2;
    public const int HIT_MISSILE = 4;
    public const int HIT_BULLET = 1;
    public const int HIT_CRASH = 3;
    public const int WARNING = 5;
    public const int OVER_POWER = 6;
    public const int OVER_FREQ = 7;
    public const int OVER_SPEED = 8;
    public const int OVER_HEAT = 9;
    public const int MODULE_OFFLINE = 10;
    public const int WIFI_OFFLINE = 11;
    public const int SERVER_KILL = 12;
    public const int RECOVER_SAPPER = 13;
    public const int RECOVER_RFID = 14;
    public const int RECOVER_AIRPORT = 15;
    public const int SERVER_RESET = 16;
    public const int RECOVER_GUARD_KILL = 17;
    public const int RECOVER_GUARD_ATTACK = 18;
    public const int RECOVER_PERFORMANCE = 19;

    // 其它代码使用的名字
    public const int HpByFreeBullet = HIT_BULLET;
    public const int HpByGolfBall = HIT_GOLF;
    public const int HpByCheck = HIT_CRASH;
    public const int HpByMissile = HIT_MISSILE;
    public const int HpTogetherWarning = WARNING;
    public const int HpOverPower = OVER_POWER;
    public const int HpOverFreq = OVER_FREQ;
    public const int HpOverSpeed = OVER_SPEED;
    public const int HpOverEnergy = OVER_HEAT;
    public const int HpMulitpleModule = MODULE_OFFLINE;
    public const int HpWIFIOffline = WIFI_OFFLINE;
    public const int HpByServer = SERVER_KILL;
    public const int HpHealBySapperSelf = RECOVER_SAPPER;
    public const int HpHealByHealRFID = RECOVER_RFID;
    public const int HpKillGuardHeal = RECOVER_GUARD_KILL;
    public const int HpAttackGuardHeal = RECOVER_GUARD_ATTACK;
    public const int HpIncreasePerformance = RECOVER_PERFORMANCE;
    public const int BulletHit = HIT_BULLET;
    public const int GolfHit = HIT_GOLF;
    public const int PhenetterHit = HIT_CRASH;
    /// <summary>
    /// Indexed by the cause code itself, so entry 0 is a placeholder and entries 1–19 follow the
    /// constants above. Code 14 gives "RFID恢复", and any code above 19 falls outside the array's 20
    /// entries.
    /// </summary>
    public static string[] HpChangeDescription = new string[]
    {
        "none",
        "小子弹",
        "高尔夫",
        "撞击",
        "飞镖",
        "警告",
        "超功率",
        "超频率",
        "超速度",
        "超热量",
        "模块离线",
        "Wifi离线",
        "服务器杀死",
        "工程车恢复",
        "RFID恢复",
        "停机坪恢复",
        "服务器重置",
        "哨兵击杀回血",
        "哨兵攻击回血",
        "性能系统回血"
    };
}

/// <summary>
/// The four hit causes only, 1–4, with Bullet and Golf as aliases for 1 and 2.
/// </summary>
public class HitType
{
    public const int HIT_GOLF = 2;
    public const int HIT_MISSILE = 4;
    public const int HIT_BULLET = 1;
    public const int HIT_CRASH = 3;
    public const int Bullet = HIT_BULLET;
    public const int Golf = HIT_GOLF;

}
/// <summary>
/// Penalty causes 5–8 and 10–12 from the shared scheme; over-heat (9) is not listed here.
/// </summary>
public class PunishType
{
    public const int WARNING = 5;
    public const int OVER_POWER = 6;
    public const int OVER_FREQ = 7;
    public const int OVER_SPEED = 8;
    public const int MODULE_OFFLINE = 10;
    public const int WIFI_OFFLINE = 11;
    public const int SERVER_KILL = 12;
}
/// <summary>
/// Death causes use the shared numbers. HIT_GUN holds 4, the value the other classes call
/// HIT_MISSILE.
/// </summary>
public class DeathType
{
    public const int HIT_GOLF = 2;
    public const int HIT_GUN = 4;
    public const int HIT_BULLET = 1;
    public const int HIT_CRASH = 3;
    public const int WARNING = 5;
    public const int OVER_POWER = 6;
    public const int OVER_FREQ = 7;
    public const int OVER_SPEED = 8;
    public const int MODULE_OFFLINE = 10;
    public const int WIFI_OFFLINE = 11;
    public const int SERVER_KILL = 12;
    public const int OVER_HEAT = 9;
   
}

/// <summary>
/// Only levels 1, 2 and 4 have constants here; level 4 corresponds to warning4Count.
/// </summary>
public class WarningLevel
{
    public const int LEVEL_ONE = 1;
    public const int LEVEL_TWO = 2;
    public const int WARNING_LEVEL_4 = 4;   // 判负 (warning4Count)
}

/// <summary>
/// Match phases numbered 1 to 8 in the order a match runs, with PAUSE last.
/// </summary>
public class GameProgressType
{
    public const int FREE            = 1;
    public const int PREPARE         = 2;
    public const int SELFCHECK       = 3;
    public const int FREEZE          = 4;
    public const int BATTLE          = 5;
    public const int BATTLE_VALIDATE = 6;
    public const int BATTLE_CONFIRM  = 7;
    public const int PAUSE           = 8;
}

/// <summary>
/// Byte codes for participants. 0 is invalid, 1–8 are robot kinds, 35–65 are field facilities and
/// the server UI, 80 is a PC and 128 is the base robot. 254 and 255 select all robots except the
/// base, or every type.
/// </summary>
public class RobotType
{
    public const byte INVALID        = 0;   // 无效
    public const byte INFANTRY       = 1;   // 步兵
    public const byte HERO           = 2;   // 英雄
    public const byte SAPPER         = 3;   // 工程
    public const byte GUARD          = 4;   // 哨兵
    public const byte AIRPLANE       = 5;   // 无人机 
    public const byte MISSILE_LAUNCHER = 6; // 导弹手
    public const byte RADAR          = 7;   // 雷达
    public const byte OUTPOST        = 8;   // 哨卫站
    
    public const byte SUPPLY         = 35;  // 补给站
    public const byte ISLAND         = 36;  // 环形岛
    public const byte MAIN_BUFF      = 37;  // 主buff区
    public const byte AIRPORT        = 38;  // 停机坪
    public const byte LIFT           = 39;  // 升降机
    public const byte FLYCAT         = 40;  // 飞行器
    public const byte SUPPLYSCREEN   = 41;

    public const byte MISSILESILO    = 48;  // 导弹发射架
    public const byte MOTODOOR       = 49;  // 电机门
    

    public const byte FIREPOINT      = 52;  // 火力点
    public const byte TIMNECOUNT     = 53;  // 计数器
    public const byte GROUNDLIGHTEFFECT = 54; // 灯光效果
    public const byte SERVERUI       = 64;  // Server_UI
    public const byte EXCHANGESTATION = 65; // 兑换站
    public const byte PCCLIENT       = 80;  // PC
    public const byte BASESTATION    = 128; // 基地机器人
    public const byte ROBOT_BUT_BASE = 254; // 所有机器人但不包括基地机器人
    public const byte ROBOT_TYPE_ALL = 255; // 所有类型设备 

    // 其它代码使用的别名
    public const byte INFANTRY_ROBOT = INFANTRY;
    public const byte INFANTRY3_ROBOT = INFANTRY;
    public const byte RT_INFANTRY = INFANTRY;
    public const byte HEERO_ROBOT = HERO;
    public const byte RT_HERO = HERO;
    public const byte RT_SAPPER = SAPPER;
    public const byte SENTRY = GUARD;
    public const byte Sentry = GUARD;
    public const byte RT_GUARD = GUARD;
    public const byte RT_PLANE = AIRPLANE;
    public const byte MISSLIE = MISSILE_LAUNCHER;
    public const byte Dart = MISSILE_LAUNCHER;          // 飞镖
    public const byte RADAR_ROBOT = RADAR;
    public const byte WATCHER_ROBOT = RADAR;            // 不扣血、无超限模块
    public const byte RT_BASEROBOT = BASESTATION;
    /// <summary>
    /// Custom equals BASESTATION, 128, so it cannot be told apart from the base robot by value.
    /// </summary>
    public const byte Custom = BASESTATION;             // 模块数量表第9行
    /// <summary>
    /// Perf is a standalone value, 9, not an alias.
    /// </summary>
    public const byte Perf = 9;                         // 复活甲, 无机器人以此类型创建
}
/// <summary>
/// Module kinds inside a robot, numbered 1–16, plus PC, the base-robot module and ALL. These
/// numbers are a separate scheme from RobotType.
/// </summary>
public class DeviceType
{
    public const byte MAIN_CONTROLLER = 1;      //主控
    public const byte AMOR            = 2;      //装甲板
    public const byte SHOOTER         = 3;      //发射机构
    public const byte RFID            = 4;      //RFID
    public const byte BLOOD_BAR       = 5;      //状态指示灯
    public const byte CAMERA          = 6;      //摄像头
    public const byte VIDEO_TRANSFER  = 7;      //视频传输模块
    public const byte WIFI            = 8;      //Wifi
    public const byte MOTOR_DRIVER    = 9;      //电机驱动
    public const byte ROBOT_CONTROL   = 10;     //机器人比赛控制器
    public const byte BLOOD_POOL      = 11;     // 基地机器人血池设备
    public const byte TRAP            = 12;     // 基地陷阱
    public const byte AIRCRAFT_TRIGGER= 13;    // 空中机器人触发模块
    public const byte LOCATOR         = 14;     // 定位模块
    public const byte POWERMGR        = 15;     //电源管理机构
    public const byte CAPACITANCE     = 16;     //电容器
    public const byte BASEROBOT_MODULE = 147;   // 基地机器人主模块 
    public const byte PC              = 128;    //PC
    public const byte ALL             = 255;    //所有（仅限广播使用）

}
/// <summary>
/// Match result codes: red win, blue win and tie.
/// </summary>
public class GameWinType
{
    public const int WINNER_RED = 1;
    public const int WINNER_BLUE = 2;
    public const int Tie = 3;
    
}

/// <summary>
/// How a winner is decided: by base HP, by total robot HP or by the number of surviving robots.
/// </summary>
public class WinMode
{
    public const int BASEBLOOD          = 1;        //基地血量
    public const int ALLROBOTBLOOD      = 2;        //全部机器人血量
    public const int ROBOTALIVENUMBER   = 3;        //机器人存活数量
}

/// <summary>
/// Game modes. DataSyncManager.Update sends student data only while the mode equals
/// TECH_CHANLLENGE_MODE (3).
/// </summary>
public class GameModeType
{
    public const int STANDARD_MODE          = 1;    //标准赛模式
    public const int ICRA_MODE              = 2;    //ICRA模式
    public const int TECH_CHANLLENGE_MODE   = 3;    //科技挑战
    public const int STUDENT_MODE           = 4;    //学生模式
    public const int USER_A_MODE            = 5;
    public const int USER_B_MODE            = 6;
    public const int Individual_MODE        = 7;
}
/// <summary>
/// Signed values, because "not joined" is -1, below dead (0) and alive (1).
/// </summary>
public class RobotStatusType
{
    public const int NOT_JOIN_BATTLE        = -1;
    public const int DEATH                  = 0;
    public const int ALIVE                  = 1;
}

/// <summary>
/// Operator-client presence as sent in FirstSync: 1 online and 2 offline; 0 is not used.
/// </summary>
public class ClientStatus
{
    public const int ONLINE = 1;
    public const int OFFLINE = 2;
}

/// <summary>
/// Environment presence uses 0 for offline and 1 for online, unlike ClientStatus, so the two must
/// not be mixed.
/// </summary>
public class EnvStatus
{
    public const int OFFLINE = 0;
    public const int ONLINE = 1;
}

/// <summary>
/// Buff IDs run from 1 to 25. 0 stays free so that a default buff slot reads as empty.
/// </summary>
public class BuffID//buffID必须从1开始
{
    public const int BuffID_AddHPStatVal_LV1            = 1;
    public const int BuffID_AddHPStatVal_LV2            = 2;

    public const int BuffID_AddHPStatPCT_LV1            = 3;
    public const int BuffID_AddHPStatPCT_LV2            = 4;
    public const int BuffID_AddHPStatPCT_LV3            = 5;

    public const int BuffID_AddHPContVal_LV1            = 6;
    public const int BuffID_AddHPContVal_LV2            = 7;

    public const int BuffID_AddHPContPCT_LV1            = 8;
    public const int BuffID_AddHPContPCT_LV2            = 9;

    public const int BuffID_SubADPCT_LV1                = 10;       //禁用回血
    public const int BuffID_SubADPCT_LV2                = 11;       //禁用回血，并专精一段时间
    public const int BuffID_SubADPCT_LV3                = 12;       //禁用回血
    public const int BuffID_SubADPCT_LV4                = 13;       //禁用回血，并专精一段时间

    public const int BuffID_InCincibilityForever        = 14;

    public const int BuffID_SubDefendence_LV1           = 15;       //测试用，免伤25%
    public const int BuffID_SubDefendence_LV2           = 16;       //测试用，免伤50%，禁用回血

    public const int BuffID_AccCoolRatePCT              = 17;     //测试用，加速25%

    public const int BuffID_Giddy                       = 18;

    public const int BuffID_DeathDuration               = 19;

    public const int BuffID_InCincibilityInTime         = 20;

    public const int BuffID_RestorePCT                  = 21;   //每30秒10%回血

    public const int BuffID_SubADPCT_BaseNoGuard        = 22;

    public const int BuffID_SubADPCT_BaseWithGuard      = 23;

    public const int BuffID_SmallRune                   = 24;//小神符获取

    public const int BuffID_BigRune                     = 25;//大神符获取

}
/// <summary>
/// Operations on a robot's buffs: add, remove and clear.
/// </summary>
public class BuffExcuteType
{
    public const int ADD_BUFF = 1;
    public const int REMOVE_BUFF = 2;
    public const int CLR_BUFF = 3;
}


/// <summary>
/// Colours are 0xRRGGBB values, with the Half variants at 0x7f intensity. They are static fields
/// rather than const, so they cannot appear in constant expressions such as case labels.
/// </summary>
public class EnergyRune_LightColor
{
    public static uint Black        = 0x000000;
    public static uint White        = 0xffffff;
    public static uint HalfWhite    = 0x7f7f7f;
    public static uint Red          = 0xff0000;
    public static uint HalfRed      = 0x7f0000;
    public static uint Blue         = 0x0000ff;
    public static uint HalfBlue     = 0x00007f;
    public static uint Orange       = 0x8f1000;
    public static uint Cyan         = 0x002013;
}

/// <summary>
/// 能量机关逻辑状态机 外部不起改变
/// </summary>
public class ATTACKRUNE_LOGIC_STATE
{
    /// <summary>
    /// 禁用
    /// </summary>
    public const byte Small_Disable = 0x00;
    /// <summary>
    /// 可用
    /// </summary>
    public const byte Small_Available = 0x01;
    /// <summary>
    /// 激活中
    /// </summary>
    public const byte Small_Activating = 0x02;
    /// <summary>
    /// 已激活 CD中
    /// </summary>
    public const byte Small_Achieved = 0x03;
    /// <summary>
    /// 禁用
    /// </summary>
    public const byte Big_Disable = 0x04;
    /// <summary>
    /// 可用
    /// </summary>
    public const byte Big_Available = 0x05;
    /// <summary>
    /// 激活中
    /// </summary>
    public const byte Big_Activating = 0x06;
    /// <summary>
    /// 已激活
    /// </summary>
    public const byte Big_Achieved = 0x07;
}

// 外部设置能量机关状态
public class ATTACKRUNE_TYPE
{
    /// <summary>
    /// Selects which rune an outside caller sets: 0 for small, 1 for big.
    /// </summary>
    public const byte SmallRune = 0x00;
    public const byte BigRune = 0x01;
}

/// <summary>
/// Values 5–8 equal UIExceptionType uiReliving through uiDeathByServerKill, and Normal equals
/// uiNormal, so a death type can be shown directly as a UI state.
/// </summary>
public class RobotDeathType  // 机器人死亡方式
{
    public const int Normal         = 0;       // 正常血池归零死亡
    public const int Reliving       = 5;      // 被消灭
    public const int CanRelive      = 6;      // 死亡且已复活
    public const int DeathInterval  = 7;      // 死亡读秒计时阶段
    public const int DeathByServerKill = 8;     // 服务器杀死
}

/// <summary>
/// UI exception states 0–8: the lower values are connection and battery problems, and 5–8 follow
/// the death flow.
/// </summary>
public class UIExceptionType
{
    public const int uiNormal           = 0;       // 机器人初始状态（无模块离线／激光指示器电量偏低／血量为0 等异常状态）
    public const int uiBatteryWeak      = 1;       // 激光指示器电量过低
    public const int uiWifiWeak         = 2;       // 调制解调器Wifi信号过弱  
    public const int uiModuleOffline    = 3;      // 模块掉线
    public const int uiWifiOffline      = 4;      // Wifi连接过弱或已断开
    public const int uiReliving         = 5;      // 死亡但未复活
    public const int uiCanRelive        = 6;      // 死亡且已复活
    public const int uiDeathResult      = 7;      // 死亡统计时间
    public const int uiDeathByServerKill = 8;      // 服务器杀死
}

/// <summary>
/// Background image choice for a robot tile, from 1 to 3.
/// </summary>
public class UIRobotBkImgType
{
    public const int uiRbNoJoin           = 1;       // 机器人自动出现在场外
    public const int uiRbSurvivalJoin     = 2;       // 机器人手动上场且参赛
    public const int uiRbDeadJoin         = 3;       // 机器人手动上场且死亡
}

/// <summary>
/// Supply failure severity, rising from None to Error.
/// </summary>
public class SupplyFailType
{
    public const byte None = 0;
    public const byte Warning = 1;
    public const byte Error = 2;
}

/// <summary>
/// Whether the aerial robot is docked, moving, or has no state yet.
/// </summary>
public class AirplaneStatusType     // 无人机停靠状态
{
    public const byte AIRPLANE_NONE         = 0;
    public const byte AIRPLANE_NOT_STOP     = 1;    // 在空中移动
    public const byte AIRPLANE_STOP         = 2;    // 在停机坪停靠
}

/// <summary>
/// Whether a message is relayed from the server or between clients.
/// </summary>
public class RouteType
{
    public const int ServerToClient     = 1;   // 服务器转发至客户端
    public const int ClientToClient     = 2;    // 客户端转发至客户端
}
/// <summary>
/// Kinds of networked objects, numbered 1 to 8.
/// </summary>
public class NetObjectType
{
    public const int Infantary          = 1;  // 步兵
    public const int Bullet             = 2;  // 子弹
    public const int ResvcEnergyRune    = 3;  // 能量机关
    public const int ResvcSupply        = 4;  // 补给机关
    public const int ResvcBaseStation   = 5;  // 基地机关
    public const int ResvcElevator      = 6;  // 升降机
    public const int ResvcAirport       = 7;  // 停机坪
    public const int Aerial             = 8;  // 空中机器人机增益区
}
/// <summary>
/// Supply-station fault codes. 0 means no fault and 1–8 name the failing part.
/// </summary>
public class SupplyErrorCodeType
{
    public const byte None = 0;
    public const byte BulletGear0 = 1;
    public const byte BulletGear1 = 2;
    public const byte Loadselector0 = 3;
    public const byte Box0 = 4;
    public const byte Box1 = 5;
    public const byte Box2 = 6;
    public const byte Relase = 7;
    public const byte Scales = 8;

}
