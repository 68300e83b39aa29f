/*
 * Declares the codes and message shapes the program shares: enums for game, device, buff, light,
 * log, lift and capture states, and structs that mirror binary messages. Most structs carry
 * Sequential layout with Pack = 1, so when marshalled their fields sit back to back with no
 * padding. ByValArray and ByValTStr inline fixed-size arrays and strings with the counts given by
 * SizeConst, so the byte size of such a struct is the plain sum of its fields. The structs without
 * that attribute, several holding strings or List references, are in-memory records with default
 * layout.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// 雷达接收数据
/// </summary>
public enum DecoderSelecType
{
    V3_Decoder = 0,
    V1_Decoder = 1,
    OtherVersion = 2,
    Warning_LenShort = 3,
    Error_FirstTagWrong = 4,
}

/// <summary>
/// 机器人伤害接受信息
/// </summary>
public struct HitSourceData
{
    /// <summary>
    /// Has no StructLayout attribute, so it keeps the default C# sequential layout with natural
    /// alignment rather than the byte-packed layout of the message structs.
    /// </summary>
    public long gameID;
    public int attackID;
    public int hpchangeID;
    public float gameTime;
    public int injuredRobotID;
    public int damageRobotBulletType;
    public int attackRobotID;
}

//env终端
#region 环境服务器


/// <summary>
/// 环境服务器发送
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct GameModeSync
{
    public int GameMode;
}
#endregion
#region 击杀服务


public interface IRfidFilter
{
    bool Accept(int robotid);
}


#region 信标机制

#endregion

#region 子弹符文

#endregion

#region 自动回血





#endregion

#region HP计算

/// <summary>
/// Packed layout: four ushorts (8 bytes), then a 12-byte table, then three inline entries each of
/// ShooterLimit, HeatLimit and ShooterFreqLimit, in that order.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct GameLimit
{
    public ushort powerThreshold;
    public ushort powerBuffer1;
    public ushort powerBuffer2;
    public ushort powerMaxhurt;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
    public byte[] powerHurtTab;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
    public ShooterLimit[] shooterLimits;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
    public HeatLimit[] heatLimits;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
    public ShooterFreqLimit[] freqLimits;

}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct HeatLimit
{
    /// <summary>
    /// Packed size is 2 + 2 + 12 + 1 + 2 = 19 bytes, with heatCDStep unaligned at offset 17;
    /// GameLimit inlines three of these, 57 bytes.
    /// </summary>
    public ushort heatSpdThreshold;
    public ushort heatSpdMaxHurt;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
    public byte[] heatHurtTab;
    public byte heatCDFreq;
    public ushort heatCDStep;
}
#endregion
#endregion

#region Struct

#region 枚举
public enum AddHPType
{
    /// <summary>
    /// Only none is numbered; the rest follow as 1, 2 and 3, so inserting a member renumbers every
    /// member after it.
    /// </summary>
    none = 0,
    /// <summary>
    /// HOME个人持续恢复buff
    /// </summary>
    addHPContPCTBuff,
    /// <summary>
    /// HOME个人工兵恢复buff
    /// </summary>
    addHPBySapper,

    /// <summary>
    /// HOME个人回复buff
    /// </summary>
    restorePCTBuff,
}

public enum FlycatCommand
{
    None = 0,
    Reset = 1,
    Prepared = 2,
    Recycle = 3,
}

public enum FlycatState
{
    /// <summary>
    /// Values 1 to 3 line up with FlycatCommand Reset, Prepared and Recycle. Here 0 is Running
    /// rather than None, and Error = 4 has no command.
    /// </summary>
    Running = 0,
    Resetted = 1,
    PREPARED = 2,
    Recycled = 3,
    Error = 4
}

public enum FlycatControlType
{
    Auto = 0,
    Manual = 1,
}

public enum FlycatErrorLevel
{
    Normal = 0,
    Warning = 1,
    Error = 2,
}

public enum BASEROBOTDEVCTRL
{
    SELFCHECK = 0,  //开启自检请求
    OPEN = 1,  //开启模块
    CLOSE = 2   //关闭模块
}

public enum BULLET_TYPE
{
    NORMAL = 1,  //普通子弹
    GOLFBALL = 2,  //实心弹
    STRIKE = 3,  //金弹
    /// <summary>
    /// BULLET_17mm and BULLET_42mm are aliases equal to 1 and 2, so a switch cannot list an alias
    /// and its original as separate cases, and ToString on 1 may give either name.
    /// </summary>
    BULLET_17mm = NORMAL,
    BULLET_42mm = GOLFBALL,
}

public enum GSUPLOADRESULT
{
    UPLOAD_FAILED = 0,
    UPLOAD_SUCCESS = 1,
}

public enum HPCHANGE_REASON
{
    ATTACK = 0,
    OVERSPEED = 1,
    OVERCLOCK = 2,
    POWEROVERFLOW = 3,
    MODULEOFFLINE = 4,
    DEC_AREA = 5,
    PUNISH = 6,
    UVA_ILLEGAL = 7,
    RFID_ADD_BLOOD = 8,
    TEST = 9,
    RUNE = 10,
    RECOVER = 11,
    SERVERRESET = 12,
    SERVERKILL = 13,
}

public enum MAGZINESTATUS
{
    /// <summary>
    /// Apart from 0, each value is a single bit (1, 2, 4, 8, 16), so codes can be OR-ed and still
    /// tested apart. For example, MANAZINE_MOTOR_BLOCK | MANAZINE_EMP = 6. There is no Flags
    /// attribute.
    /// </summary>
    MANAZINE_NOMAL = 0,
    MANAZINE_SPEED_BLOCK = 1,
    MANAZINE_MOTOR_BLOCK = 2,
    MANAZINE_EMP = 4,
    MANAZINE_MOTOR_ERROR = 8,
    MANAZINE_SPEED_ERROR = 16,
}

#endregion

#region BUFF

/// <summary>
/// 手机发送
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct AttackRuneHitReq
{
    public byte attackRuneID;
}

/// <summary>
/// 环境服务器发送
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct AttackRuneStatus
{
    /// <summary>
    /// Packed to 8 bytes: five single bytes, remainTime as a two-byte value at offset 5, then
    /// errorCode at offset 7.
    /// </summary>
    public byte status;
    public byte online;
    public byte robotID;
    public byte teamid;
    public byte round;
    public UInt16 remainTime;
    public byte errorCode;
}

/// <summary>
/// 环境服务器发送
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct AttackRuneStatusSyncData
{
    /// <summary>
    /// Two inline entries of 8 bytes each, 16 bytes in all.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public AttackRuneStatus[] attackRuneStatus;
}

/// <summary>
/// 基地机器人设备状态
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BaseRobotDevStatus
{
    /// <summary>
    /// Eleven bytes with no padding; the sync message below inlines two, 22 bytes.
    /// </summary>
    public byte status;
    public byte online;
    public byte base_moto_one_status;
    public byte base_moto_one_block_status;
    public byte base_moto_one_online_status;
    public byte base_moto_two_status;
    public byte base_moto_two_block_status;
    public byte base_moto_two_online_status;
    public byte base_moto_three_status;
    public byte base_moto_three_block_status;
    public byte base_moto_three_online_status;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BaseRobotDevStatusSyncData
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public BaseRobotDevStatus[] baseRobotDevStatus;
}

/// <summary>
/// 发射站状态
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct FirePointStatus
{
    /// <summary>
    /// Packed to 9 bytes: three single bytes, then three two-byte values starting at offset 3.
    /// </summary>
    public byte status;
    public byte online;
    public byte curRobot;
    public UInt16 currentHp;
    public UInt16 totalHp;
    public UInt16 errorCode;
}

/// <summary>
/// 环境服务器发送
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct FirePointStatusSyncData
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public FirePointStatus[] firePointStatus;
}

/// <summary>
/// 子弹库状态
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct MagazineStatus
{
    /// <summary>
    /// The const members below are not instance fields, so they add nothing to the marshalled size,
    /// which stays 2 + 4 × 2 = 10 bytes.
    /// </summary>
    public byte status;
    public byte online;
    public UInt16 curBullet;
    public UInt16 TotalBullet;
    public UInt16 priErrorCode;
    public UInt16 subErrorCode;

    // 加弹机构状态码 (MAGZINESTATUS)
    public const int magz_code_normal = (int)MAGZINESTATUS.MANAZINE_NOMAL;
    public const int mag_code_rate_stall = (int)MAGZINESTATUS.MANAZINE_SPEED_BLOCK;   // 测速堵塞
    public const int mag_code_motor_stall = (int)MAGZINESTATUS.MANAZINE_MOTOR_BLOCK;  // 电机堵转
    public const int mag_code_no_prj = (int)MAGZINESTATUS.MANAZINE_EMP;               // 空
    /// <summary>
    /// These constants take their values from MAGZINESTATUS, so they change with the enum instead
    /// of holding separate literals.
    /// </summary>
    public const int mag_code_motor_error = (int)MAGZINESTATUS.MANAZINE_MOTOR_ERROR;
    public const int mag_code_rate_error = (int)MAGZINESTATUS.MANAZINE_SPEED_ERROR;

}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct MagazineStatusSyncData
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public MagazineStatus[] magazineStatus;
}

/// <summary>
/// 地面灯状态
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct GroundLightStatusSyncData
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
    public byte[] groundLightStatus;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BaseDefenceNotify
{
    public byte baseid;
    public byte defenceType;
}


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct ElevatorAck
{
    public byte result;
}


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct MissleData
{
    public UInt16 speed;
    public UInt16 angle;
}

/// <summary>
/// buff cd时间
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BuffItem
{
    public byte buffId;
    /// <summary>
    /// Packed to 5 bytes, so cdTime sits unaligned at offset 1; BuffSlot inlines eight of these, 40
    /// bytes.
    /// </summary>
    public float cdTime;
}
/// <summary>
/// 状态之间的记录
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BuffSlot
{ 
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    public BuffItem[] buffArray;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct LightEffectRecoverPoint
{
    /// <summary>
    /// Packed to 1 + 2 + 4 = 7 bytes. The block-house and base-device structs below have this same
    /// 7-byte shape with only the first field renamed.
    /// </summary>
    public byte recoverPoint;
    public UInt16 gameProgress;
    public UInt32 passtime;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct LightEffectBlockHouse
{
    public byte blockHouseOnBridge;
    public UInt16 gameProgress;
    public UInt32 passtime;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct LightEffectBaseDevice
{
    public byte baseDevice;
    public UInt16 gameProgress;
    public UInt32 passtime;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct LightEffectHeartBeat
{
    public byte id;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct HeartBeat
{
    public byte reserved;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct MapAngleOffset
{
    public float yawOffset;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct Device_LightEffect_Commond
{
    /// <summary>
    /// Packed to 1 + 4 + 1 + 1 + 4 + 4 = 15 bytes; without Pack = 1 the uint after device_id would
    /// be aligned and the struct would grow.
    /// </summary>
    public byte device_id;
    public UInt32 device_color;
    public byte device_mode;
    public byte device_both;
    public UInt32 RedRgb;
    public UInt32 BlueRgb;

}

/// <summary>
/// Only Defendence is numbered; the rest count up by one to OutpostAlive = 13, so inserting a
/// member shifts every later value.
/// </summary>
public enum LightEffetEnum
{
    /// <summary>
    /// 防御响应
    /// </summary>
    Defendence = 0,

    /// <summary>
    /// 冷却加速响应
    /// </summary>
    Cooling,

    /// <summary>
    /// 1级火控响应
    /// </summary>
    AttackLv1,

    /// <summary>
    /// 2级火控响应
    /// </summary>
    AttackLv2,

    /// <summary>
    /// 恢复响应 
    /// </summary>
    Restore,

    /// <summary>
    /// 死亡响应
    /// </summary>
    DeathAlready,

    /// <summary>
    /// 服务器强制死亡
    /// </summary>
    DeathByServer,

    /// <summary>
    /// 分离响应
    /// </summary>
    RtReliving,

    /// <summary>
    /// 复活响应
    /// </summary>
    ResurgeInVincible,

    /// <summary>
    /// 警告提示 陷入短暂不可允许状态允许,int lostTime
    /// </summary>
    Warning,

    /// <summary>
    /// 第一滴血 int hurtValue  ，通知第一次血量变化可以显示
    /// </summary>
    FirstBlood,

    /// <summary>
    /// 工兵自救响应
    /// </summary>
    SapperSelfRestore,

    /// <summary>
    /// 基地虚拟防御罩
    /// </summary>
    BaseInventedShield,

    OutpostAlive,
}

public enum LocEffectEnum
{
    None = 0,
    Red,
    Blue,
}

	public enum BASEDEVICE_LIGHTEFFECT
	{
	    /// <summary>
	    /// Both light-effect enums reserve 0 as Invalid and give White the value 4.
	    /// </summary>
	    Invalid = 0,
        Normal = 1,
        TurnLightON = 2,
        QuickFlashingLight = 3,
        White = 4,
	}
	
	public enum BLOCKHOUSE_LIGHTEFFECT
	{
	    Invalid = 0,
        Yellow_Breathe = 1,
        Red = 2,
        Blue = 3,
        White = 4,
        Yellow = 5,
	}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct ICRAResultSync
{
    /// <summary>
    /// ByValTStr inlines the name as a fixed 32-character buffer. With the default Ansi character
    /// set that buffer is 32 bytes, so the struct is 32 + 5 × 4 + 4 = 56 bytes.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string teamName;
    public Int32 round;
    public Int32 blueTeamDamage;
    public Int32 gameLeftTime;
    public Int32 redTeamDamage;
    public Int32 attendRobotNumber;
    public float score;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct ErrorInfo
{
    public byte errorCode;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct JudgeMessage
{
    /// <summary>
    /// The message always takes 256 bytes in marshalled form, however short the content.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
    public byte[] message;
}


public enum MessageColor
{
    Yellow = 0,
    Red,
    Green
}

public enum ClientMessageType
{
    PopMessage = 0,
    MidMessage
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct Env_Heart_Beat
{
    public byte status;
}
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct Env_Heart_Beat_Ack
{
    public UInt32 time;
}
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct ExceptionRecoverCardData
{
    public byte teamid;
    public byte robotid;
    public byte exception;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct HealthCalc
{
    public UInt16 healthPointStart;
    public UInt16 healthPointFull;
    public UInt16 bulletHurt;
    public UInt16 golfHurt;
    public UInt16 impactHurt;
}

#region 岛上基地充能

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct IslandEnergyData
{
    /// <summary>
    /// A bool with no MarshalAs is marshalled as a four-byte value, so the packed size is 4 + 4 + 6
    /// × 4 + 20 × 4 = 112 bytes, not 109.
    /// </summary>
    public Int32 captureId;
    public bool islandFreeze;
    public float islandDisbleTime;
    public float islandFixDisbleTime;
    public float red_tempEnergy;
    public float blue_tempEnergy;
    public float red_cacheEnergy;
    public float blue_cacheEnergy;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
    public Int32[] robotsArr;
}

#endregion

/// <summary>
/// 保存3v3比赛信息
/// </summary>
public struct GameInfoData
{
    /// <summary>
    /// These strings have no MarshalAs size, so unlike ICRAResultSync this struct holds no fixed
    /// inline text buffers.
    /// </summary>
    public Int64 game_id;
    public Int32 webID;
    public string startTime;
    public string stage;
    public Int32 round;
    public Int32 red_team_id;
    public string red_team_name;
    public string red_team_draw;
    public string red_emblem;
    public string red_college_name;
    public string red_college_logo;
    public Int32 red_score;
    public Int32 blue_team_id;
    public string blue_team_name;
    public string blue_team_draw;
    public string blue_emblem;
    public string blue_college_name;
    public string blue_college_logo;
    public Int32 blue_score;
    public Int32 winner_team;
    public string win_reason;
    public Int32 game_duration;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct ExceptionCapData
{
    /// <summary>
    /// 22 bytes, the same count as each robot array in FirstSync.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
    public byte[] robotcapex;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct IslandNotify
{
    /// <summary>
    /// enable marshals as four bytes, so this struct is 5 bytes rather than 2.
    /// </summary>
    public bool enable;
    public byte team;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct KillAchievementData
{
    public byte team;
    public byte killnum;
    public byte isace;
}

// 攻击/ 伤害检测逻辑

/// <summary>
/// 警告消息
/// </summary>
public enum EnvActTimeoutAction
{
    NoAction = 0,
    SendMessage,
    SendOrder,
}

/// <summary>
/// 子弹攻击得分权重
/// </summary>
public struct AttackerWeightData
{
    public float factorDistance;
    public float factorVerticalDistance;
    public float factorAngle;
    public float factorBulletType;
    public float factorTeam;
    public float total;
}

public struct KillerWeightData
{
    public float factorDistance;
    public float factorAngle;
    public float factorBulletType;
    public float factorTeam;
    public float total;
}

public struct AttackResult
{
    public AttackSrcData src;
    public AttackerWeightData weight;
}
public struct PairedShoot
{
    public DamageSrcData victim;
    public AttackSrcData attacker;
    public AttackerWeightData weight;
}
public struct AttackDetectSrcData
{
    public DamageSrcData dmgData;
    /// <summary>
    /// Copying this struct copies the List reference, so both copies share and change one list; a
    /// default value holds a null list.
    /// </summary>
    public List<AttackSrcData> attackList;
}

public struct KillDetectSrcData
{
    public List<DamageSrcData> dmgList;
    public List<AttackSrcData> attackList;
}
public struct CompleteAttackerReport
{
    public PairedShoot pairedAttacker;
    public AttackDetectReport attackerReport;
    public int attackedByTeammateID;
    /// <summary>
    /// As with the structs above, a default value leaves assistList and any other List fields null
    /// until assigned.
    /// </summary>
    public List<int> assistList;
    public bool Isdead;
}
public struct CompleteKillerReport
{
    public List<PairedShoot> pairedAttacker;
    public KillDetectReport killerReport;
    public int killedByTeammateID;
    public List<int> assistList;
}


public struct KillInfo
{
    public long gameID;
    public Int32 record_id;
    public float dead_time;
    public Int32 murder_id;
    public Int32 dead_id;
    public Int32 isFirstBlood;
}


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct CurrentProgress
{
    /// <summary>
    /// isPaused marshals as four bytes, so the packed struct is 8 bytes.
    /// </summary>
    public Int32 curProgress;
    public bool isPaused;
}

public enum GameStateInGameProcType
{
    None = 0,
    Free = 1,
    CountDown30Sec = 2,
    SelfCheck = 3,
    Freeze = 4,
    Battle = 5,
    Validate = 6
}
/// <summary>
/// 对战信息数据
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BattleFirstData
{
    /// <summary>
    /// progress is a single byte here, while CurrentProgress uses Int32; with the four-byte bool
    /// this struct is 5 bytes.
    /// </summary>
    public byte progress;
    public bool isPaused;
}
/// <summary>
/// 首次同步
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct FirstSync
{
    /// <summary>
    /// Inlines one BattleFirstData, 22 entries of each robot array, 12 client status bytes (the
    /// count AllClientStatusSync uses) and a trailing float. Its total size therefore depends on
    /// the sizes of RobotFirstData and RobotStatusNotify.
    /// </summary>
    public byte gameMode;
    public BattleFirstData battleFirstData;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
    public RobotFirstData[] robotsFirstData;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
    public byte[] clinetStatus;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
    public RobotStatusNotify[] robotstatus;

    public float courtYawOffset;
}

/// <summary>
/// 客户端版本号
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct ClientVersion
{
    /// <summary>
    /// Four Int32 values inline, 16 bytes.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public int[] version;   // 0:大版本号   1:小版本号    2：编译时间 （年月舶） 3:端口号
}

/// <summary>
/// 反馈飞碟、升降机当前状态
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct LiftReport
{
    public byte error;
    public byte ctrlType;
    public byte state;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct LiftControlReq
{
    public byte cmd;
}
public enum LiftControlType
{
    Auto = 0,
    Manual = 1,
}
public enum LiftErrorLevel
{
    Normal = 0,
    Warning = 1,
    Error = 2,
}
public enum LiftState
{
    Running = 0,
    Up = 1,
    Down = 2,
    Error = 3,
}

public enum LiftCommand
{
    /// <summary>
    /// Rise = 1 and Fall = 2 line up with LiftState Up and Down. LiftState 0 is Running, while
    /// command 0 is None.
    /// </summary>
    None = 0,
    Rise = 1,    // 上升
    Fall = 2     // 下降
}

/// <summary>
/// 弹仓关闭开启状态
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct MotoDoorDevStatusSyncData
{
    /// <summary>
    /// Two inline 4-byte MotoDoorStatus entries, 8 bytes.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public MotoDoorStatus[] silotDevStatus;
}

/// <summary>
/// 弹仓门推送
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct MotoDoorPush
{
    public byte door_is_open;
    public byte door_is_auto;
    public byte error;
}


/// <summary>
/// 弹仓门设置确认回复
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct MotoDoorSetAck
{
    public byte is_accept;
}

/// <summary>
/// 弹仓门设置请求
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct MotoDoorSetReq
{
    public byte open_door;
    public byte door_automode;
}
/// <summary>
/// 弹仓门状态数据
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct MotoDoorStatus
{
    /// <summary>
    /// Holds the same three door bytes as MotoDoorPush, preceded by online, so 4 bytes.
    /// </summary>
    public byte online;
    public byte door_is_open;
    public byte door_is_auto;
    public byte error;
}
/// <summary>
/// 机器人性能属性
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct PerformanceSync
{
    /// <summary>
    /// Two arrays of four 16-byte PerformanceSyncInfo entries, 128 bytes in all.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public PerformanceSyncInfo[] hero;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public PerformanceSyncInfo[] infantry;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct PerformanceSyncInfo
{
    public Int32 subPoint;
    public Int32 hp;
    public Int32 cachepower;
    public Int32 shootspeed;
}
public enum OrderServerType
{
    AddBuff = 0,
    RemoveBuff,
    RemoveAllBuff,
}
/// <summary>
/// 日志类型
/// </summary>
public enum LogType
{
    Log_Robot = 0,
    Log_Env,
    Log_Client,
    Log_GameProc,
    Log_Other
}
/// <summary>
/// 写日记的方式
/// </summary>
public enum LogMode
{
    Log_DebugMode = 0,
    Log_GameMode,
}


/// <summary>
/// 客户端状态同步
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct ClientStatusSync
{
    public Int32 clientID;
    public Int32 status; // 0:offline   1:online
}

/// <summary>
/// Red = 1 and Blue = 2 are the same numbers LocEffectEnum gives its Red and Blue.
/// </summary>
public enum CaputureTeam
{
    None = 0,
    Red = 1,
    Blue = 2
}
public struct PointCaptureParam
{
    public int hps;
    public int pos;
    public bool isFreeze;
    public CaputureTeam cur_team;
}

public enum CaputureType
{
    OwnTeam = 0,
    BothTeam = 1,
    Mutex = 2
};


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct AllClientStatusSync
{
    /// <summary>
    /// 12 status bytes, the same count FirstSync carries in clinetStatus.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
    public byte[] status;
}

public struct STR_ADD_SP
{
    /// <summary>
    /// There is no layout attribute, but the fields align naturally to 1 + 1 + 2 = 4 bytes either
    /// way.
    /// </summary>
    public byte robot_id;
    public byte mode;   // 0表示高射击 1表示高防御
    public ushort addValue;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct STR_ARMOR_SOFT
{
    /// <summary>
    /// Three floats, 12 bytes. ArmorParaConfigItem below has the identical field list, so the bytes
    /// of one read correctly as the other.
    /// </summary>
    public float tigger_press;
    public float bullent_max_press;
    public float golf_min_press;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct ArmorParaConfigItem
{
    public float tigger_press;
    public float bullent_max_press;
    public float golf_min_press;
}

#region 飞碟服务
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct AirplanePark_Status
{
    public byte sys_state;
    public byte work_state;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct AirplanePark_SetStatus
{
    public byte ctrl_state;
}
#region 势能点
#endregion
#endregion

#region 能量机关
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct STR_UpdateEnergyMecState
{
    /// <summary>
    /// A bool alone marshals as four bytes, so this struct is 4 bytes.
    /// </summary>
    public bool isActive;
}
#endregion
#region gameresult
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct AmorLife
{
    /// <summary>
    /// Packed to 1 + 4 + 4 × 4 = 21 bytes, with amor_life unaligned at offset 1; AmorLifeNotify
    /// repeats this exact layout.
    /// </summary>
    public byte amorId;
    public float amor_life;
    public uint golf_count;
    public uint bullet_count;
    public uint collision_count;
    public uint sum_check;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct AmorLifeNotify
{
    public byte amorId;
    public float amor_life;
    public uint golf_count;
    public uint bullet_count;
    public uint collision_count;
    public uint sum_check;
}
#endregion

#region MEASURE_START
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct MeasureStartReq
{
    public uint max_prriod;
    public uint push_prriod;
}
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct MeasureStartRsp
{
    public module_propert_t module;
    /// <summary>
    /// status follows the whole module_propert_t block, so its offset equals that block's size.
    /// </summary>
    public byte status;
}
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct MeasureStopReq
{
    public byte res;
}
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct MeasureStopRsp
{
    public byte res;
}
#endregion

#region MATCH

public enum GameStyle
{
    RealGame = 0,
    SimulatorGame = 1,
    /// <summary>
    /// BasketballRoboCup and SimSubHurocup3vs3 are aliases of 0 and 1, not new values, so printing
    /// or parsing the same number may yield either name.
    /// </summary>
    BasketballRoboCup = RealGame,       // 真实场地: 可靠UDP走V1协议
    SimSubHurocup3vs3 = SimulatorGame,  // 允许模拟器登录
}

#endregion
#endregion
#endregion
