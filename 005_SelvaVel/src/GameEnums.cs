/*
 * Gives the server's modules their own names for shared values. Many members are aliases of
 * GameProgressType, HpChangeType, RobotType, UserID, ServiceID and similar definitions, so a
 * module can compare its own constant directly against the shared value. Because these aliases are
 * const fields or enum members initialised from their source, a change to a source value reaches
 * them on the next build. Members given literal numbers, such as robot ids, win reasons, death
 * sub-states and opt codes, stay fixed and have to be kept in step by hand. Several names map to
 * one value, so code comparing against them cannot tell those names apart.
 */
using System;
using System.Collections.Generic;

// 服务器各模块使用的枚举和常量类. 数值取自代码: 机器人id 1..11 红方, 101..111 蓝方
// (1英雄 2工程 3-5步兵 6空中 7哨兵 8飞镖 9雷达 10基地 11前哨站), 比赛阶段见GameProgressType,
// 扣血类型见HpChangeType, 广播用户id见UserIDDef.cs.

#region 比赛阶段

/// <summary>
/// 服务器比赛阶段 (DataManager.progress), 各状态构造时写入
/// </summary>
public class ServerProgress
{
    /// <summary>
    /// Comparing DataManager.progress against these constants is the same as comparing against
    /// GameProgressType, since each one is that value.
    /// </summary>
    public const int Progress_Free = GameProgressType.FREE;                       // FreeState
    public const int Progress_Prepare = GameProgressType.PREPARE;                 // PrepareState
    public const int Progress_Freeze = GameProgressType.FREEZE;                   // FreezeState
    public const int Progress_Battle = GameProgressType.BATTLE;                   // BattleState
    public const int Progress_BattleValidate = GameProgressType.BATTLE_VALIDATE;  // BattleValidateState
    /// <summary>
    /// RESULT shares BATTLE_VALIDATE with Progress_BattleValidate, so a check for either name
    /// matches the same stage; there is no separate result value.
    /// </summary>
    public const int RESULT = GameProgressType.BATTLE_VALIDATE;                   // 结算阶段
}

/// <summary>
/// 比赛阶段 (SHGame 及部分模块的叫法)
/// </summary>
public class Progress
{
    /// <summary>
    /// Flow, Battle, Start and PROGRESS_GAMING are one value, so a test for "started" stays true
    /// for the whole battle stage, not only its first moment. Over is the only member here that
    /// uses BATTLE_CONFIRM.
    /// </summary>
    public const int Flow = GameProgressType.BATTLE;             // 对战状态
    public const int Battle = GameProgressType.BATTLE;
    public const int Start = GameProgressType.BATTLE;            // 比赛开始
    public const int PROGRESS_GAMING = GameProgressType.BATTLE;
    public const int Report = GameProgressType.BATTLE_VALIDATE;  // 评价
    public const int GameOver = GameProgressType.BATTLE_VALIDATE;
    public const int Over = GameProgressType.BATTLE_CONFIRM;     // 结束
}

/// <summary>
/// Enum members with equal values cannot be told apart at runtime: Progress_Start and Progress_RTS
/// are one value, as are Progress_End and Progress_MATCHOVER, and ToString on such a value may
/// return either name.
/// </summary>
public enum ProgressEnum
{
    Progress_Match1 = GameProgressType.FREE,
    Progress_Match2 = GameProgressType.PREPARE,
    Progress_Match4 = GameProgressType.FREEZE,
    Progress_Start = GameProgressType.BATTLE,
    Progress_RTS = GameProgressType.BATTLE,                // 比赛进行中
    Progress_End = GameProgressType.BATTLE_VALIDATE,
    Progress_MATCHOVER = GameProgressType.BATTLE_VALIDATE,
}

public enum ProgressType
{
    /// <summary>
    /// ReadyForFight maps to the self-check stage, not to a freeze or battle value.
    /// </summary>
    ReadyForFight = GameProgressType.SELFCHECK,  // SelfcheckState
    Freeze = GameProgressType.FREEZE,
    Fight = GameProgressType.BATTLE,
}

public enum BattleProgress
{
    BattleWaitting = GameProgressType.FREE,      // 等待比赛
    BattlePrepare = GameProgressType.PREPARE,
    BattleReady = GameProgressType.SELFCHECK,    // 战斗就绪
    BattleLockReady = GameProgressType.FREEZE,
    BattleStart = GameProgressType.BATTLE,       // 战斗开始
    /// <summary>
    /// BattlePasued is the only name in this document mapped to GameProgressType.PAUSE.
    /// </summary>
    BattlePasued = GameProgressType.PAUSE,
}

/// <summary>
/// 兑换站使用的比赛阶段
/// </summary>
public class GameProgess
{
    public const int PrepareStage = GameProgressType.PREPARE;
    public const int ReadyStage = GameProgressType.FREEZE;
    /// <summary>
    /// RuneStage and MineralStage share the battle value, so the stage alone does not distinguish
    /// them.
    /// </summary>
    public const int RuneStage = GameProgressType.BATTLE;
    public const int MineralStage = GameProgressType.BATTLE;
    public const int FinishStage = GameProgressType.BATTLE_VALIDATE;
}

/// <summary>
/// 能量机关使用的比赛阶段
/// </summary>
public class GameProgressDef
{
    public const int GameInit = GameProgressType.FREE;
    public const int Ready = GameProgressType.PREPARE;            // 等待比赛开始
    public const int Checking = GameProgressType.SELFCHECK;       // 自检
    public const int PreparingStage = GameProgressType.FREEZE;    // 比赛倒计时
}

/// <summary>
/// 比赛状态类 => 比赛阶段, 用作日志id
/// </summary>
public class GameStateDescription
{
    /// <summary>
    /// Lookups are by exact type, so GetType() of a state object finds an entry only for these six
    /// classes; a subclass is not matched, the indexer throws KeyNotFoundException for a missing
    /// key, and TryGetValue returns false. The dictionary is a public static instance shared by all
    /// callers.
    /// </summary>
    public static Dictionary<Type, int> dic = new Dictionary<Type, int>()
    {
        { typeof(FreeState), GameProgressType.FREE },
        { typeof(PrepareState), GameProgressType.PREPARE },
        { typeof(SelfcheckState), GameProgressType.SELFCHECK },
        { typeof(FreezeState), GameProgressType.FREEZE },
        { typeof(BattleState), GameProgressType.BATTLE },
        { typeof(BattleValidateState), GameProgressType.BATTLE_VALIDATE },
    };
}

/// <summary>
/// 工程机器人回血计时只在比赛中进行, 与比赛阶段比较
/// </summary>
public enum RMRoboStatus
{
    /// <summary>
    /// Although it reads as a robot status, its value is the battle stage, so the check passes only
    /// while progress equals BATTLE.
    /// </summary>
    ALIVE = GameProgressType.BATTLE,
}

#endregion

#region 胜负

/// <summary>
/// Winner, eTeamType and TeamType share the numbering 1 red and 2 blue, and Winner and eTeamType
/// add 3 for a draw, so a value can be cast between them; TeamType has no draw member.
/// </summary>
public enum Winner
{
    R_Team = 1,  // 红方胜
    B_Team = 2,  // 蓝方胜
    Equal = 3,   // 平局
}

public enum eTeamType
{
    RedTeam = 1,
    BlueTeam = 2,
    Flat = 3,    // 平局
}

/// <summary>
/// 队伍id, 1 红 2 蓝 (RobotManager.GetTeamId)
/// </summary>
public enum TeamType
{
    R_Team = 1,
    B_Team = 2,
}

/// <summary>
/// 胜负原因id (winReasonID). 2 全歼, 3 时间到按基地血量, 4 时间到按总血量, 6-8 裁判判定
/// </summary>
public enum eWinReasonICRA
{
    C_Destroy = 2,                       // 败方机器人已被全部歼灭
    B_TimeOut_Campare_Result = 3,        // 时间到, 按基地血量
    B_TimeOut_Campare_TotalHP = 4,       // 时间到, 按总血量
    /// <summary>
    /// Values 9 to 12 extend the time-out reasons 3 and 4 with other comparisons; 6 is declared in
    /// GameWinReason rather than here.
    /// </summary>
    C_TimeOut_Campare_HurntPoint = 9,    // 时间到, 按总伤害血量
    B_TimeOut_Campare_Outpost = 10,      // 时间到, 按前哨站血量
    B_TimeOut_Campare_Sentry = 11,       // 时间到, 按哨兵血量
    B_TimeOut_Campare_HurntPoint = 12,   // 时间到, 按全队伤害血量
}

public enum GameWinReason
{
    /// <summary>
    /// Only 6 is named, although the judge path writes 6, 7 or 8; casting 7 or 8 to this enum gives
    /// a value with no member name.
    /// </summary>
    EvaluatedResult = 6,  // 主裁判判定 (GameProgress.OnJudgeWinDirectly 写 6/7/8)
}

#endregion

#region 机器人id与类型

/// <summary>
/// 机器人id
/// </summary>
public class RobotId
{
    /// <summary>
    /// Blue ids are the red id plus 100, so the red sentry is 7 and the blue sentry is 107. ID_RI1
    /// and RED_HERO are the same id, 1.
    /// </summary>
    public const int ID_RI1 = 1;
    public const int RED_HERO = 1;
    public const int ID_RSENTRY = 7;
    public const int ID_RB = 10;           // 红方基地
    public const int ID_RLOT = 11;         // 红方前哨站
    public const int ID_BI1 = 101;
    public const int BLUE_HERO = 101;
    public const int ID_BSENTRY = 107;
    public const int ID_BB = 110;          // 蓝方基地
    public const int ID_BLOT = 111;        // 蓝方前哨站
    /// <summary>
    /// These are robot ids 1 and 2 in SHGame, not team ids; by the +100 rule, the blue chassis
    /// robots are 101 and 102.
    /// </summary>
    public const int ROBOT_CHASSIS_RED = 1;   // SHGame 红方两台底盘机器人, 蓝方 +100
    public const int ROBOT_CHASSIS_BLUE = 2;
}

/// <summary>
/// These members are team-specific robot ids, not RobotType values: 7 and 107 are the two sentries.
/// </summary>
public enum eRobotType
{
    RED_SENTRY = 7,
    RED_BASE = 10,
    RED_FORTRESS = 11,    // 前哨站
    BLUE_SENTRY = 107,
    BLUE_BASE = 110,
    BLUE_FORTRESS = 111,
}

public enum AttackRobotID
{
    /// <summary>
    /// Both are fixed ids, 10 for the red base and 110 for the blue base; neither depends on the
    /// caller's team.
    /// </summary>
    AllyBase = 10,        // 红方基地
    EnemyBase = 110,      // 蓝方基地
}

/// <summary>
/// SundryManager 使用的机器人id
/// </summary>
public enum RFID
{
    /// <summary>
    /// These are robot ids from the header numbering, with 6 aerial, 7 sentry and 10 base, and each
    /// blue id is the red one plus 100.
    /// </summary>
    AIRPLANE = 6,
    GUARD = 7,
    RED_MAINHAND = 10,    // 基地 (虚拟护盾)
    BLUE_AIRPLANE = 106,
    BLUE_GUARD = 107,
    BLUE_MAINHAND = 110,
}

public enum RfidPlatformRobotId
{
    /// <summary>
    /// Ids 12 and 112 lie outside the 1..11 and 101..111 robot ranges given in the file header.
    /// </summary>
    RedId1 = 1,
    RedId10 = 10,
    RedId11 = 11,
    RedId12 = 12,
    BlueId1 = 101,
    BlueId10 = 110,
    BlueId11 = 111,
    BlueId12 = 112,
}

/// <summary>
/// 机器人类型 (RobotType)
/// </summary>
public enum ROBOT_TYPE
{
    /// <summary>
    /// These map to RobotType kinds, not robot ids. ENGINEER takes SAPPER, CRUISEMISSILE takes
    /// MISSILE_LAUNCHER and BASE takes BASESTATION.
    /// </summary>
    ROBOT_TYPE_INFANTRY = RobotType.INFANTRY,
    ROBOT_TYPE_HERO = RobotType.HERO,
    ROBOT_TYPE_ENGINEER = RobotType.SAPPER,
    ROBOT_TYPE_GUARD = RobotType.GUARD,
    ROBOT_TYPE_AIRPLANE = RobotType.AIRPLANE,
    ROBOT_TYPE_CRUISEMISSILE = RobotType.MISSILE_LAUNCHER,
    ROBOT_TYPE_RADAR = RobotType.RADAR,
    ROBOT_TYPE_OUTPOST = RobotType.OUTPOST,
    ROBOT_TYPE_BASE = RobotType.BASESTATION,
}

public class RobotDef
{
    public const int ROBOT_TYPE_INFANTRY = RobotType.INFANTRY;
    public const int ROBOT_TYPE_HERO = RobotType.HERO;
}

public class robotType
{
    public const int Infantry_ID = RobotType.INFANTRY;
    public const int Hero_ID = RobotType.HERO;
    public const int Engineer_ID = RobotType.SAPPER;
    public const int Sentry_ID = RobotType.GUARD;
    /// <summary>
    /// Client_ID is the only name here taken from RobotType.PCCLIENT.
    /// </summary>
    public const int Client_ID = RobotType.PCCLIENT;
    public const int Base_ID = RobotType.BASESTATION;
}

public enum ERobotType
{
    Sniper = RobotType.HERO,     // 英雄 (狙击符)
    Sentry = RobotType.GUARD,
}

public enum MechanismID
{
    Infantry = RobotType.INFANTRY,
    Hero = RobotType.HERO,
    Sentry = RobotType.GUARD,
    UAV = RobotType.AIRPLANE,
}

public enum ROBOT_INIT_CONFIG_TYPE
{
    ROBOT_INIT_CONFIG_TYPE_OFFICIAL = 0,  // 配置表等级0, 非步兵英雄的机器人都按0级创建
}

public enum RobotConfigType
{
    ROBOT_COLOR_RED = 1,    // 1 红 2 蓝
}

#endregion

#region 扣血与伤害类型

/// <summary>
/// 伤害统计类型, 与HpChangeType取值一致
/// </summary>
public class HURT_TYPE
{
    /// <summary>
    /// These hold the same values as HpChangeType, so a stored HURT_TYPE compares directly with the
    /// type carried by an HP change.
    /// </summary>
    public const int BULLET = HpChangeType.HIT_BULLET;
    public const int GOLF = HpChangeType.HIT_GOLF;
    public const int CRASH = HpChangeType.HIT_CRASH;
    public const int MISSILE = HpChangeType.HIT_MISSILE;
    public const int OVERPOWER = HpChangeType.OVER_POWER;
    public const int OVERFREQ = HpChangeType.OVER_FREQ;
    public const int OVERSPEED = HpChangeType.OVER_SPEED;
    public const int OVERHEAT = HpChangeType.OVER_HEAT;
    public const int MODULE_OFFLINE = HpChangeType.MODULE_OFFLINE;
    public const int WIFI_OFFLINE = HpChangeType.WIFI_OFFLINE;
    public const int KILL = HpChangeType.SERVER_KILL;
    public const int RESET = HpChangeType.SERVER_RESET;
}

/// <summary>
/// 伤害记录类型, 与HpChangeType取值一致
/// </summary>
public enum RecordDataType
{
    Shoot = HpChangeType.HIT_BULLET,                  // 遭受子弹攻击
    Cannon = HpChangeType.HIT_GOLF,                   // 遭受高尔夫攻击
    Crash = HpChangeType.HIT_CRASH,                   // 撞击
    Rolling = HpChangeType.HIT_MISSILE,               // 滚雷(飞镖)攻击
    /// <summary>
    /// DmgDecBulletCount is the only member of this enum taken from HpChangeType.WARNING.
    /// </summary>
    DmgDecBulletCount = HpChangeType.WARNING,         // 严重犯规
    OverPowerDown = HpChangeType.OVER_POWER,
    FreqOut = HpChangeType.OVER_FREQ,
    OverSpeedDown = HpChangeType.OVER_SPEED,
    HeatFadeDamage = HpChangeType.OVER_HEAT,
    ModuleDisable = HpChangeType.MODULE_OFFLINE,
    OfflineDown = HpChangeType.WIFI_OFFLINE,
    Suicide = HpChangeType.SERVER_KILL,
}

public enum PunishmentDef
{
    typeSmallBullet = HpChangeType.HIT_BULLET,
    typeBigBullet = HpChangeType.HIT_GOLF,
    typeCrash = HpChangeType.HIT_CRASH,
    typeDart = HpChangeType.HIT_MISSILE,
    typeOverPower = HpChangeType.OVER_POWER,
    typeOverFrequency = HpChangeType.OVER_FREQ,
    typeOverSpeed = HpChangeType.OVER_SPEED,
    typeOverHeat = HpChangeType.OVER_HEAT,
    typeDevConnetionLost = HpChangeType.MODULE_OFFLINE,
    typeWiFiLost = HpChangeType.WIFI_OFFLINE,
    typeGameOver = HpChangeType.SERVER_KILL,           // 服务器杀死
}

public enum DamageForm
{
    deadByPowerOutage = HpChangeType.OVER_POWER,
    /// <summary>
    /// Compare these by value rather than by name: deadByOverHeat holds OVER_FREQ and deadByHeat
    /// holds OVER_HEAT.
    /// </summary>
    deadByOverHeat = HpChangeType.OVER_FREQ,      // 超频
    deadBySpeed = HpChangeType.OVER_SPEED,
    deadByHeat = HpChangeType.OVER_HEAT,          // 超热量
    deadByCNOffline = HpChangeType.MODULE_OFFLINE,
    deadByWLIOffline = HpChangeType.WIFI_OFFLINE,
    deadByGate = HpChangeType.SERVER_KILL,
}

public enum eAttackReason
{
    ChassisHit = HpChangeType.HIT_BULLET,     // 小子弹
    GolfHit = HpChangeType.HIT_GOLF,          // 高尔夫
    PenalizeHit = HpChangeType.HIT_CRASH,     // 碰撞
    Golfhit_delay = HpChangeType.HIT_MISSILE, // 飞镖
}

/// <summary>
/// 超限扣血类型, 与HpChangeType取值一致
/// </summary>
public class OverLimitType
{
    public const int Ov_Power = HpChangeType.OVER_POWER;
    public const int Ov_Freq = HpChangeType.OVER_FREQ;
    public const int Ov_Speed = HpChangeType.OVER_SPEED;
    public const int Ov_HeatEnergy = HpChangeType.OVER_HEAT;
    public const int Ov_Module_Offline = HpChangeType.MODULE_OFFLINE;
}

public enum DeadReasonn
{
    Reason_BybeRobot = HpChangeType.HIT_BULLET,  // 被机器人击杀
}

public enum ArmorHittedType
{
    ARMOR_HITTED_ENV1 = HpChangeType.HIT_MISSILE,  // 飞镖击打
}

/// <summary>
/// 中心增益点受击类型
/// </summary>
public enum AttackType_Enum
{
    AT_枪杆抽击 = HpChangeType.HIT_CRASH,
    AT_品字飞镖 = HpChangeType.HIT_MISSILE,
}

public enum bullet_type_def
{
    /// <summary>
    /// BULLET_TYPE is cast with (int) because an enum member cannot be initialised from another
    /// enum's member without an explicit conversion.
    /// </summary>
    SmallAmmo = (int)BULLET_TYPE.NORMAL,     // 17mm
    BigAmmo = (int)BULLET_TYPE.GOLFBALL,     // 42mm
}

/// <summary>
/// 发射机构id (weapon_fire_event_t.shooterID): 0、2 小发射机构, 1 大发射机构
/// </summary>
public class SHOOTER_ID
{
    /// <summary>
    /// Shooter ids are zero-based, and the large shooter, 1, sits between the two small ones, 0 and
    /// 2.
    /// </summary>
    public const int SHOOTER_1_ID = 0;
    public const int SHOOTER_2_ID = 1;
    public const int SHOOTER_3_ID = 2;
}

namespace ProtomsgHealth
{
    public enum DamegeSourceID
    {
        SR2020_DS_violation = HpChangeType.WARNING,  // 违规警告扣血
    }
}

namespace ProtomsgRef
{
    public enum RefereeRuleHitBulletID
    {
        RH2020_HBID_unknown = -1,  // 非装甲击打
    }
}

#endregion

#region 死亡子状态 (OB Role.DeathSubState: 5 复活中 6 可复活 7 死亡读秒 8 服务器杀死)

public enum RobotSubStateInDeath
{
    DEATHWITHOUTSERVER = 7,  // 死亡读秒
    DEATHBYSERVER = 8,       // 服务器杀死
}

public class EDeathState
{
    /// <summary>
    /// These values follow the death sub-state numbering in the region header: 0 is none, 5 is
    /// reviving and 7 is the death countdown.
    /// </summary>
    public const int defencebuff_none = 0;
    public const int defencebuff_inrevive = 5;
    public const int defencebuff_nullincrement = 7;
}

public enum RobotSubMoreState
{
    Subdeath_Normal = 0,
    Subdeath_Revival = 5,
}

public static class ClBotState2017
{
    public enum RobotState
    {
        /// <summary>
        /// This is the same value 5 as Subdeath_Revival and defencebuff_inrevive, so the three
        /// compare equal after a cast.
        /// </summary>
        ROBOT_STATE_RESURRECTION = 5,  // 复活中
    }

    /// <summary>
    /// 被护盾吸收的受击类型 (基地受击类型 1 子弹 2 高尔夫 4 飞镖)
    /// </summary>
    public enum DamageType
    {
        DAMAGE_HOST_EVENT_BULLET = HpChangeType.HIT_BULLET,
        DAMAGE_HOST_EVENT_HAT = HpChangeType.HIT_GOLF,
        DAMAGE_HOST_EVENT_MINUTE = HpChangeType.HIT_MISSILE,
    }
}

#endregion

#region 机器人控制 (CONTROL_CMD_T)

public class control_opt_code_def
{
    /// <summary>
    /// Opt codes 1 to 7 are used here, and ControlOptCode.RESUME_HP_PROGRESS continues the
    /// numbering at 8.
    /// </summary>
    public const int power_mode = 1;         // 底盘
    public const int gimbal_power_mode = 2;  // 云台
    public const int wifi_power_mode = 3;    // WiFi
    public const int shoot_power_mode = 4;   // 发射机构 (AirplaneRobot 用 4)
    public const int light_mode = 5;
    public const int power_buffer_mode = 6;
    public const int shoot_mode_ctr = 7;
}

/// <summary>
/// 上电 0, 断电 0xffff (同AirplaneRobot.PowerUp/PowerOff)
/// </summary>
public enum ControlType
{
    /// <summary>
    /// Power_On and Shoot_Mode_None both equal 0, so a value of 0 prints as either name. 0xffff is
    /// 65535.
    /// </summary>
    Power_On = 0,
    Power_Off = 0xffff,
    Shoot_Mode_None = 0,
    Shoot_Mode_Single = 1,
}

public enum info_code
{
    /// <summary>
    /// power_use_buffer and light_mode_blink both equal 1, so the value alone does not say which
    /// one was meant.
    /// </summary>
    power_unuse_buffer = 0,
    power_use_buffer = 1,
    light_mode_blink = 1,
}

public enum ControlOptCode
{
    RESUME_HP_PROGRESS = 8,  // 复活进度 (data 0..100)
}

public enum OPT_CODES_T
{
    /// <summary>
    /// This takes ControlOptCode.RESUME_HP_PROGRESS through an (int) cast because it comes from
    /// another enum, so both names carry 8.
    /// </summary>
    FC_REVIVE_JINDU = (int)ControlOptCode.RESUME_HP_PROGRESS,
}

#endregion

#region 场地设备

/// <summary>
/// 场地设备用户id (UserIDDef.cs)
/// </summary>
public enum Env_Dev_Type_Code
{
    Env_code_redMotodoor = UserID.ENV_REDMOTODOOR,
    Env_code_blueMotodoor = UserID.ENV_BLUEMOTODOOR,
    Env_code_resource_elevator = UserID.ENV_ISLAND,
    Env_code_RuneID_One = UserID.ENV_MAINBUFF1,     // 能量机关 22
    Env_code_RuneID_Two = UserID.ENV_MAINBUFF2,     // 能量机关 23
    Env_code_redairport = UserID.ENV_AIRPORT1,
    Env_code_blueairport = UserID.ENV_AIRPORT2,
    Env_code_redSafetyLift1 = UserID.ENV_REDLIFT1,
    Env_code_redSafetyLift2 = UserID.ENV_REDLIFT2,
    Env_code_redsilo = UserID.ENV_MISSILE1,
    Env_code_bluesilo = UserID.ENV_MISSILE2,
    Env_code_blueSafetyLift1 = UserID.ENV_BLUELIFT1,
    Env_code_blueSafetyLift2 = UserID.ENV_BLUELIFT2,
    /// <summary>
    /// Following the UserID names they alias, supply1 and supply2 are red and supply3 and supply4
    /// are blue.
    /// </summary>
    Env_code_supply1 = UserID.ENV_SUPPLY_RED1,
    Env_code_supply2 = UserID.ENV_SUPPLY_RED2,
    Env_code_supply3 = UserID.ENV_SUPPLY_BLUE1,
    Env_code_supply4 = UserID.ENV_SUPPLY_BLUE2,
    Env_code_redSafetyCat = UserID.ENV_REDFLYCAT,
    Env_code_blueSafetyCat = UserID.ENV_BLUEFLYCAT,
}

/// <summary>
/// 基地壳体控制码 (BASEROBOTDEVCTRL)
/// </summary>
public class BASEHOME
{
    /// <summary>
    /// These are declared as byte, so a BASEROBOTDEVCTRL value outside 0..255 would be a compile
    /// error in this constant cast.
    /// </summary>
    public const byte BASEROBOT_DEFAULT = (byte)BASEROBOTDEVCTRL.SELFCHECK;  // 自检
    public const byte BASEROBOT_OPEN = (byte)BASEROBOTDEVCTRL.OPEN;          // 展开
    public const byte BASEROBOT_CLOSE = (byte)BASEROBOTDEVCTRL.CLOSE;        // 闭合
}

public enum RFIDID
{
    IslandEnergyEnvRfid = UserID.ENV_ISLAND,
}

public enum FantastyEnergyRfid
{
    IslandEnergy = UserID.ENV_ISLAND,
}

/// <summary>
/// 能量机关 22 红方, 23 蓝方
/// </summary>
public class RuneFixUserID
{
    /// <summary>
    /// UserId below repeats these two numbers as BigRune_Right and BigRune_Left, so 22 is both the
    /// red rune and BigRune_Right.
    /// </summary>
    public const int RedBigRune = 22;
    public const int BlueBigRune = 23;
}

public enum UserId
{
    BigRune_Right = 22,
    BigRune_Left = 23,
}

/// <summary>
/// 能量机关状态id, 与EnergyRune.SetStateById一致
/// </summary>
public static class EnergyRuneConfig
{
    public static class RuneState
    {
        /// <summary>
        /// Big-rune states run from 1 to 3 and small-rune states from 4 to 7, so state &gt;= 4
        /// singles out the small rune; 0 is Disable and 7 is SmallDisable.
        /// </summary>
        public const byte Disable = 0;
        public const byte Recovering = 1;       // 大能量机关可激活
        public const byte Activating = 2;
        public const byte Achieved = 3;
        public const byte SmallRecovered = 4;   // 小能量机关可激活
        public const byte SmallActivating = 5;
        public const byte SmallAchieved = 6;
        public const byte SmallDisable = 7;
    }

    /// <summary>
    /// 灯光旋转模式 (EnergyRune.LogicRotateMod)
    /// </summary>
    public static class RotateState
    {
        public const byte Stop = 0;           // 停止旋转
        public const byte NormalRotate = 2;   // 持续旋转
    }
}

public enum EnergyState
{
    /// <summary>
    /// Each name carries its raw state number: STATE_3 is Achieved (3) and STATE_6 is SmallAchieved
    /// (6).
    /// </summary>
    STATE_3 = EnergyRuneConfig.RuneState.Achieved,       // 大符激活
    STATE_6 = EnergyRuneConfig.RuneState.SmallAchieved,  // 小符激活
}

public enum EnergyRuneAction
{
    SpinStart = EnergyRuneConfig.RotateState.NormalRotate,
}

/// <summary>
/// GM能量机关命令 (RuneControl.controlType), 同时作为SetStateById的状态id
/// </summary>
public class RuneStateType
{
    /// <summary>
    /// One number serves both as the GM command and as the state id passed on, so these values have
    /// to match what SetStateById expects.
    /// </summary>
    public const int CemeraSetRune = 0;          // 激活
    public const int Reset = 1;                  // 结束
    public const int CemeraCheckSelf = 2;        // 修改目标 (parm 为旋转方向)
    public const int Light_Set_Single_Rune = 3;
    public const int Light_Sub_Single_Rune = 4;
}

public class RFIDCardType
{
    public const int Type_10 = 10;   // ICRA小增益
}

public enum RuneType
{
    /// <summary>
    /// This reuses card type 10 from RFIDCardType.Type_10.
    /// </summary>
    低级_定点_0 = RFIDCardType.Type_10,
}

/// <summary>
/// 闪烁频率 (Hz)
/// </summary>
public class FrequenceLight
{
    /// <summary>
    /// Values are in Hz, so frq2 = 2 gives two blinks a second.
    /// </summary>
    public const uint frq1 = 1;
    public const uint frq2 = 2;
}

#endregion

#region 网络地址与路由

/// <summary>
/// PostEvent 的目标: 服务id (1 Gate, 2 Game, 7 OB) 或 0 广播给注册了该事件的服务
/// </summary>
public class ServiceModuleID
{
    /// <summary>
    /// The target is the Game service where GameProgress runs, not 0, which would broadcast to
    /// every service registered for the event.
    /// </summary>
    public const int MODULE_PROGRESS = ServiceID.Game;  // GameProgress 在游戏服务
}

public enum PostType
{
    /// <summary>
    /// Post target 0 means every service registered for the event receives it.
    /// </summary>
    eBroad = 0,   // 广播
}

public enum ModuleId
{
    GameSystem = ServiceID.OBSystem,   // HttpHandler 在OB服务
}

public enum EvtCode
{
    /// <summary>
    /// RobotsHitValAckEvent also takes this code as its event id when it is passed to the
    /// constructor.
    /// </summary>
    EVT_REC_ROBOTS_HISVAL = 1900,   // 事件id, 没有服务注册
}

/// <summary>
/// 发协议的目标用户id (UserIDDef.cs)
/// </summary>
public enum NetDefine
{
    RED_GROUP = UserID.PLAYER_CLIENTS_RED_ALL,
    BLUE_GROUP = UserID.PLAYER_CLIENTS_BLUE_ALL,
}

public class RobotIDDefine
{
    /// <summary>
    /// These are UserID targets, namely the server UI and the red and blue supply screens, not
    /// robot ids.
    /// </summary>
    public const int server = UserID.SERVERUI_ALL;
    public const int supply1 = UserID.RedSupplyScreen;
    public const int supply2 = UserID.BlueSupplyScreen;
}

/// <summary>
/// 裁判消息与查询的对象 (RobotManager.SendJudgeMsg)
/// </summary>
public class ClientType
{
    /// <summary>
    /// These address robot groups through UserID.ROBOTS_* values, not player clients.
    /// </summary>
    public const int ALL = UserID.ROBOTS_ALL;
    public const int TEAMRED = UserID.ROBOTS_RED_ALL;
    public const int TEAMBLUE = UserID.ROBOTS_BLUE_ALL;
}

/// <summary>
/// 车间通信转发方向 (CommunicationManager.evtArr 下标)
/// </summary>
public enum TransType
{
    /// <summary>
    /// The values are indices into evtArr, so they stay 0-based and contiguous, and a new direction
    /// needs its own slot there.
    /// </summary>
    ToReferee = 0,
    ToRobot = 1,
    ToClient = 2,
    ToSturctPC = 3,
}

public enum RequestType
{
    RT_GET_DIVISIONINFO = tagGSRequestType.Type_Query_Divisions,
    RT_LOGIN = tagGSRequestType.Type_Query_Login,
    RT_GET_SCHEDULE = tagGSRequestType.Type_Query_Schedule,
    RT_POST_RESULT = tagGSRequestType.Type_Query_Result,
    RT_POST_RESULT_DATA = tagGSRequestType.Type_Query_Result_Data,
}

/// <summary>
/// 裁判系统串口命令码
/// </summary>
public enum SerCommand
{
    /// <summary>
    /// Codes cluster in the 0x00xx, 0x01xx and 0x02xx ranges; CmdSiloInfo, 0x020A, is 522 in
    /// decimal.
    /// </summary>
    CmdGameStatus = 0x0001,
    CmdGameResult = 0x0002,
    CmdRobotCurrentHp = 0x0003,
    CmdMissileStatus = 0x0004,
    CmdEnvStatus = 0x0101,
    CmdSupplyStatus = 0x0102,
    CmdWarning = 0x0104,
    CmdMissileRemainingTime = 0x0105,
    CmdRobotBuff = 0x0204,
    CmdAreialEnergy = 0x0205,
    CmdLeftBullet = 0x0208,
    CmdRFIDStatus = 0x0209,
    CmdSiloInfo = 0x020A,
}

public enum RefereeDef
{
    /// <summary>
    /// SerCommand is an enum, so an (int) cast is needed; the value stays 0x0204.
    /// </summary>
    Ref_Cli_RobotBuff = (int)SerCommand.CmdRobotBuff,
}


/// <summary>
/// SHGame (基地壳体设备) 使用的事件id和协议id, 即服务器自己的EventDef/ProtoDef
/// </summary>
namespace SH
{
    public static class EventDef
    {
        /// <summary>
        /// global:: is required because inside namespace SH the plain name EventDef would resolve
        /// to SH.EventDef itself.
        /// </summary>
        public const int NotifyGameProgress = global::EventDef.NotifyGameProgress;
    }

    public static class ProtoDef
    {
        /// <summary>
        /// As a property rather than a const, this reads global::ProtoDef on each access instead of
        /// copying the value at compile time, and it compiles even if that member is not a
        /// constant.
        /// </summary>
        public static int BaseRobotDevCtlCmd { get { return global::ProtoDef.BaseRobotDevCtlCmd; } }
    }
}

#endregion

#region 模拟器

public enum NetObjectTypeDef
{
    NetObjType_Robot = NetObjectType.Infantary,
    NetObjType_Bullet = NetObjectType.Bullet,
    /// <summary>
    /// Unlike the two members above it, this one is initialised from RobotType rather than
    /// NetObjectType.
    /// </summary>
    NetObjType_Sentinel = RobotType.GUARD,
}

public enum RouteTypeDef
{
    ROUTE_LOCALMODULES = RouteType.ServerToClient,
}

/// <summary>
/// 模拟器登录结果 (SimulatorLoginAck.Result)
/// </summary>
public class LoginAck
{
    /// <summary>
    /// Result 0 is success, 1 means login is not allowed and 2 means the simulator is already
    /// online.
    /// </summary>
    public const int LoginSuccess = 0;
    public const int LoginNotAllowed = 1;
    public const int AlreadyOnlined = 2;
}

#endregion

#region 其它

/// <summary>
/// 网关会话登录状态
/// </summary>
public enum LoginStatus
{
    /// <summary>
    /// Offline is 0, so a default-initialised LoginStatus field reads as Offline.
    /// </summary>
    Offline = 0,
    Login = 1,
}

/// <summary>
/// 同步变量属性参数 (ClientVar/SyncVar 的发送间隔, 毫秒)
/// </summary>
public class Net_Attribute
{
    /// <summary>
    /// These intervals are in milliseconds: 33 ms is about 30 sends a second and 100 ms is 10 a
    /// second.
    /// </summary>
    public const int Broadcast = 33;    // 同ClientVar默认间隔
    public const int ClientOnly = 100;  // 同SyncVar默认间隔
}

public class RecordAPIType
{
    /// <summary>
    /// Record events such as RobotDeadReqEvent and BuffToRecordEvent take this as their constructor
    /// argument.
    /// </summary>
    public const int Type_Add = 1;
}

public class SupplyNotifyRecordType
{
    public const int SendEvent = 1;
}

/// <summary>
/// buff名 (BuffConfig 的 buffKey)
/// </summary>
public class BuffNames
{
    /// <summary>
    /// Each string is the lookup key itself, so its value has to equal the buffKey text in
    /// BuffConfig; renaming the constant alone leaves the key unchanged.
    /// </summary>
    public const string 无敌符 = "无敌符";
    public const string 大能量正符 = "大能量正符";
    public const string 大能量反符 = "大能量反符";
    public const string 小能量正符 = "小能量正符";
    public const string 小能量反符 = "小能量反符";
    public const string ICRA小能量正符 = "ICRA小能量正符";
    public const string ICRA小能量反符 = "ICRA小能量反符";
    public const string 能量机关防御符 = "能量机关防御符";
}

#endregion
