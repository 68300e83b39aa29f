using System;
using System.Runtime.InteropServices;

/// <summary>
/// Values are stored and compared as integers, so keep the numbers fixed when adding members.
/// </summary>
internal enum MotorState
{
    Forward = 0,  // 正向
    Reverse = 1,  // 反向
    Any = 2       // 正向或反向
}

public enum MineralType
{
    Gold = 0,
    Silver = 1
}

public enum SiloState
{
    NotFired = 0,
    Fired = 1,
    Miss = 2,
    Hit = 3
}

/// <summary>
/// Stored as an int in CoinsChangeRecord.changeReason, so renumbering changes the meaning of
/// existing records.
/// </summary>
public enum CoinsChangeReason
{
    GmCommand = 0, Time = 1, GoldMineral = 2, SilverMineral = 3, AutoInfantry = 4, AirPlane = 5, BigBullet = 6, SmallBullet = 7, AutoInfantryPenalty = 8, Other = 9
}

public enum AirPlaneAction
{
    Fly = 0, Land = 1, Other = 2
}

public enum RfidHolder
{
    None = 0,  // 无抓取
    Red = 1,   // 红方抓取
    Blue = 2   // 蓝方抓取
}

/// <summary>
/// Pack = 1 removes all padding, so the marshalled size is the plain sum of field sizes. Reordering
/// or retyping a field shifts every later byte on the wire.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct IOCtrSetLightsRgbType1
{
    public ushort start_led_index; /* First LED index to be set. */
    public ushort led_num;         /* The number of LED to be set. */
    public IoLedColor color;       /* Color to be set. */
    public UInt32 seq;             /* Sequence number. */
}

/// <summary>
/// Wire size is 1 + 4 = 5 bytes. seq_ack echoes the seq of the request being answered.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct IOCtrSetLightsRgbType1Ack
{
    public byte err_code;         /* error code */
    public UInt32 seq_ack;        /* Response to a sequence number. */
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct IOCtrSetLightsRgbType2
{
    public ushort start_led_index;          /* First LED index to be set. */
    public ushort led_num;                  /* The number of LED to be set. */
    /// <summary>
    /// Always 128 colors on the wire, whatever led_num says. led_num only tells the receiver how
    /// many of them to apply.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
    public IoLedColor[] leds_colors;        /* Color value of each LED. */
    public UInt32 seq;                         /* Sequence number. */
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct IOCtrSetLightsRgbType2Ack
{
    public byte err_code;         /* error code */
    public UInt32 seq_ack;        /* Response to a sequence number. */
}

/// <summary>
/// Wire size is 1 + 2 + 4 = 7 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct IOCtrSetLightsRgbType3
{
    public byte light_effect;     /* 0x00 off、0x01 breathe、0x02 frequency、0x03 water */
    /// <summary>
    /// Counted in 50 ms steps, so 20 means 1 s.
    /// </summary>
    public ushort time_span;      /* The state in 50ms. */
    public UInt32 seq;            /* Sequence number. */
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct IOCtrSetLightsRgbType3Ack
{
    public byte err_code;         /* error code */
    public UInt32 seq_ack;        /* Response to a sequence number. */
}
/// <summary>
/// Wire size is 3 * 4 + 2 = 14 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct speed_mode_pid_t
{
    public float kp;           /*        p */
    public float ki;           /*        i */
    public float kd;           /*        d */
    public ushort max_output;     /* The maximum value of output. */
}

/// <summary>
/// Wire size is 3 * 4 + 1 + 2 + 2 = 17 bytes. The single byte leaves intergral_limit unaligned,
/// which Pack = 1 allows.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct position_mode_pid_t
{
    public float kp;              /* p */
    public float ki;              /* i */
    public float kd;              /* d */
    public byte no_response;       /* Not in response to address 0x201,0x202,0x203,0x204. */
    public ushort intergral_limit; /* Integral limit. */
    public ushort max_speed;       /* The maximum value of speed. */
}

/// <summary>
/// Each array covers 8 motors, indexed the same way. Size is 8*14 + 8*17 + 8*4 + 8 + 4 = 292 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct IOCtrSetRmMotorsCfg
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    public speed_mode_pid_t[] speed_pid;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    public position_mode_pid_t[] position_pid; /* Position mode pid of 8 motors, suppressed if it is not a position mode. */
    /* Transmission ratio, calculate : [output] = [input]/trans_ratio
     * It can only be applied to IO, and is disabled by default in SDK.
     * Application layer software has applied it.
     */
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    public float[] trans_ratio;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    public byte[] is_status_return;    /* Status information return is 1, otherwise is 0. */
    public uint seq;                /* Sequence number. */
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct IOCtrSetRmMotorsCfgAck
{
    public byte err_code;         /* error code */
    public uint seq_ack;           /* Response to a sequence number. */
}

/// <summary>
/// Size is 8*2 + 8*8 + 8*2 + 8 = 104 bytes. Index i in every array refers to the same motor.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct IOCtrRmMotorsStatus
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    public ushort[] real_angle;        /* 编码器原始值 */
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    public Int64[] real_position;       /* Position:unit, degree. */
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    public short[] real_speed;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    public byte[] real_temperature;    /* Unit, degree Celsius. */
}

/// <summary>
/// loop_mode[i] selects how expect_val[i] is read, so both arrays must be filled for the same motor
/// index.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct IOCtrSetRmMotorsMoveVal
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    public byte[] loop_mode;           /* Control mode of motor loop 0:current loop ,1:speed loop,2:position loop. */
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    public Int64[] expect_val;          /* Expect value, unit : current -> one, speed -> RPM,or degree. */
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct IOCtrSetActuator
{
    public byte actuator0; /* 0x00(disable),0x01(forward),0x02(inversion),0x04(disable,solidified value), 0xff(quick action) */
    public byte actuator1; /* 0x00(disable),0x01(forward),0x02(inversion),0x04(disable,solidified value), 0xff(quick action) */
}
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct IOCtrSetActuatorAck
{
    public byte actuator0; /* 0x00(disable),0x01(forward),0x02(inversion),0x04(disable,solidified value) */
    public byte actuator1; /* 0x00(disable),0x01(forward),0x02(inversion),0x04(disable,solidified value) */
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct IOCtrSetValAck
{
    public byte errCode;   /* error code */
}
/// <summary>
/// A pair of before/after levels on the same pin shows an edge: 0 then 1 is rising, 1 then 0 is
/// falling.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct IOCtrTriggerVal
{
    public byte DP1_input_val_before;  //DP1输入电平(上一帧)
    public byte DP3_input_val_before;  //DP3输入电平(上一帧)
    public byte DP1_input_val_after;   //DP1输入电平(下一帧)
    public byte DP3_input_val_after;   //DP3输入电平(下一帧)
    public UInt32 sys_tick_ms;           //系统tick毫秒
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct siloctrlleddata
{
    public uint rgb;
}

/// <summary>
/// Plain record without a marshalling layout; it is not tied to a wire size.
/// </summary>
public struct CapRecordData//超级电容状态
{
    public Int64 gameID;
    public int recordID;
    public int robot_id;
    public float gametime;
    public float voltage;        //超级电容两端电压
    public float output_current; //输出端电流
    public float recharging_current; //充电端电流
};

public struct RobotPerformanceData
{
    public Int64 gameId;
    public int teamId;
    public int robotId;
    public string targetType;
    public string performaceType;
    public int performaceLevel;
    public int index; //位于当前队伍的机器人索引（0，1，2）
}

public struct CoinsChangeRecord
{
    public Int64 gameID;
    /// <summary>
    /// The 0/1 values here are a local numbering, not the RfidHolder values, where 1 is red.
    /// </summary>
    public int teamId; //0表示红队，1表示蓝队（本地队伍编号）
    public float passTime;
    public int leftCoins; //剩余的比赛币数
    public int changeVal; //比赛币数的变化值
    /// <summary>
    /// Holds a CoinsChangeReason value as an int.
    /// </summary>
    public int changeReason; //比赛币数变化的原因
    /// <summary>
    /// For a mineral change, 0 means the record carries no mineral.
    /// </summary>
    public int mineralID; //矿石ID（仅用于矿产变化，其他情况ID为0）
}

public struct RaderInfoRecord
{
    public Int64 gameId;
    public int teamId;  // 被定位的本地队伍编号
    public int targetRobotId; // 被定位的本地机器人编号
    public int targetTeamId; // 被选中的目标本地队伍编号
    public float passTime; // 时间
    public float raderX; //雷达定位坐标
    public float raderY;
    public float uwbX;  //UWB动态定位坐标
    public float uwbY;
    public int isAccurate; // 是否精准定位
}


public struct AirPlaneFlyLandRecord
{
    public Int64 gameId;
    public int localTeamId; // 空中支援的本地队伍编号
    public int robotId; // 执行空中支援的本地机器人编号
    public float passTime;
    public int flyCountLeft; // 剩余空中支援次数
    /// <summary>
    /// Only 0 and 1 are listed here, although AirPlaneAction also defines Other = 2.
    /// </summary>
    public int action; //   0-执行空中支援，1-取消空中支援
}

public struct SiloDoorOpenRecord
{
    public Int64 gameId;
    public int localTeamId; // 弹塔开门的本地机器人编号
    public int robotId; // 开弹塔门的本地机器人编号
    public float passTime;
    public int openCount; //   开门的次数
}
public struct SaftyActionRecord
{
    public long gameId;        // 游戏局ID
    public int teamId;          // 本地队伍编号
    public float passTime;      // 游戏进行时间
    public int action;          // 实时动作类型
}

public struct InventedShieldRecord
{
    public long gameId;          // 游戏局ID
    public int localTeamId;      // 本地队伍编号
    public int robotId;          // 本地机器人编号
    public float passTime;       // 游戏进行时间
    public int hitType;          // 受击类型
    public int realDamageVal;    // 实际扣除伤害值
    public int initDamageVal;    // 受击扣除的防护罩能量值
    public int leftDamageVal;    // 受击后剩余的能量值
    public int leftVal;          // 剩余可恢复伤害值
}
