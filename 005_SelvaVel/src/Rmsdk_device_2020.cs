/*
 * Declares the enums and structs used for interop with referee, robot and site devices. Most
 * structs use sequential layout with Pack=1, so fields sit back to back in declaration order with
 * no padding. Reordering, resizing or inserting a field changes every later byte offset. Fixed
 * arrays use ByValArray, so they are stored inline with a set element count. A few record structs
 * near the end have no layout attribute and use the default C# alignment. The enums give the
 * numeric codes that appear in those byte and int fields.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Every member has an explicit value, so reordering the list does not change the number a member
/// stands for.
/// </summary>
public enum RECOVERPOINT_LIGHTEFFECT
{
    Invalid = 0, // 无效
    Yellow_Breathe = 1, // 黄色呼吸
    QuickFlashingLight = 2, // 快闪
    Circulation = 3, // 循环
    White = 4, // 白色常亮
    Yellow = 5, // 黄色常亮
    Normal = 6 // 正常, 灯光效果由机器人RFID状态自动控制
};

/// <summary>
/// Seven floats with no padding under Pack=1, giving 28 bytes in declaration order.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct PushCAPInfo
{
    public float voltage_first;
    public float voltage_final;
    public float measure_time;
    public float output_q_energy;
    public float recharing_q_energy;
    public float measure_cap;
    public float check_cap;
}

/// <summary>
/// Eight floats, 32 bytes. Several names match PushCAPInfo but sit at different offsets, so the two
/// structs cannot be read as each other.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct PushCAPRTInfo
{
    public float voltage;
    public float output_current;
    public float recharging_current;
    public float voltage_first;
    public float measure_time;
    public float measure_cap;
    public float recharing_q_energy;
    public float output_q_energy;
}

/// <summary>
/// Four floats, 16 bytes. status is a float here, not an integer code.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct PushSensorInfo
{
    public float voltage;
    public float output_current;
    public float recharging_current;
    public float status;
}

/// <summary>
/// 4 + 4 + 12 + 4 = 24 bytes. deviceId sits inline between the two version words and reserved.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct QueryRobotInfoResult
{
    public UInt32 loader_version;
    public UInt32 app_version;
    /// <summary>
    /// Allocate exactly 12 bytes before marshalling this struct to unmanaged memory. The marshaller
    /// rejects an embedded array whose length does not match SizeConst.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
    public byte[] deviceId;
    public UInt32 reserved;
}

// 机器人心跳状态
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct RobotConnectStatusSync
{
    /// <summary>
    /// Three 32-bit ints, 12 bytes.
    /// </summary>
    public Int32 robotID;           // 机器人ID，赛事时使用CPU ID
    public Int32 physicalStatus;    // 物理连接状态： 0断开 非零连接
    public Int32 logicStatus;       // 逻辑状态:      0失联 非零心跳
}

/// <summary>
/// Explicit values 0 through 7. None = 0 is also what an unset field of this enum type holds.
/// </summary>
public enum RobotCtrlCmdType
{
    None = 0,
    Find = 1,
    ChassisPowerOff = 2,
    GimbalPowerOff = 3,
    ShootPowerOff = 4,
    ReviveProgress = 5,
    KickOffRobot = 6,
    SetPowerBuffer = 7,
}

// RemoteWith2021 接口
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct RecoverCardStatus
{
    /// <summary>
    /// Two single-byte fields, 2 bytes in total.
    /// </summary>
    public byte redcard;
    public byte bluecard;
};

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct SHIELDDATA
{
    /// <summary>
    /// These bool fields have no MarshalAs, so the marshaller treats each as a 4-byte Win32 BOOL.
    /// The marshalled struct is therefore 4 + 4 + 4 + 4 = 16 bytes, not 10.
    /// </summary>
    public bool redHasShield;   // 红方角落区域有英雄在补血
    public bool blueHasShield;  // 蓝方角落区域有英雄在补血
    public int redShield;       // 己方基地防护罩血量
    public int blueShield;      // 敌方基地防护罩血量
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct WarningNotify                 // 警告通知
{
    /// <summary>
    /// Four single-byte fields, 4 bytes in total.
    /// </summary>
    public byte type;            // 1, leve1,   2, level2,   3, level3,  4, out, 
    public byte team;
    public byte robotID;
    public byte leftcredit;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct RobotStatusNotify                 // 机器人基本状态
{
    /// <summary>
    /// The Int32 and deathSubState take 4 bytes each. Each bool also marshals as 4 bytes by
    /// default: 4 + 3×4 + 4 + 4×4 = 36 bytes.
    /// </summary>
    public System.Int32 robotUserId;

    public bool connState;                      // 正常连接，认为该机器人已经和服务器建立连接，并不再失去联系(发送"again")，模块正常工作，
                                                //      可以接受服务器信息
    public bool joinState;                      // 被导入到客户端视野（通过instance imported 服务器）
    public bool survivalState;                  // 存活

    public int deathSubState;

    public bool wifiWeak;
    public bool moduleOnline;                   // 至少存在一个模块在线(电源除外)
    public bool batteryLow;
    public bool idConflict;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct WeaponFireNotify                  // 机器人开火
{
    /// <summary>
    /// Pack=1 removes alignment padding. speed starts at byte offset 2 and angle at 6, for 10 bytes
    /// in total.
    /// </summary>
    public byte robotid;
    public byte bullet_type;                    // rule::RobotBulletType
    public float speed;                         // m/s, rule::RobotBulletSpeed_1, 2, 3
    public float angle;                         // 发射平面到地面投影的夹角，用于计算斜着释放的飞行距离, -PI, PI
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct RecoverPointSync                  // 回血点，机器人感知DDS
{
    /// <summary>
    /// Eight consecutive bytes: two flag bytes, then one byte per robot slot 0 to 5.
    /// </summary>
    public byte readsFlag;                      // 机器人死亡标志位
    public byte lightEffectFlag;                // 回血点灯光效果标志位

    // 红方作用在己方英雄死亡 0 - 死亡、 1 - 存活；
    // 蓝方作用在己方英雄死亡
    public byte robotID0_dead;
    public byte robotID1_dead;
    public byte robotID2_dead;
    public byte robotID3_dead;
    public byte robotID4_dead;
    public byte robotID5_dead;
}
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct RFIDSync                          // 选手SDK RFID判定
{
    /// <summary>
    /// Treating each RFIDInvalidInfo as 8 bytes, the layout is 3 + 3 + 8 + 2×8 + 2×8 = 46 bytes.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
    public byte[] redUplands;                   // 红色梯形高地占领情况
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
    public byte[] blueUplands;                  // 蓝色梯形高地占领情况
    /// <summary>
    /// Embedded inline as a value, not a reference, so its 8 bytes sit between the upland arrays
    /// and baseArea.
    /// </summary>
    public RFIDInvalidInfo island;              // 多能岛(无飞坡)状态

    /// <summary>
    /// Two RFIDInvalidInfo values stored inline. The managed array must hold exactly 2 elements
    /// before marshalling.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public RFIDInvalidInfo[] baseArea;          // 基地状态, 0是对方，1是己方

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public RFIDInvalidInfo[] outpostArea;       // 前哨站状态，0是对方，1是己方
}

/// <summary>
/// Official is an alias of Authority, so both equal 1 and Startup equals 2. A switch cannot list
/// both aliases as separate cases. ToString on value 1 may return either name.
/// </summary>
public enum RfidType
{
    Student = 0,
    Authority,      // 身份认证
    Startup,        // 启动SDK
    Official = Authority,  // 官方卡
}

/// <summary>
/// Implicit values: Public 0, Red 1, Blue 2.
/// </summary>
public enum RfidArea {
    Public = 0,     // 公共区域
    Red,            // 红色方
    Blue            // 蓝色方
};
/// <summary>
/// Values start at 1, so 0 has no name. The short names repeat earlier values: Rune == RunePoint ==
/// 3 and Sapper == SapperPoint == 8.
/// </summary>
public enum RfidAttribute
{
    BasePoint = 1,
    UplandPoint = 2,
    RunePoint = 3,
    FlySlopePoint = 4,
    OutpostPoint = 5,
    IslandPoint = 6,
    HomePoint = 7,
    SapperPoint = 8,
    Rune = RunePoint,
    FlySlopeP = FlySlopePoint,
    OutP = OutpostPoint,
    HomeP = HomePoint,
    Sapper = SapperPoint,
};
/// <summary>
/// bool without MarshalAs marshals as 4 bytes, so this struct is 8 bytes: enable at offset 0, time
/// at offset 4.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct RFIDInvalidInfo
{
    public bool enable;
    public float time;
}
/// <summary>
/// Two single-byte fields, 2 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct RobotUpgradeNotify                 // 机器人升级状态通知
{
    public byte robotId;
    public byte curLevel;
}
/// <summary>
/// 3 bytes, then a bool marshalled as 4 bytes, giving 7 bytes in total.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct RobotDeathNotify                  // 机器人死亡状态通知
{
    public byte robotid_death;
    public byte robotid_killer;
    public byte deathReason;
    public bool bFirstBlood;
}
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct RobotResurgenceNotify                 // 机器人复活状态通知
{
    public byte robotId;
}
/// <summary>
/// 4 + 1 + 12×4 = 53 bytes. With Pack=1, expArray starts at offset 5 and is not aligned.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct RobotExpAddData                       // 机器人经验添加
{
    public int finalMurdererID;     // 击杀者
    public byte team;               // 击杀者所属队伍

    //  经验增加信息(数组按机器人ID到经验的映射)
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
    public float[]expArray;
}

// 客户端交互TLV
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct RobotFirstData                        // 双方机器人列表
{
    public UInt16 userid;
};
/// <summary>
/// A flat snapshot whose byte offsets follow field order exactly, including the nested
/// hp_change_detail_val and buffSlot embedded inline. Adding or moving a field shifts everything
/// after it.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct RobotSyncData                         // 机器人数据同步
{
    // 血量
    public UInt16  userid;
    public UInt16  curhp;               // 实时血量
    
    // 状态数据
    public float voltage;               // 电压
    public float current;               // 电流
    /// <summary>
    /// A lone byte between floats. Under Pack=1, curPower starts right after it at an odd offset
    /// with no padding.
    /// </summary>
    public byte rssi;
    public float curPower;              // 实时功率
    public byte warningCredit;          // 警告次数
    public float cachePower;            // 剩余缓冲功率 0~60;

    // 枪口热量
    public float curSmallSpeed1;        // 实时射速
    public float curSmallFreq1;         // 实时射频
    public float curSmallHeatEnergy1;   // 实时枪口能量值
    public float curSmallHeatEnergyCoolRate1; // 实时冷却速度
    public float curSmallSpeed2;        // 实时射速2
    public float curSmallFreq2;         // 实时射频2
    public float curSmallHeatEnergy2;   // 实时枪口能量值2
    public float curSmallHeatEnergyCoolRate2; // 实时冷却速度2
    public float curBigSpeed;        // 实时射速
    public float curBigFreq;         // 实时射频
    public float curBigHeatEnergy;   // 实时枪口能量值
    public float curBigHeatEnergyCoolRate;  // 实时冷却速度
    public float curExp;             // 实时经验

    // 受击信息
    public int byAttackTotal;             // 被击中总血量
    public byte murderId; 

    // 射击数据
    public int smallBulletsShootCnt;    // 小弹丸射击统计量
    public int bigBulletsShootCnt;      // 大弹丸射击统计量
    public int hadBullet;               // 目前剩余的子弹1表示有

    /// <summary>
    /// Each bool in this block marshals as 4 bytes by default, and each Num field is a single byte.
    /// Keep that mix in mind when computing offsets.
    /// </summary>
    public bool power;                      // 电源模块在线与否
    public byte rfidNum;
    public bool rfid0;              // 在线状态
    public bool rfid1;              // 在线状态
    public byte bloodNum;
    public bool blood0;             // 掉血模块
    public bool blood1;             // 掉血模块
    public bool blood2;             // 掉血模块

    public byte shooterDetectNum;
    public bool shooterDetect0;     // 传感器模块
    public bool shooterDetect1;     // 传感器模块
    public bool shooterDetect2;     // 传感器模块

    public bool hasshooterDetect0;          // 630 赞位光线传感器
    public bool hasshooterDetect1;          // 630 赞位光线传感器
    public bool hasshooterDetect2;          // 630 赞位光线传感器

    public byte uwbNum;
    public bool uwb;                // UWB模块

    public byte strikeNum;
    public bool strike0;            // 装甲模块
    public bool strike1;            // 装甲模块
    public bool strike2;            // 装甲模块
    public bool strike3;            // 装甲模块

    public bool strike4;            // 装甲模块 上方外
    public bool strike5;            // 装甲模块 上方外
    public bool strike6;            // 装甲模块 上方外
    public bool strike7;            // 装甲模块 上方右侧外
    public bool strike8;            // 装甲模块 上方右侧内
    public bool strike9;            // 装甲模块 上左后

    public byte cameraNum;
    public bool camera;             // 摄像头
    public byte capNum;
    public bool cap;                // 电容模块

    // 回血区状态表征
    public bool RebornRFID;      // 己方是否经过复活RFID区域
    /// 提上来的位置，yaw信息
    public float x;
    public float y;
    public float z;
    public float compass;

    //扩展数据1：2018
    public float coustomData1;   // 自定义数据位，调试使用；机器人之间传递信号;低于2018的兼容备注字段
    public float coustomData2;   // 自定义数据位，调试使用；机器人之间传递信号;低于2018的兼容备注字段
    public float coustomData3;   // 自定义数据位，调试使用；机器人之间传递信号;低于2018的兼容备注字段
    /// <summary>
    /// One byte between coustomData3 and rtsDmgData, which therefore starts unaligned.
    /// </summary>
    public byte mask;               // 掩码，表示本周期信息有变化，不需要服务器主动扩散消息,2018扩展，兼容新的机器人判定防作弊机制

    //限制血量变化的原因区分（2018加上的）,影响数值显示
    public hp_change_detail_val rtsDmgData;
    // 以下为2020所加消息
    public BuffSlot buffSlot;

    // 倒计时
    public float remaindReviveTime;

    // 2021
    public int current_performance_point;      // 升级界面使用，实时单方综合性能加权值
    public int hpLevel;
	public int chassisPowerLevel;
	public int shootSpeedLevel;
}

/// <summary>
/// Ten ArmorParaConfigItem values stored inline. The array must contain exactly 10 elements when
/// marshalled.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct RobotArmorConfigData                  // 装甲板模块配置数据
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
    public ArmorParaConfigItem[] armorParaData; // 灰度图片匹配参数
}

/// <summary>
/// The nested config structs are copied inline in this order. Resizing any of them moves armorData
/// and every field after it.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct RobotInitCfgTab                       // 机器人初始配置
{
    public UInt32 magic;
    public byte robotConfigVersion;     // 机器人配置版本 
    public byte color;                  // 红方 1， 蓝方 2
    public MoudleNum moudleNum;         // 模块数目配置

    public HealthCalc healthCalc;       // 血量计算方式
    public GameLimit gameLimit;         // 射速射频功率限制
    public RobotArmorConfigData armorData;
}
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct RobotMapData                 // 机器人地图数据
{
    public bool joinstate;  // 是否已登场 
    public bool isAlive;    // 机器人是否存活
    public float x;         // x坐标
    public float y;         // y坐标
    public float yaw;       // 云台朝向弧度值，其中坐标上方为朝向0，逆时针代表朝向增加
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct RobotMoudleLife                   // 模块生命周期
{
    /// <summary>
    /// A 256-byte inline blob. This struct does not define its internal format.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
    public byte[] data;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct RobotBuffInfoReq                      // 机器人静态属性请求
{
    public byte language;       // 请求时指定语言 0 - 中文
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct RobotBuffInfoAck                      // 机器人静态属性应答
{
    /// <summary>
    /// 1 + 128 = 129 bytes. buff_info is a fixed 128-byte field even though the text it carries
    /// varies in length.
    /// </summary>
    public byte buff_num;                           // 携带buff数量
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
    public byte[] buff_info;                        // 实际buff文本，不定长度
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct RobotIRCheckReq                       // 机器人触发激光检测阀值测试, 记录枪口上抬和左右偏角的中位值、
{
    /// <summary>
    /// A single byte, so the struct is 1 byte long.
    /// </summary>
    public byte check;                              // 前四个字节置0x70，用0x80开始计时恢复默认
}


/// <summary>
/// userid (2) + id, type, level (1 each) + cpuID (4) = 9 bytes. fixHp therefore begins at offset 9
/// with no alignment.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct RobotBaseDataSync                      // 机器人基础数据(由服务器结合策划经验表统一设置)
{
    public UInt16  userid;
    public byte id;
    public byte type;
    public byte level;
    public UInt32  cpuID;

    public int fixHp;                           // 满血量
    public float fixPower;                      // 每级功率限制
    public float fixPowerBufferRecoverable;     // 缓冲非超级电容功率上限
    public float fixPowerBufferUnrecoverable;   // 缓冲超级电容功率上限
    public float fixSmallSpeed;                     // 小弹道1, 每级射速限制
    public float fixSmallFreq;                      // 小弹道1, 每级射频限制
    public float fixSmallHeatEnergy;                // 每级小弹丸热量上限
    public float fixSmallHeatEnergyCoolRate;        // 每级小弹丸冷却倍率

    public float fixBigSpeed; 						// 每级射速限制
    public float fixBigFreq;                        // 每级射频限制
    public float fixBigHeatEnergy;                  // 每级大弹丸弹热量上限
    public float fixBigHeatEnergyCoolRate;          // 每级大弹丸PS冷却倍率
    public float expOffer;                      // 给出的经验值
    public float curExpAddRate;                 // 击杀经验获取加成

    public int curRebornCD;                     // 当前复活时间
    public float fixExpUpgradeNeed;             // 升级需要的经验值
    public float fixExpAddRate;                 // 进入复活区域的经验加成
    public int fixRebornCD;                     // 初始复活时间
}

/// <summary>
/// 4 + 2 + 12 = 18 bytes. The hurt table must be allocated with exactly 12 entries.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct ShooterLimit                              // 小弹丸1射速上限
{
    /// float
    public float shooterSpdThreshold;                   // 射速超限下限

    /// unsigned short
    public ushort shooterSpdMaxHurt;                     // 射速超限扣血最大值

    /// byte[12]
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
    public byte[] shooterSpdHurtTab;
}

/// <summary>
/// Same shape as ShooterLimit, also 18 bytes: float, ushort, then a 12-byte table.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct ShooterFreqLimit                          // 小弹丸1射频上限
{
    public float shooterFreqThreshold;                  // 射频超限下限

    public ushort shooterFreqMaxHurt;                    // 射频超限扣血最大值

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
    public byte[] shooterFreqHurtTab;
}
/// <summary>
/// No StructLayout attribute, so C# applies default sequential layout with natural alignment, not
/// Pack=1. This struct does not match the packed structs byte for byte.
/// </summary>
public struct RobotRobotDeadInfo
{
    public long gameID;
    public float gametime;
    public Int32 userId;
    public Int32 deadReason;
    public Int32 isFirstBlood;


    public Int32 byattack;
    public Int32 byoverspeed;
    public Int32 byoverfreq;
    public Int32 byoverpower;
    public Int32 byoverheat;
    public Int32 bymoduleoffline;
    public Int32 bypunish;
    public Int32 bykill;
    public Int32 bycrash;
    public Int32 bywifioffline;
    public Int32 all;
};

public struct UpgradeInfo
{
    public long gameID;
    public Int32 record_id;
    public Int32 robot_id;
    public float time;
    public Int32 current_level;
    public float current_exp;
    public Int32 last_level;
};

/// <summary>
/// The string field makes this struct non-blittable, so it cannot be copied to unmanaged memory as
/// raw bytes.
/// </summary>
public struct RecordBuffInfo
{
    public long gameID;
    public Int32 record_id;
    public Int32 robot_id;
    public float time;
    public string buff_key;
    public Int32 isAdd;
};

/// <summary>
/// Like the other unattributed records, this uses default alignment. gameID is 8 bytes, followed by
/// float and Int32 fields.
/// </summary>
public struct RobotStatusData
{
    public long gameID;
    public float gametime;
    public Int32 userId;
    public float x;//机器人坐标，毫米
    public float y;
    public float z;
    public float yaw;
    public float power;
    public float small_shooter_heat1;
    public float small_shooter_heat2;
    public float big_shooter_heat;
    public float curEXP;
};
/// <summary>
/// speed and angle are UInt16 values starting at offsets 3 and 5. The bool fields marshal as 4
/// bytes each.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct SiloDevStatus
{
    public byte online;
    public byte door_status;
    public byte floor_status;
    public UInt16 speed; // 速度。1-65毫米/s(仿真中：速度*200/27 * 0.001，即是实际速度)
    public UInt16 angle; // 角度。±45.8度(仿真中：角度*0.001 + 25度)
    public float countdown_time;
    public float shoot_check_countdown_time;
    public Int32 opened_time_count;
    public bool is_detection_windows; // 是否探测到机器人跟弹仓盖离得很近的时候，离的很近不能开弹仓
    public Int32 missileCount;  // 默认24
    public bool is_can_open;    // 是否可打开
    public float silo_cooldown; // 冷却时间；0、表示不能打开；15 表示开始开仓；10s 开始发弹；最后 5s 关弹仓
    public byte silo_error_code;
    public byte missile_hit_count;
};

/// <summary>
/// Two SiloDevStatus records stored inline. The array must be created with length 2.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct SiloDevStatusSyncData
{
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
	public SiloDevStatus[] silotDevStatus;
}

/// <summary>
/// 32 raw bytes stored inline. Converting them to text is left to the reader of this struct.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct ServerVersion                                 // 服务器版本信息
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
    public byte[] version;
}

/// <summary>
/// Two bools, 8 bytes under default bool marshalling.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct ServerLogicState
{
    public bool m_idConflict;
    public bool m_connectionState;
}

/// <summary>
/// The embedded ServerLogicState occupies the last 8 bytes, after the UI flags and exception timer.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct ServerUIState
{
    public Int32 robotUsrid;
    public Int32 uiRobotBkImgState;
    public bool uiTopbarState;
    public bool uiTriCricState;
    public bool uiBloodState;
    public bool uiBuffGridState;
    public bool uiSelfCheckLayerState;
    public Int32 uiExceptionBoxState;
    public float uiExceptionTime;
    public ServerLogicState m_logicState;
}

/// <summary>
/// Explicit codes. All = 0xff (255) is the largest value that fits in a byte field.
/// </summary>
public enum TeamID                                          // 2021阵营id枚举
{
    None = 0,             // 无阵营
    Red = 1,              // 红方
    Blue = 2,             // 蓝方
    All = 0xff,           // 广播阵营
}

/// <summary>
/// 4 + 4 + 4×2 + 2 = 18 bytes with no padding.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct TeamInfo
{
    public UInt32 TotalHP;
    public UInt32 CurrentHP;
    public UInt16 Warning1Count;
    public UInt16 Warning2Count;
    public UInt16 Warning3Count;
    public UInt16 TotalHurt;
}

/// <summary>
/// Seven Int32 fields plus one bool marshalled as 4 bytes, 32 bytes in total.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct RobotDataInfo
{
    public Int32 RobotID;
    public Int32 RobotType;
    public Int32 CurHP;
    public Int32 MaxHP;
    public bool isConnected;

    public Int32 deadReason;
    public Int32 behitedVal;
    public Int32 totalAttack;
}

/// <summary>
/// 4 + 256 + 8 + 256 + 256 + 256 + 4 = 1040 bytes. Every byte array must be allocated at its
/// declared length.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct TeamNameAndLogo
{
    public Int32 team_id;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
    public byte[] team_name;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    public byte[] team_draw;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
    public byte[] emblem;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
    public byte[] college_name;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
    public byte[] college_logo;
    public Int32 score;
};

/// <summary>
/// 4 + 4 + 7×4 + 2×1040 = 2116 bytes, with both team records stored inline after records.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct TeamNameAndLogos
{
    public Int32 totalRound;
    public Int32 currentRound;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
    public Int32[] records;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public TeamNameAndLogo[] teamsInfo;
};
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct RobotDeadNotice
{
    public short userId;
}
/// <summary>
/// One byte.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct Screen_Heart_Tick                     // 地图心跳
{
    /// Return Type: byte
    public byte state;
}

// 大小符
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct Safety_SetFlycatStatus
{
    public byte work_state;
}
/// <summary>
/// Four single-byte fields, 4 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct Safety_FlycatStatus
{
    public byte sys_state;
    public byte ctrl_state; 
    public byte work_state;
    public byte battery;
}
/// <summary>
/// Implicit values in declaration order: ListUp 0 through RecycleEnv 5.
/// </summary>
public enum SafetyControlType
{
    ListUp,             //舷梯上升
    ListDown,           //舷梯下降
    FlycatGotoMiddle,   //飞猫移动至符中间
    FlycatGotoBorder,   //飞猫从符中间返回至符端口
    ResetEnv,           //复位
    RecycleEnv
};
/// 摄像头破坏检测标志
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct SiteLight_Ack_Report
{
    public byte state;
}
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct TechChanllengeStudentDataFromApp      // 学生端请求数据
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
    public byte[] data_arr;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct TechDeviceToServer_t                  // 科技挑战赛地雷--服务器请求数据
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
    public byte[] userData;
}
/// <summary>
/// Six 64-byte records stored inline, 384 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct TechStudentDataSyncToClient           // ORDER同步科技挑战赛学生端数据
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
    public TechChanllengeStudentDataFromApp[] studentData;
}

/// <summary>
/// A fixed 32-byte payload, half the size of the 64-byte TechDeviceToServer_t.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct TechSeverToDevice_t                   // 科技挑战赛地雷--设备请求数据
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
    public byte[] userData;
}


// TLV注册队列
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct TestEnvStickIndex
{
    public UInt32 count;
}
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct TestTimeDelayClientRecord
{
    public UInt32 seqnum;
}

/// <summary>
/// 4 + 8 + 368 = 380 bytes. With Pack=1, curTime starts at offset 4 rather than 8.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct TestTimeDelayEnvData
{
    public UInt32 seq;
    public Int64 curTime;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 368)]
    public byte[] data;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct TestTimeDelayEnvComplete
{
    public UInt32 count;
}

/// <summary>
/// Same 380-byte layout as TestTimeDelayEnvData: seq, curTime at offset 4, then 368 data bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct TestTimeDelayClientData
{
    public UInt32 seq;
    public Int64 curTime;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 368)]
    public byte[] data;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct TestTimeDelayClientComplete
{
    public UInt32 count;
}
