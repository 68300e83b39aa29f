using System;
using System.Runtime.InteropServices;



public class TypeID
{
    public const byte Hero = 1;             // 英雄 
    public const byte Infantry = 2;         // 步兵
    public const byte Engineer = 3;         // 工程
    public const byte Void = 4;             // 客户端 无
    public const byte Uav = 5;              // 无人机
    public const byte Sentry = 7;           // 哨兵
}


/// <summary>
/// Pack = 1 removes all padding, so field order and types are the byte layout: 4 floats plus 4
/// bytes, 20 bytes. Reordering or retyping a field changes the message format.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct gps_data_t                    // GPS数据
{
    public float x;
    public float y;
    public float z;
    public float compass;

    /// <summary>
    /// Each of the low three bits flags one anchor.
    /// </summary>
    public byte anchor_mask;                // byte0,byte1,byte2，1: 已连接
    public byte wifi_en;                    // wifi 是否使能控制，0：禁用，1：使能
    public byte rsv0;                       // 保留
    public byte rsv1;                       // 保留
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct robot_property_t              // 机器人属性
{
    public byte type;                       // 各个属性的机器人类型参见枚举定义 
    public byte id;                         // 机器人ID
}

/// <summary>
/// 21 status bytes plus 2 reserved give 23 bytes. reserved must hold exactly 2 elements when
/// marshaled, and default() leaves it null.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct system_status_t               // 机器人各个模块在线状态
{
    public byte power;                      // 供电模块在线状态
    public byte rfid0;                      // 卡槽1 小弹道RFID 在线状态
    public byte rfid1;                      // 卡槽2 大弹丸RFID 在线状态
    public byte camera;                     // 摄像头在线状态
    public byte blood0;                     // 掉血模块1在线状态
    public byte blood1;                     // 掉血模块2在线状态
    public byte shooterDetect0;             // 小弹丸光线传感器1在线状态
    public byte shooterDetect1;             // 小弹丸光线传感器2在线状态
    public byte shooterDetect2;             // 小弹丸光线传感器3在线状态   
    public byte uwb;                        // UWB在线状态
    public byte armor0;                     // 前面 在线状态
    public byte armor1;                     // 左面 在线状态
    public byte armor2;                     // 右面 在线状态
    public byte armor3;                     // 后面 在线状态
    public byte armor4;                     // 炮台上方外侧挡板 在线状态 升级专用
    public byte armor5;                     // 炮台上方左外侧挡板 在线状态 升级专用
    public byte armor6;                     // 炮台上方右外侧挡板 在线状态 升级专用
    public byte armor7;                     // 炮台右侧外侧挡板 在线状态 升级专用
    public byte armor8;                     // 炮台右侧内侧挡板 在线状态 升级专用
    public byte armor9;                     // 炮台左侧挡板及炮台后侧挡板 在线状态 升级专用
    public byte cap;                        // 超级电容模块在线状态（2019 赛季新增）
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public byte[] reserved;                 // 预留
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct power_switch_state
{
    public byte chassis;            // 底盘电源开关状态
    public byte gimbal;             // 云台电源开关状态
    public byte shooter;            // 发射机构电源开关状态
}

/// <summary>
/// 77 bytes: hp 2, four floats 16, rssi 1, hwID 4, status 23, gps 20, powerState 3, timestamp 8.
/// hwID starts at offset 19 because Pack = 1 leaves it unaligned.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct robot_status_t                // 机器人状态
{

    public ushort hp; // 血量
    public float voltage;                   // 电压
    public float current;                   // 电流
    public float chassisPower; // 功率
    public float powerBuffer; // 剩余缓冲能量
    public byte rssi;                 // 信号强度
    public uint hwID;                   // 硬件ID
    public system_status_t status;          // 机器人各个模块在线状态
    public gps_data_t gps;                  // GPS数据

    public power_switch_state powerState;   // 各个模块电源状态

    public ulong timestamp; // 握手获取时间同步, 当前状态对应的仿真时间
}

/// <summary>
/// 4 + 4 + 1 + 2 = 11 bytes, the same shape as energy_light.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct robot_dev_energy_light_t        // 客户端指示灯设置
{
    public uint armor_color; // 装甲板RGB
    public uint arm_color; // 机械臂RGB
    public byte effect; // effect见后面枚举

    public ushort ext_var; // 特效相关变量
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct baseShellControl
{
    public byte base_shell_control; // base_shell_control 控制码 0关闭 1常满 2闪烁
    /// <summary>
    /// With r = 0x12 and g = 0x34 the value is 0x1234. A 16-bit field has no room for a blue byte.
    /// </summary>
    public ushort rgb; // rgb顺序，高8位为r，次8位为g
}

/// <summary>
/// messages must be exactly 64 bytes for marshaling. Shorter text has to be padded into a 64-byte
/// array.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct chat_message
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
    public byte[] messages;
}
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct tTimeCounterLinkData
{
    public ushort gameProgress; //比赛阶段
    /// <summary>
    /// A float holds whole milliseconds exactly only up to 16,777,216 ms, about 4.66 hours. Past
    /// that, steps larger than 1 ms appear.
    /// </summary>
    public float passtime; //单位ms
};
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct tMagazineUpStatus
{
    public ushort priManazineStatus;
    public ushort subManazineStatus;
};

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct tRobotOnAttackRuneRFID
{
    public byte AttackBuffID; // 击打灯条时，对应的灯条的数组ID
};

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct hp_change_detail_pct
{
    public float byattack;          // 子弹撞击比例
    public float byoverspeed;       // 机械结构超速扣款比例, 预留
    public float byoverfreq;        // 射速超限扣款比例，预留
    public float byoverpower;       // 功率超限扣款比例
    public float byoverheat;        // 枪口热量扣款比例
    public float bymoduleoffline;   // 模块离线，预留
    public float bypunish;          // 裁判系统离线，预留
    public float bykill;            // 被用户击杀，预留
    public float bycrash;           // 被撞击，预留
    public float bywifioffline;     // wifi断连，预留
};


/// <summary>
/// Thirteen ints, 52 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct hp_change_detail_val
{
    public int                  bybullet;          // 子弹打击扣除的血量
    public int                  bygolf;            // 哨兵红外打击扣除的血量
    public int                  bymissile;         // 按导弹打击均匀扣除血量
    public int                  byoverspeed;       // 机械结构超速扣款比例, 预留
    public int                  byoverfreq;        // 射速超限扣除血量
    public int                  byoverpower;       // 功率超限扣除血量
    public int                  byoverheat;        // 枪口热量超限扣除血量
    public int                  bymoduleoffline;   // 模块离线，预留
    public int                  bypunish;          // 裁判系统离线，预留
    public int                  bykill;            // 被用户击杀，预留
    public int                  bycrash;           // 被撞击，预留
    public int                  bywifioffline;     // wifi断连，预留
    public int                  all;               // 小计
};

/// <summary>
/// shooter_heat, shooterHeatThres and curHeatCool each need exactly 3 elements, all indexed the
/// same way. Total size: 4 + 4 + 1 + 4 + 36 + 12 = 61 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]

public struct robot_data_sync
{
    public int curhp; // 当前血量
    public int maxhp; // 最大血量
    public byte level; // 当前等级

    public UInt32 lightEffectMask; // 灯特效相关状态，供客户端判断画面强化
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
    public float[] shooter_heat;            // 实时枪口热量 0:大弹丸 1小弹丸1 2:小弹丸2
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
    public float[] shooterHeatThres;        // 上限
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
    public float[] curHeatCool;
    public UInt16 guardstatus;              // 受击情况
    public UInt16 InventedShieldValue;      // 基地盾值 2020
    public UInt16 fixpower;                 // 机器人设置等级下的底盘功率上限
    public UInt16 fixSamllShootSpeed1;      // 机器人设置等级下的小弹丸1射速上限
    public UInt16 fixBigShootSpeed;         // 机器人设置等级下的大弹丸射速上限
    public UInt16 fixSamllShootSpeed2;      // 机器人设置等级下的小弹丸2射速上限
};

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct pkg_robot_status_t
{
    public robot_status_t status;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct vtm_speed_sync
{
    public int clientid;
    public int current_freq; //赛事dds通信频率控制共享内存
    public int tx_connect;
    public int current_speed_rate;
    public int current_country_code;
}

/// <summary>
/// Each value is a distinct power of two, so several can be OR-ed into one mask. A new effect needs
/// the next unused bit, 4096.
/// </summary>
public enum lightEffect_t
{
    LIGHTEFFECT_DEFENCE_BUFF = 1, // 防御BUFF
    LIGHTEFFECT_ATTACK_BUFF1 = 2, // 攻击BUFF,  攻击+50% | 防御 +25%，射速上限*1.5
    LIGHTEFFECT_ATTACK_BUFF2 = 4, // 攻击BUFF,  攻击+50% | 防御 +25%，功率上限*1.5
    LIGHTEFFECT_BEGAIN_BUFF = 8, // 复活后 5s

    LIGHTEFFECT_ROBOT_DEAD = 16, // 机器人死亡
    LIGHTEFFECT_ROBOT_PUNISH_DEAD = 32, // 机器人模块离线死亡
    LIGHTEFFECT_ROBOT_REGAINNING = 64, // 机器人复活倒计时中
    LIGHTEFFECT_GOD_MODE = 128, // 机器人无敌期
    LIGHTEFFECT_ROBOT_WARNING = 256, // 机器人警告

    LIGHTEFFECT_FIRST_BLOOD = 512, // 对面队伍第一滴血
    LIGHTEFFECT_BASE_INVENTED_SHIELD = 1024, // 基地保护罩
    LIGHTEFFECT_OUTPOST_ALIVE = 2048, // 哨兵存活
}

/// <summary>
/// Nested layouts add up to 2 + 4 + 2 + 2 = 10 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct magazine_t                        // 弹仓信息
{
    public tMagazineDownLinkData down_data;     // 下行数据
    public tMagazineUpLinkData up_data;         // 上行数据

    public UInt16 total_bullets;                // 虚拟打击总弹丸
    public UInt16 real_total_bullets;           // 实际上行射击弹丸数量
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct tMagazineUpLinkData
{
    public UInt16 bullets;                  // 当前卡槽弹丸总数
    public byte status;                     // 1：空，2：有弹丸(RFID识别)，3：有弹丸(超声波识别 * 弃用)
    public byte resvered1;                  // 保留字节
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct energy_set_rotate                 // 堡垒迷你炮台旋转机构转动机构 原机械臂旋转
{
    public byte ctrl_mode;                  // 0：不旋转或停止，1：速度模式 2：位置模式
    public byte direct;                     // 1：顺时针，0：逆时针
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct energy_set_rotate_ack             // 堡垒迷你炮台旋转机构转动机构 ack
{
    public byte is_accept;
}
// 控制类型枚举
public enum energy_ctrl_mode_enum
{
    ARM_CTRL_STOP,
    ARM_CTRL_SPEED,                         // 速度模式
    ARM_CTRL_POS,                           // 位置模式
}

public enum energy_set_rotate_enum
{
    ROTATE_CW = 0,                          // 顺时针旋转 
    ROTATE_CCW                              // 逆时针旋转
}

/// <summary>
/// 1 + 4 + 2 = 7 bytes. The float begins at offset 1.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct energy_set_arm_rotate             
{
    public byte ctrl_mode;                  // 0：不旋转或停止，1：速度模式 2：位置模式
    public float rotate_speed;              // 机械臂旋转速度，带方向，顺时针为正
    public UInt16 pos_deg;                  // 目标位置 需要速度大于0才生效（正）
}

/// <summary>
/// lights must be exactly 5 elements of 11 bytes each, 55 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct energy_set_arm_light              // 堡垒能量机关装甲灯光控制
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public energy_light[] lights;
}

// RGB 单位 HSV 色系， 67108864为 0x04000000 表示 取 消 的 灯 效 。

public enum arm_effect_enum
{
    EFFECT_OFF = 0, // 关闭
    EFFECT_CONSTANTLY_BRIGHT, // 常量
    EFFECT_RISING_ARROW, // 上升箭头
    EFFECT_CHARGE, // 充电灯效果
    EFFECT_GAMEBUFF_BAR, // 游戏 buff 条
    EFFECT_FLICK, // 闪烁
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct energy_light
{
    public uint armor_color; // 装甲板颜色 (对应头文件里面的枚举)
    public uint arm_color; // 灯条颜色 (对应头文件里面的枚举)
    public byte effect; // 灯光控制类别
    public UInt16 ext_var; // 由具体 effect 决定
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct enery_set_logo_r_light            // logo r灯控制
{
    public uint iconR_color;
}

/// <summary>
/// Both fields are 64-bit nanosecond counts, 16 bytes in total.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct syncTimeInfo                      // 机器人通信时间同步
{
    public ulong recv_timestamp;                // 时间戳(接收应答反馈时间ns)
    public ulong trans_timestamp;               // 仿真服务器发送 应答反馈 时间戳(ns)
}
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct tRobotInvalidRegion               // Rfid 无效触发区域
{
    public byte islandRfid;     // 浮空岛
    public byte baseArea0;      // 基地
    public byte baseArea1;      // 基地
    public byte outpostArea0;   // 前哨站
    public byte outpostArea1;   // 前哨站
}
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct power_limit_config
{
    public float maxPowerWait;      // 超功率下满功率发射等待时间
    public float minPowerLimit;     // 超功率惩罚减伤比例
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct robot_property_data
{
    public robot_property_t robot_property_t;
}
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct robot_odometry_sync               // 里程计信息
{
    public float x;                 // 机器人x坐标，单位 (m)
    public float y;                 // 机器人y坐标，单位 (m)
    public float orientation;       // 偏航角, 单位 (rad)
    public float offset;            // 测试用
};

/// <summary>
/// 3 bytes. hit_type starts at offset 1.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct energy_armor_hit_upload_t         // 能量机关装甲板击打反馈
{
    public byte armor_id;                       // 目前应该不适用
    public UInt16 hit_type;                     // 击打类型(中线击打：201，201：红方击打，101蓝方击打)
};

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct power_switch_data
{
    public power_switch_state state;
}

public class InitParam
{
    // 只需资源路径
    public static string resourcePath = "";
}
