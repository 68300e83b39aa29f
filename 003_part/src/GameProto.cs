/*
 * Declares the fixed-layout message structs exchanged with the server. Sequential layout with Pack
 * = 1 removes padding, and the ByValArray and ByValTStr sizes embed arrays and strings inline, so
 * each struct has a fixed byte size that Marshal can map onto a raw buffer. The structs are
 * independent of one another, and their field order and sizes make up the byte format.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

//客户端向服务器发送的设置性能类型请求
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct C2S_性能体系_Req_设置性能类型
{
    public byte clientid;              //机器人id号
    /// <summary>
    /// ByValTStr with SizeConst 32 reserves 32 bytes inline, and that count includes the string
    /// terminator, so longer text is truncated when marshalled.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string 目标类型;            //"目标机器人"或者"自己"
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string 性能类型;              //性能类型名称
    public byte 是否设置副武器;         //0代表不设置，1代表设置副武器,2代表设置副相机
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct C2S_经济系统_Req_兑换子弹
{
    /// <summary>
    /// The struct is three single bytes, 3 bytes in total.
    /// </summary>
    public byte clientid;      //机器人id
    public byte 兑换类型;        //兑换类型，0弹丸，1红色金币矿石，2蓝色金币矿石
    public byte 兑换数量;        //兑换数量
}

//开局直接准备阶段的时间戳
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct CheckInTimeStampNotifyData
{
    /// <summary>
    /// Holds 22 UInt32 values, 88 bytes; when marshalled to native memory, the managed array must
    /// have exactly 22 elements.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)] //表示时间戳的长度
    public UInt32[] time;
}

//自定义控制器连接机器人发送的数据结构体
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct ClientCustomControlData
{
    /// <summary>
    /// The size is 4 + 4 + 30 = 38 bytes, and the data array is always 30 bytes long.
    /// </summary>
    public Int32 robotid;   //机器人id
    public Int32 datalen;   //数据长度
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
    public Byte[] data; //数据数组
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct EventTitleAndZoneNotify
{
    /// <summary>
    /// The size is 1 + 128 + 64 = 193 bytes, with both names carried as raw byte arrays rather than
    /// strings.
    /// </summary>
    public byte isLocalData;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
    public byte[] eventTitle;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
    public byte[] zoneName;
}

#region 兑换站是否被占用的判断机制，红外是否被触发
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct ExchangeStateNotify
{
    /// <summary>
    /// The size is 4 + 2 = 6 bytes, with one byte per claw.
    /// </summary>
    public Int32 teamID;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]//表示2个爪子
    public Byte[] IDs;
}
#endregion

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct FeipoData
{
    public byte teamid;
    public byte robotid;
    public byte feipoid;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct GripperReleasePreNotify
{
    public byte id;
    /// <summary>
    /// With Pack = 1 the float follows id directly at offset 1, so the struct is 5 bytes.
    /// </summary>
    public float time;
}
//机械爪状态信息
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct GripperStateNotify
{
    /// <summary>
    /// The size is 1 + 5 + 5 + 5 = 16 bytes; each array holds one entry per gripper, index 0 to 4.
    /// </summary>
    public byte isConnect;//连接情况
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public byte[] isHasMinerals;//是否有矿石
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public byte[] errors;//故障码
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public byte[] gripperStates;//机械爪状态
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct KickOffRobotNotify//踢下线机器人
{
    public Int32 robotID;//机器人ID
    public byte reason;//封禁原因 1 - 违规断开 2 - 机器人长时间离线
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct KillAchievementData
{
    public Byte team;
    public Byte killnum;
    public Byte isace;
}

//阵容确定情况警告类型，1标识阵容已经确定,2标识首局阵容未确定
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct LineupWarning
{
    public byte TeamID;//阵容
    public byte IsFirstGame;//是不是首局确定
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct MapClickInfoNotify
{
    /// <summary>
    /// The size is 24 bytes: eight bytes up to robotid, four single-byte fields, two UInt16 values
    /// and two floats.
    /// </summary>
    public Byte teamid;//队伍ID
    public Byte isSendAll;//是否全体发送
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
    public Byte[] robotid;//机器人ID
    public Byte mode;//指令模式
    public Byte enemy_id;//敌人ID
    public Byte ascii;//ascii码
    public Byte type	;//敌人类型
    public UInt16 screen_x;//屏幕上x位置
    public UInt16 screen_y;//屏幕上y位置
    public float map_x;//当前位置的map x坐标
    public float map_y;//当前位置的map y坐标
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct MineralExchangeNotify
{
    /// <summary>
    /// Because of Pack = 1, value starts at offset 2 with no padding, so the struct is 6 bytes.
    /// </summary>
    public Byte teamId;
    public Byte mineralType;
    public Int32 value;
}

//实时同步兑换站信息
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct MineralInfoSync
{
    //客户端连接状态
    //0代表，未连接,1代表已连接
    public Byte isRedConnect;
    /// <summary>
    /// Uses the same 0/1 meaning as isRedConnect; the whole struct is 6 count bytes plus two 2-byte
    /// infrared arrays, 10 bytes.
    /// </summary>
    public Byte isBlueConnect;
    //红方金币矿石数量
    public Byte redGoldCount;
    //红方银币矿石数量
    public Byte redSilverCount;
    //蓝方金币矿石数量
    public Byte blueGoldCount;
    //蓝方银币矿石数量
    public Byte blueSilverCount;
    //红外状态，0代表灭灯（被触发），1代表亮灯
    //红方兑换站数据
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public Byte[] redInfraredState;
    //蓝方兑换站数据
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public Byte[] blueInfraredState;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct MissileHitNotify
{
    public Int32 HitRobotID;//被击中机器人ID号
    public Int32 Damage;//对该机器人造成的伤害
    public Int32 IsValid;//已经靠近机器人扣血，
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct MissleInfoNotify
{
    public Byte teamID;   //0对应红色方发射基地信息，1对应蓝色方基地信息
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public Byte[] states;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct MissleOverSpeedNotify
{
    public byte teamID;
    public byte id;
    public int curSpeed;
    public int fixSpeed;
    public byte isEffect;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct RFIDInvalidInfo
{
    /// <summary>
    /// Without a MarshalAs attribute a Boolean marshals as a 4-byte Win32 BOOL, so this struct is 4
    /// + 4 + 3 = 11 bytes.
    /// </summary>
    public Boolean enable;
    public float time;
    public Byte capture0;//占画面百分比
    public Byte capture1;
    public Byte capture2;
}


//每个阵营的占领高地情况
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct RFIDSync
{
    /// <summary>
    /// The size is 3 + 3 + 11 + 22 + 22 + 1 + 1 = 63 bytes, counting each RFIDInvalidInfo as 11
    /// bytes.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
    public Byte[] redUplands;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
    public Byte[] blueUplands;
    public RFIDInvalidInfo island;//中央黄色区域
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public RFIDInvalidInfo[] baseArea;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public RFIDInvalidInfo[] outpostArea;
    public Byte redBloodPoint;//红方获取血补包数量
    public Byte blueBloodPoint;//蓝方获取血补包数量
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct RaderInfoToClient
{
    /// <summary>
    /// The size is 2 + 4 + 4 + 4 = 14 bytes.
    /// </summary>
    public UInt16 targetRobotID;
    public float targetPosX;
    public float targetPosY;
    public float torwardAngle;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct RobotExpAddData
{
    public Int32 finalMurdererID;  //发生击杀状态时才记录击杀者,其他情况均为0
    public Byte team;
    /// <summary>
    /// Twelve floats take 48 bytes, so the struct is 4 + 1 + 48 = 53 bytes.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
    public float[] expArray;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct S2C_中心增益点_Notify_添加血包
{
    public Int32 teamid;
}
