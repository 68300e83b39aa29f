using System;
using System.Runtime.InteropServices;
/// <summary>
/// 客户端登录返回结果
/// </summary>
public class ClientLoginResult
{
    public const int LOGIN_OK = 0;
    public const int LOGIN_ALREADY_EXISTS = 1;
    public const int LOGIN_PERMISSION_DENIED = 2;
}

/// <summary>
/// 登录请求
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class ClientLoginReq
{
    /// <summary>
    /// 客户端登录的名称
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
    public byte[] client_name;
    /// <summary>
    /// 客户端登录的版本号
    /// </summary>
    public uint client_version;
    /// <summary>
    /// 需要登录的编号
    /// </summary>
    public byte user_id;
}

/// <summary>
/// 登录响应
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class ClientLoginAck
{
    /// <summary>
    /// 登录返回值
    /// ClientLoginResult.LOGIN_OK
    /// ClientLoginResult.LOGIN_ALREADY_EXISTS
    /// ClientLoginResult.LOGIN_PERMISSION_DENIED
    /// </summary>
    public uint result;
}


/// <summary>
/// 裁判系统GM指令
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class GameMangerCommand
{
    /// <summary>
    /// Number of command bytes in cmd; the server reads only these.
    /// </summary>
    public byte len;
    /// <summary>
    /// Fixed 128-byte command text; a shorter command is padded to fill the array when marshalled.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
    public byte[] cmd;
}

/// <summary>
/// GM指令
/// 裁判系统指令由GM 0x80 0x01 发送  收到报文格式  0x80 01 00000000 前8byte是本系统的长度 数值为8  00000000 后面8byte是指令具体长度
/// </summary>
public class GM_COMMAND
{
    /// <summary>
    /// 开始比赛
    /// </summary>
    public const string GM_CMD_STARTGAME = "STARTGAME";
    /// <summary>
    /// 复位比赛
    /// </summary>
    public const string GM_CMD_RESETGAME = "RESETGAME";
    /// <summary>
    /// 开始自检
    /// </summary>
    public const string GM_CMD_SELFCHECK = "SELFCHECK";
    /// <summary>
    /// 准备比赛
    /// </summary>
    public const string GM_CMD_PREPAREGAME = "PREPAREGAME";
    /// <summary>
    /// 重置所有机器人
    /// </summary>
    public const string GM_CMD_RESETALLROBOTS = "RESETALLROBOTS";
    /// <summary>
    /// 杀掉所有机器人
    /// </summary>
    public const string GM_CMD_KILLALLROBOTS = "KILLALLROBOTS";
    /// <summary>
    /// 比赛胜利
    /// </summary>
    public const string GM_CMD_WIN = "WIN";
    /// <summary>
    /// 警告加1
    /// </summary>
    public const string GM_CMD_WARNING = "WARNING";
    /// <summary>
    /// 罚出比赛
    /// </summary>
    public const string GM_CMD_PENALTY = "PENALTY";
    /// <summary>
    /// 添加BUFF，ADDBUFF -2 1 创建id为2的红色buff过期时间为1秒
    /// 数值范围1-2
    /// </summary>
    public const string GM_CMD_ADDBUFF = "ADDBUFF";
    /// <summary>
    /// 移除BUFF 3 -3 过期的buffid 数值范围1-3
    /// </summary>
    public const string GM_CMD_REMOVEBUFF = "REMOVEBUFF";
    /// <summary>
    /// 移除所有的BUFF  -4
    /// </summary>
    public const string GM_CMD_REMOVEALLBUFF = "REMOVEALLBUFF";



}

/// <summary>
/// 每0.1秒从服务器发送过来的比赛数据信息/红蓝方所有英雄机器人信息总和
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class ServerSync
{
    /// <summary>
    /// 第一引擎协议的开始时间到目前持续的时间
    /// </summary>
    public float passTime;
    /// <summary>
    /// 裁判系统的倒计时时间 600秒
    /// </summary>
    public float leftTime;
    /// <summary>
    /// 队伍的信息
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public TeamInfo[] teaminfo;
    /// <summary>
    /// 红蓝方所有英雄机器人信息
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
    public RobotSyncData[] robotsSyncData;
}

/// <summary>
/// 服务器发送给客户端基地机器人的数据
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class ServerBaseSync
{ 
    /// <summary>
    /// 目前发送的需要：编号 裁判系统子弹发射速度 发射的子弹状态 枪管等级
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
    public RobotBaseDataSync[] robotsBaseSyncData;
   
}


/// <summary>
/// 打击消息
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class HitNotify
{
    /// <summary>
    /// 受击机器人编号
    /// </summary>
    public byte robotId;
    /// <summary>
    /// 被打击类型
    /// 0 装甲板打击
    /// 1 模块打击
    /// 2 机器人死亡
    /// </summary>
    public byte onHitType;
    /// <summary>
    /// 装甲打击编号
    /// id见ArmorMountId
    /// </summary>
    public byte armorNumber;
}

/// <summary>
///  裁判系统提示-首次被击打信息
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class first_blood
{
    /// <summary>
    /// 判定为阵亡的机器人 
    /// </summary>
    public byte diedRobotID;
    /// <summary>
    /// 击杀该机器人的机器人 ID
    /// </summary>
    public byte smoteRobotID;
}

/// <summary>
/// 裁判系统提示-超限处理消息
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class OverLimitNotify
{
    /// <summary>
    /// 超限类型
    /// 2 发弹频率
    /// 8 底盘输出的功率
    /// 9 底盘缓冲能量
    /// </summary>
    public byte type;
    /// <summary>
    /// 超限数据
    /// 
    /// 如果type=3，表示发射弹丸速度
    /// 如果type=4，表示射击热量
    /// 如果type=9，表示超功率数值
    /// </summary>
    public float value;
}


/// <summary>
/// 裁判系统提示-命中增益或减益buff信息
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class BuffNotify
{
    /// <summary>
    /// 是否添加或删除buff
    /// 0 删除
    /// 1 添加
    /// </summary>
    public byte excute;
    /// <summary>
    /// buff类型
    /// 0 常规能量机关血量恢复
    /// 1 飞坡增益
    /// 2 基地弹道修正
    /// 3 虚拟护盾
    /// </summary>
    public byte buffid;
    /// <summary>
    /// 命中增益或减益buff机器人id
    /// </summary>
    public byte robotUserid;


}

/// <summary>
/// 裁判系统提示--机器人死亡数据信息
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class RobotDeathNotify
{
    /// <summary>
    /// 判定为阵亡的机器人ID
    /// </summary>
    public byte robotid_death;
    /// <summary>
    /// 击杀者机器人ID
    /// </summary>
    public byte robotid_killer;
    /// <summary>
    /// 死亡原因
    /// 0 超出安全时间
    /// 1 子弹够机器人
    /// </summary>
    public byte deathReason;
    /// <summary>
    /// 是否为一血
    /// </summary>
    public bool bFirstBlood;

    

}

/// <summary>
/// 红蓝机器人阵亡信息
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class ResultDataInfo
{
    /// <summary>
    /// 比赛结果ID,一场比赛累加1，服务器比赛开始初始化为1，方便于AI AllReady成服务器比赛配对结果
    /// </summary>
    public long GameID;
    /// <summary>
    /// 比赛结束原因
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
    public byte[] gameOverReason;
    /// <summary>
    /// 服务器比赛开始时间
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
    public byte[] startTime;
    /// <summary>
    /// 主要用于裁判系统判定所用时间
    /// 秒
    /// </summary>
    public int durationTime;
    /// <summary>
    /// 枚举类型
    /// 值类型GameOrder
    /// 比赛的场次信息
    /// </summary>
    public byte gameOrder;
    /// <summary>
    /// 枚举类型
    /// 值类型TeamColor
    /// 比赛结束后，赢方标志
    ///  0不确定 1 红方 2 蓝方
    /// </summary>
    public byte winner;
    /// <summary>
    /// 红方的分数
    /// </summary>
    public int ScoreRed;
    /// <summary>
    /// 蓝方的分数
    /// </summary>
    public int ScoreBlue;
    /// <summary>
    /// 红方还有多少血
    /// </summary>
    public int redCurrentHP;
    /// <summary>
    /// 蓝方还有多少血
    /// </summary>
    public int blueCurrentHP;
    /// <summary>
    /// 红方总血量
    /// </summary>
    public int redTotalHP;
    /// <summary>
    /// 蓝方总血量
    /// </summary>
    public int blueTotalHP;
    /// <summary>
    /// 红方警告
    /// </summary>
    public int redWarning1;
    public int redWarning2;
    /// <summary>
    /// 蓝方警告
    /// </summary>
    public int blueWarning1;
    public int blueWarning2;
    /// <summary>
    /// 红方击打数
    /// </summary>
    public int redHits;
    /// <summary>
    /// 蓝方击打数
    /// </summary>
    public int blueHits;
    /// <summary>
    /// 机器人信息
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
    public RobotDataInfo[] RobotsInfo;

}


/// <summary>
/// 比赛结束协议
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class GameFinish
{
}

/// <summary>
/// 赛事系统上传比赛结果的结果
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class GameResultUploadToGameSys
{
    /// <summary>
    /// 0 上传失败
    /// </summary>
    public byte result;
}

/// <summary>
/// 补弹口自动发弹
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class AddBulletNotify
{
    /// <summary>
    /// 补弹口id
    /// </summary>
    public int MagazineUserId;
}

/// <summary>
/// 日志信息
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class ServerLogNotify 
{
    /// <summary>
    /// 日志颜色
    /// 0 白色
    /// 1 红色
    /// 2 蓝色
    /// 3 黄色
    /// </summary>
    public byte colorID;
    /// <summary>
    /// Constant, so it takes no space in the marshalled layout; it only sizes the log array below.
    /// </summary>
    public const int size = 256;
    /// <summary>
    /// 比赛倒计时的时间点
    /// </summary>
    public float time;
    /// <summary>
    /// 日志类型
    /// LOG_GAME_PROCESS 比赛流程相关的打印
    /// LOG_ROBOT 关于机器人行为的打印
    /// LOG_BUFF 关于buff的打印
    /// LOG_SOLPHY  关于solphy的打印
    /// LOG_RUNE    关于能量机关的打印
    /// LOG_WARNING 警告
    /// </summary>
    public int logType;
    /// <summary>
    /// 日志子类型
    /// LOG_ROBOT 0 机器人发射子弹  机器人击打 机器人死亡 上传能量机关 反弹机器人击打 反弹机器人死亡防止机器人出规则
    ///  LOG_ROBOT 1 自己相同舵机id之间打架
    /// LOG_WARNING 0 发射超速器时超速警告信息
    /// LOG_WARNING 1 机器人死亡和超限信息
    /// LOG_WARNING 2 机器人之间或者与静态子弹碰撞声音
    /// LOG_WARNING 3 OB手动di警告信息
    /// LOG_WARNING 4 击打增益点发射的子弹打到机器人导致的信息
    /// </summary>
    public int subTypeId;
    /// <summary>
    /// 日志输出模式
    /// 0 服务器屏幕打印
    /// 1 从电脑的网络接口指定ip用UDP协议单独发送，这个5926端口指定发送，客户端单独开，客户端不会关闭。
    /// </summary>
    public int logmode;
    /// <summary>
    /// The log text is always exactly size bytes on the wire.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = size)]
    public byte[] log;
}

/// <summary>
/// 服务器地图坐标下发协议
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class ServerMapSync
{
    /// <summary>
    /// 地图偏航角
    /// </summary>
    public float yaw_offset;
    /// <summary>
    /// 地图修正点状态bitmask
    /// </summary>
    public Byte anchor_mask;
    /// <summary>
    /// 第一个为系统机器人
    /// 后面两个为选手机器人
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
    public RobotMapData[]  MapData;
}

/// <summary>
/// Pack = 1 removes padding so the field order and sizes match the wire bytes exactly: 2 + 1 + 3*4
/// = 15 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class TechRoboCtrlReq
{
    /// <summary>
    /// 46000
    /// </summary>
    public UInt16 custom_cmd;
    /// <summary>
    /// 工程的id
    /// {601，602}
    /// </summary>
    public Byte robots_id;
    public float x;
    public float y;
    public float z;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class TechRoboEmer
{
    public UInt16 robot_id;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class AILoginReq
{
    /// <summary>
    /// ByValTStr reserves a fixed 16 bytes including the string terminator, so at most 15
    /// characters survive marshalling.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
    public string AI_name;
}
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class AILogoutReq
{
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
    public string AI_name;
}
/// <summary>
/// Same 15-byte packed layout as TechRoboCtrlReq.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class AICtrlReq
{
    public UInt16 custom_cmd;
    public Byte robots_id;
    public float x;
    public float y;
    public float z;
}
/// <summary>
/// Packed to 2 + 2 + 3*4 = 16 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class AIDataSync
{
    /// <summary>
    /// 根据rules_robodef.h  开始
    ///	SYS_ROBOT_ID id=501 AI
    /// </summary>
    public UInt16 robot_id;
    public UInt16 robot_hp;
    public float x;
    public float y;
    /// <summary>
    /// AI的高度
    /// </summary>
    public float z;
}
[StructLayout(LayoutKind.Sequential, Pack = 1)] 
public class AIRoboEmer
{
    public UInt16 robot_id;
}
/// <summary>
/// Client发送给服务器的客户端的组织id的心跳数据信息响应
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class ClientHeartBeatData
{
    public byte clientid;
}
/// <summary>
/// Client发送给服务器的客户端的组织id的心跳数据信息响应
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class ClientHeatBeatDataAck
{
    public byte clientid;
}


/// <summary>
/// 协议头 数据格式定义
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class ProtoClientHeader
{
    /// <summary>
    /// 报头信息 0XF1
    /// </summary>
    public byte prefix;
    /// <summary>
    /// 接收方信息 ClientUserID客户端的组织ID，121服务器ID
    /// </summary>
    public byte receiver_id;
    /// <summary>
    /// 发送方信息 ClientUserID客户端的组织id，121服务器id
    /// </summary>
    public byte sender_id;
    /// <summary>
    /// 协议标识 比如TestClientReq = 101
    /// a16位unint
    /// </summary>
    public ushort protoid;
    /// <summary>
    /// 数据长度 
    ///a16位unint
    /// </summary>
    public ushort datalen;
}

/// <summary>
/// Packed header; its length from GetV3HeaderLen depends on the sizes of the nested
/// robot_property_t and module_propert_t.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class ProtoV3Header
{
    /// <summary>
    /// 起始填写0xA5
    /// </summary>
    public Byte flag;
    /// <summary>
    ///下面数据部分长度，不包括后面帧尾 
    /// </summary>
    public UInt16 data_length;
    /// <summary>
    /// 包序列号 每个数据包序列号加1 
    /// </summary>
    public UInt16 seq_num;
    /// <summary>
    /// 红蓝方机器人信息 
    /// </summary>
    public robot_property_t robot;
    /// <summary>
    /// 接收方信息 
    /// </summary>
    public module_propert_t receiver;
    /// <summary>
    /// 发送方信息 
    /// </summary>
    public module_propert_t sender;
    /// <summary>
    /// 协议ID
    /// </summary>
    public UInt16 cmd_id;
    /// <summary>
    /// CRC8校验
    /// </summary>
    public byte crc8;
}
/// <summary>
/// 协议管理
/// </summary>
public class ProtoManager
{
    /// <summary>
    /// Lazily created and not locked, so two threads first calling Instance at once could each
    /// create one.
    /// </summary>
    static ProtoManager m_instance;
    ProtoManager()
    {



    }

    public static ProtoManager Instance
    {
        get
        {
            if (m_instance == null)
                m_instance = new ProtoManager();
            return m_instance;
        }
    }
    /// <summary>
    /// 将value_类对象转换为byte数组
    /// </summary>
    /// <param name="structObj"></param>值类型的类对象
    /// <returns></returns>字节数组
    public static byte[] StructToBytes(object structObj)
    {
        //得到结构体的大小
        int size = Marshal.SizeOf(structObj);
        //创建byte数组
        byte[] bytes = new byte[size];
        //分配结构体大小的内存空间
        IntPtr structPtr = Marshal.AllocHGlobal(size);
        //将结构体拷到分配好的内存空间
        Marshal.StructureToPtr(structObj, structPtr, false);
        //从内存空间拷到byte数组
        Marshal.Copy(structPtr, bytes, 0, size);
        //释放内存空间
        Marshal.FreeHGlobal(structPtr);
        // The unmanaged buffer is freed before returning; if StructureToPtr or Copy throws, it is
        // not freed.
        return bytes;
    }
    /// <summary>
    /// 将byte数组转换为结构体
    /// </summary>
    /// <param name="bytes"></param>byte数组
    /// <param name="type"></param>结构体类型
    /// <returns></returns>转换后的结构体
    public static object BytesToStruct(byte[] bytes, int startIndex, Type type)
    {
        int size = Marshal.SizeOf(type);
        // Returns null rather than reading past the end when fewer than size bytes remain after
        // startIndex.
        if (size > bytes.Length - startIndex) return null;

        //分配结构体大小的内存
        IntPtr structPtr = Marshal.AllocHGlobal(size);

        //将byte数组拷到分配好的内存空间
        Marshal.Copy(bytes, startIndex, structPtr, size);
        //将内存空间转换为目标结构体
        object obj = Marshal.PtrToStructure(structPtr, type);

        //释放内存空间
        Marshal.FreeHGlobal(structPtr);
        //返回结构体
        return obj;
    }
    public static int GetPCHeaderLen()
    {
        // Computed from the packed layout on every call; 7 bytes for the current header fields.
        return Marshal.SizeOf(typeof(ProtoClientHeader)); ;
    }

    public static int GetV3HeaderLen()
    {
        return Marshal.SizeOf(typeof(ProtoV3Header));
    }

    /// <summary>
    /// 用于index为低位的取bit位的函数
    /// </summary>
    /// <param name="srcValue"></param>
    /// <param name="bitIndex"></param>
    /// <param name="bitLen"></param>
    /// <returns></returns>
    public static byte GetBitValue(byte srcValue, byte bitIndex, byte bitLen)
    { 
        byte temp = 1;
        // Builds a mask of bitLen ones; bitLen 0 still yields a mask of 1.
        for (int i = 0; i < bitLen - 1; i++) temp = (byte)((temp << 1) + 1);
        return (byte)((srcValue >> bitIndex) & temp);
    }
    /// <summary>
    /// 用于index为低位的设置bit位的函数
    /// </summary>
    /// <param name="srcValue"></param>
    /// <param name="bitIndex"></param>
    /// <param name="bitLen"></param>
    /// <returns></returns>
    public static void SetBitValue(ref byte srcValue,byte setValue, byte bitIndex, byte bitLen)
    {
        byte temp = 1;
        for (int i = 0; i < bitLen - 1; i++) temp = (byte)((temp << 1) + 1);
        temp = (byte)~(temp << bitIndex);
        // setValue is not masked, so any bits above bitLen in it are ORed into neighbouring bits.
        srcValue = (byte)((srcValue & temp) | (setValue << bitIndex));
    } 
}

/// <summary>
/// Red robots use 1 to 11 and blue robots the same roles at 101 to 111; the MAX values are one past
/// each range.
/// </summary>
public class RobotUserID
{
    //1-11为红方机器人对应编号依次为：HERO_ROBOTER, ENGINEER_ROBOTER, INFANTRY_ROBOTER_1, INFANTRY_ROBOTER_2, INFANTRY_ROBOTER_3, JILIANG_ROBOTER, SECURITY_ROBOTER, ADVANCE_ROBOTER, BASE_ROBOTER_R, BASE_ROBOTER_F
    public const int ROBOT0 = 0; //占位符
    public const int ROBOT_RED1 = 1;
    public const int ROBOT_RED2 = 2;
    public const int ROBOT_RED3 = 3;
    public const int ROBOT_RED4 = 4;
    public const int ROBOT_RED5 = 5;
    public const int ROBOT_RED6 = 6;
    public const int ROBOT_RED7 = 7;
    public const int ROBOT_RED8 = 8;
    public const int ROBOT_RED9 = 9;
    public const int ROBOT_RED10 = 10;
    public const int ROBOT_RED11 = 11;
    public const int ROBOT_REDMAX = 12;
    public const int ROBOT_REDGUARD = ROBOT_RED7;	   //大陆哨兵机器人
    public const int ROBOT_REDFASHEJIA = ROBOT_RED8; //大陆发射架机器人
    public const int ROBOT_REDAIRPLANE = ROBOT_RED6; //大陆侦查机器
    public const int ROBOT_REDBASE = ROBOT_RED10;  //大陆前哨站基地
    public const int ROBOT_REDOUTPOST = ROBOT_RED11;  //大陆前哨站机器人

    //101-111为蓝方机器人对应编号依次为：HERO_ROBOTER, ENGINEER_ROBOTER, INFANTRY_ROBOTER_1, INFANTRY_ROBOTER_2, INFANTRY_ROBOTER_3, JILIANG_ROBOTER, SECURITY_ROBOTER, ADVANCE_ROBOTER, BASE_ROBOTER_R, BASE_ROBOTER_F
    public const int ROBOT_BLUE1 = 101;
    public const int ROBOT_BLUE2 = 102;
    public const int ROBOT_BLUE3 = 103;
    public const int ROBOT_BLUE4 = 104;
    public const int ROBOT_BLUE5 = 105;
    public const int ROBOT_BLUE6 = 106;
    public const int ROBOT_BLUE7 = 107;
    public const int ROBOT_BLUE8 = 108;
    public const int ROBOT_BLUE9 = 109;
    public const int ROBOT_BLUE10 = 110;
    public const int ROBOT_BLUE11 = 111;
    public const int ROBOT_BLUEMAX = 112;
    public const int ROBOT_BLUEGUARD = ROBOT_BLUE7;	   //大陆哨兵机器人
    public const int ROBOT_BLUEFASHEJIA = ROBOT_BLUE8; //大陆发射架机器人
    public const int ROBOT_BLUEAIRPLANE = ROBOT_BLUE6; //大陆侦查机器
    public const int ROBOT_BLUEBASE = ROBOT_BLUE10;  //大陆前哨站基地
    public const int ROBOT_BLUEOUTPOST = ROBOT_BLUE11;  //大陆前哨站机器人

    public const int ROBOT_MAX = 200; //占位符
}

/// <summary>
/// A separate numbering from RobotUserID: red robots 1 to 8, blue 11 to 18, environment objects 21
/// to 31, clients 41 to 59, server and observer ids 60 to 75, and group targets from 101.
/// </summary>
public class UserID
{
    public const int ROBOT0 = 0; //占位符
    public const int ROBOT1 = 1;
    public const int ROBOT2 = 2;
    public const int ROBOT3 = 3;
    public const int ROBOT4 = 4;
    public const int ROBOT5 = 5;
    public const int ROBOT6 = 6;
    public const int ROBOT7 = 7;
    public const int ROBOT8 = 8;
    public const int ROBOT9 = 9;
    public const int ROBOT10 = 10;
    public const int ROBOT11 = 11;
    public const int ROBOT12 = 12;
    public const int ROBOT13 = 13;
    public const int ROBOT14 = 14;
    public const int ROBOT15 = 15;
    public const int ROBOT16 = 16;
    public const int ROBOT17 = 17;
    public const int ROBOT18 = 18;
    public const int ROBOT19 = 19;
    public const int ROBOT20 = 20;
    /// <summary>
    /// The colour aliases overlap the plain ROBOTn values, so the same number can be written under
    /// either name.
    /// </summary>
    public const int ROBOT_RED1 = 1;
    public const int ROBOT_RED2 = 2;
    public const int ROBOT_RED3 = 3;
    public const int ROBOT_RED4 = 4;
    public const int ROBOT_RED5 = 5;
    public const int ROBOT_RED6 = 6;
    public const int ROBOT_RED7 = 7;
    public const int ROBOT_REDGUARD = ROBOT_RED7;	   //大陆哨兵机器人
    public const int ROBOT_REDAIRPLANE = ROBOT_RED6; //大陆侦查机器
    public const int ROBOT_REDBASE = 8;

    public const int ROBOT_BLUE1 = 11;
    public const int ROBOT_BLUE2 = 12;
    public const int ROBOT_BLUE3 = 13;
    public const int ROBOT_BLUE4 = 14;
    public const int ROBOT_BLUE5 = 15;
    public const int ROBOT_BLUE6 = 16;
    public const int ROBOT_BLUE7 = 17;
    public const int ROBOT_BLUEGUARD = ROBOT_BLUE7;	   //大陆哨兵机器人
    public const int ROBOT_BLUEAIRPLANE = ROBOT_BLUE6; //大陆侦查机器
    public const int ROBOT_BLUEBASE = 18;

    /// <summary>
    /// ENV_NONE is 20, the same value as ROBOT20.
    /// </summary>
    public const int ENV_NONE = 20;//占位符
    public const int ENV_ISLAND = 21;
    public const int ENV_MAINBUFF1 = 22;
    public const int ENV_MAINBUFF2 = 23;
    public const int ENV_AIRPORT1 = 24;
    public const int ENV_AIRPORT2 = 25;
    public const int ENV_MAGZINE1 = 26;
    public const int ENV_MAGZINE2 = 27;
    public const int ENV_FIREPOINT1 = 28;
    public const int ENV_FIREPOINT2 = 29;
    public const int ENV_TIMECOUNT1 = 30;
    public const int ENV_TIMECOUNT2 = 31;
    public const int ENV_END = 32;

    public const int CLIENT0 = 40; //占位符
    public const int CLIENT1 = 41;
    public const int CLIENT2 = 42;
    public const int CLIENT3 = 43;
    public const int CLIENT4 = 44;
    public const int CLIENT5 = 45;
    public const int CLIENT6 = 46;
    public const int CLIENT7 = 47;
    public const int CLIENT8 = 48;
    public const int CLIENT9 = 49;
    public const int CLIENT10 = 50;
    public const int CLIENT11 = 51;
    public const int CLIENT12 = 52;
    public const int CLIENT13 = 53;
    public const int CLIENT14 = 54;
    public const int CLIENT15 = 55;
    public const int CLIENT16 = 56;
    public const int CLIENT17 = 57;
    public const int CLIENT18 = 58;
    public const int CLIENT19 = 59;

    public const int CLIENT_RED1 = 41;
    public const int CLIENT_RED2 = 42;
    public const int CLIENT_RED3 = 43;
    public const int CLIENT_RED4 = 44;
    public const int CLIENT_RED5 = 45;
    public const int CLIENT_RED6 = 46;
    public const int CLIENT_BLUE1 = 51;
    public const int CLIENT_BLUE2 = 52;
    public const int CLIENT_BLUE3 = 53;
    public const int CLIENT_BLUE4 = 54;
    public const int CLIENT_BLUE5 = 55;
    public const int CLIENT_BLUE6 = 56;
    //选手客户端用到的枚举 0 表示没有定义 1开始
    public const int CLIENT_INDEX_RED1 = 1;
    public const int CLIENT_INDEX_RED2 = 2;
    public const int CLIENT_INDEX_RED3 = 3;
    public const int CLIENT_INDEX_RED4 = 4;
    public const int CLIENT_INDEX_RED5 = 5;
    public const int CLIENT_INDEX_RED6 = 6;
    public const int CLIENT_INDEX_RED7 = 7;
    public const int CLIENT_INDEX_RED8 = 8;
    public const int CLIENT_INDEX_BLUE1 = 11;
    public const int CLIENT_INDEX_BLUE2 = 12;
    public const int CLIENT_INDEX_BLUE3 = 13;
    public const int CLIENT_INDEX_BLUE4 = 14;
    public const int CLIENT_INDEX_BLUE5 = 15;
    public const int CLIENT_INDEX_BLUE6 = 16;
    public const int CLIENT_INDEX_BLUE7 = 17;
    public const int CLIENT_INDEX_BLUE8 = 18;

    public const int ServerUI = 60;
    public const int ChallengeClient_Red = 61;
    public const int ChallengeClient_Blue = 62;
    public const int OB0 = 63;
    public const int OB1 = 64;
    public const int OB2 = 65;
    public const int ServerLog = 66;
    public const int ServerMap = 67;
    public const int ServerMap1 = 68;
    public const int ServerMap2 = 69;
    public const int ServerMap3 = 70;

    public const int MC1 = 71;
    public const int MC2 = 72;
    public const int MC3 = 73;
    public const int MC4 = 74;
    public const int MC5 = 75;
    /// <summary>
    /// Individual ids stay below MAX_USER_ID; group ids start above GROUPID so the two ranges
    /// cannot collide.
    /// </summary>
    public const int MAX_USER_ID = 80;

    //群组    
    public const int GROUPID = 100;

    public const int ROBOTS_ALL = 101;  //红蓝所有机器人
    public const int ROBOTS_RED_ALL = 102; //红色机器人
    public const int ROBOTS_BLUE_ALL = 103; //蓝色机器人

    public const int ENVS_ALL = 104;
    public const int CLIENTS_ALL = 105;  //所有机器人客户端

    public const int PLAYER_CLIENTS_ALL = 106;	//所有机器人选手客户端
    public const int PLAYER_CLIENTS_RED_ALL = 107; //红色机器人选手客户端
    public const int PLAYER_CLIENTS_BLUE_ALL = 108;	//蓝色机器人选手客户端
}
