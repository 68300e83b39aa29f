/*
 * Declares packed wire layouts for inter-robot communication, server UI messages, energy-mechanism
 * commands and the communication test, plus plain classes for colors and game results that carry
 * no layout attribute. When the packed types are converted with ProtoManager.StructToBytes or
 * BytesToStruct, fields are laid out in declaration order with no padding, so field order and
 * fixed array lengths form the wire format. StuRFIDStatus keeps its eight region flags in one
 * private uint and exposes each as a one-bit property.
 */
using System;
using System.Runtime.InteropServices;

#region 车间通信、学生接口 (ServerToExt / ExtToServer / ServerToClient / ClientToServer)

/// <summary>
/// 车间通信数据: cmd(0x0301车间通信, 0x0103补弹请求)后面是数据段, 数据段实际长度 = 协议头datalen - 2
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct CommunicationByteData
{
    /// <summary>
    /// The marshaled size is fixed at 2 + 113 = 115 bytes whatever the real payload is, so the
    /// valid length has to come from the header, not from this struct.
    /// </summary>
    public UInt16 cmd;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 113)]
    public byte[] data;             // 最多113字节
}

/// <summary>
/// 车间通信数据段的头: 内容ID, 发送者ID, 接收者ID (机器人1..9/101..109, 客户端257..263/357..363)
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct Communication
{
    public UInt16 dataid;
    public UInt16 senderid;
    public UInt16 receiverid;
}

/// <summary>
/// 飞镖发射架状态 (SerCommand.CmdSiloInfo)
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class StuSiloInfo
{
    /// <summary>
    /// Marshals to 14 bytes: cmd (2), two status bytes, a 2-byte time, four speed bytes, then two
    /// 2-byte times.
    /// </summary>
    public UInt16 cmd;
    public byte launch_opening_status;      // 发射口状态
    public byte attack_target;              // 打击目标
    public UInt16 target_change_time;       // 切换目标时的比赛剩余时间
    public byte dart_1;                     // 第1..4枚飞镖的发射速度
    public byte dart_2;
    public byte dart_3;
    public byte dart_4;
    public UInt16 last_launch_time;         // 最近一次发射时的比赛剩余时间
    public UInt16 operate_launch_cmd_time;  // 最近一次操作手确认发射时的比赛剩余时间
}

/// <summary>
/// 机器人所在RFID区域 (SerCommand.CmdRFIDStatus): 每位一个区域, 1表示在该区域
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class StuRFIDStatus
{
    public UInt16 cmd;
    /// <summary>
    /// All eight flags share this one uint, so the class marshals as cmd plus 4 bytes (6 in all)
    /// although only bits 0..7 are used. The field is private but still marshaled, because the
    /// layout covers every instance field.
    /// </summary>
    private uint innerData = 0;

    /// <summary>
    /// bit0 基地
    /// </summary>
    public uint BaseArea
    {
        get { return ProtoManager.GetBitValueFromUInt32(innerData, 0, 1); }
        // Any value other than 0 or 1 keeps only its lowest bit, e.g. BaseArea = 2 clears bit 0;
        // the same holds for every flag below.
        set { ProtoManager.SetBitValueFromUInt32(ref innerData, value, 0, 1); }
    }
    /// <summary>
    /// bit1 高地
    /// </summary>
    public uint UplandArea
    {
        get { return ProtoManager.GetBitValueFromUInt32(innerData, 1, 1); }
        set { ProtoManager.SetBitValueFromUInt32(ref innerData, value, 1, 1); }
    }
    /// <summary>
    /// bit2 能量机关激活点
    /// </summary>
    public uint RuneArea
    {
        get { return ProtoManager.GetBitValueFromUInt32(innerData, 2, 1); }
        set { ProtoManager.SetBitValueFromUInt32(ref innerData, value, 2, 1); }
    }
    /// <summary>
    /// bit3 前哨站
    /// </summary>
    public uint OutpostArea
    {
        get { return ProtoManager.GetBitValueFromUInt32(innerData, 3, 1); }
        set { ProtoManager.SetBitValueFromUInt32(ref innerData, value, 3, 1); }
    }
    /// <summary>
    /// bit4 资源岛
    /// </summary>
    public uint IslandArea
    {
        get { return ProtoManager.GetBitValueFromUInt32(innerData, 4, 1); }
        set { ProtoManager.SetBitValueFromUInt32(ref innerData, value, 4, 1); }
    }
    /// <summary>
    /// bit5 飞坡
    /// </summary>
    public uint FlyArea
    {
        get { return ProtoManager.GetBitValueFromUInt32(innerData, 5, 1); }
        set { ProtoManager.SetBitValueFromUInt32(ref innerData, value, 5, 1); }
    }
    /// <summary>
    /// bit6 复活点(补血点)
    /// </summary>
    public uint HomeArea
    {
        get { return ProtoManager.GetBitValueFromUInt32(innerData, 6, 1); }
        set { ProtoManager.SetBitValueFromUInt32(ref innerData, value, 6, 1); }
    }
    /// <summary>
    /// bit7 工程车提供回血符
    /// </summary>
    public uint SapperRFID
    {
        get { return ProtoManager.GetBitValueFromUInt32(innerData, 7, 1); }
        set { ProtoManager.SetBitValueFromUInt32(ref innerData, value, 7, 1); }
    }
}

#endregion

#region 比赛服务器UI

/// <summary>
/// 发给比赛服务器UI的调试或通知消息, msg是UTF-8, len是有效字节数
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class ServerUIMessage
{
    /// <summary>
    /// Always marshals 4 + 256 = 260 bytes, whatever the message length.
    /// </summary>
    public int len;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
    public byte[] msg;
}

/// <summary>
/// 请UI确认是否重发命令: msg是提示, order是要重发的命令, 都是UTF-8
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class ConfirmResendOrder
{
    /// <summary>
    /// Two length/array pairs make 4 + 256 + 4 + 256 = 520 bytes, and each length applies only to
    /// the array that follows it.
    /// </summary>
    public int msglen;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
    public byte[] msg;
    public int orderlen;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
    public byte[] order;
}

/// <summary>
/// 赛事系统上传比赛结果的结果
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class GameResultUploadToGameSys
{
    public byte result;
}

#endregion

#region 能量机关 (无参数命令, 只发一个保留字节)

/// <summary>
/// 能量机关检测装甲板状态
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct energy_armor_self_check
{
    public byte reserved;
}

/// <summary>
/// 设置能量机关装置ID号
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct energy_set_id
{
    public byte reserved;
}

/// <summary>
/// 能量机关装置复位
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct energy_reset
{
    public byte reserved;
}

#endregion

#region 通信测试 (CommunicationTestManager)

/// <summary>
/// 通信测试包: 序号(1..total), 本次测试的总包数
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct CommunicationTest
{
    /// <summary>
    /// Both fields are 16-bit, so a single test can number at most 65535 packets.
    /// </summary>
    public UInt16 seq;
    public UInt16 total;
}

/// <summary>
/// 通信质量上报: 本次测试的总包数, 收到的包数
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct CommunicationReport
{
    /// <summary>
    /// Loss is total - recv; e.g. 200 sent and 190 received means 10 lost, or 5%.
    /// </summary>
    public UInt16 total;
    public UInt16 recv;
}

#endregion

#region 非协议数据

/// <summary>
/// 颜色 r,g,b 0..255, a 0..1 (BuffConfig背景条)
/// </summary>
public class Vector4_Color
{
    /// <summary>
    /// Has no StructLayout, so it is not meant as a wire layout.
    /// </summary>
    public int r;
    public int g;
    public int b;
    public float a;
}

/// <summary>
/// 比赛结果, 写入数据库 (MySqlManager); robotsData按GetRobotIndexByID排列(22个), teamData红蓝2个
/// </summary>
public class GameResultData
{
    public long GameID;
    public RobotResult[] robotsData;
    public TeamResult[] teamData;

    /// <summary>
    /// 表robotresultdata的一行
    /// </summary>
    public class RobotResult
    {
        public int is_joined;           // 1参赛
        public int robot_id;
        public int robot_type;
        public int cur_hp;
        public int max_hp;
        public int is_connected;
        public int dead_reason;
        public int be_hited_val;
        public int shoot_num;
        public int kill_num;
        public int dead_num;
        public int reborn_num;
        public int cur_level;
        public int assist_num;
        public int small_hit_num;
        public int big_hit_num;
        public int hit_base_bullet_num;
        public int hit_base_golf_num;
        public int warning2;
        public int warning3;
    }

    /// <summary>
    /// 表teamresultData的一行
    /// </summary>
    public class TeamResult
    {
        public int team_id;
        public int score;
        public int current_hp;
        public int total_hp;
        public int warning1;
        public int warning2;
        public int kill_count;
        public int small_rune_count;
        public int big_rune_count;
        public int hits;
        public int team_web_id;
        public int shoot_num;
        public int reborn_num;
        public int assist_num;
        public int dead_num;
    }
}

#endregion
