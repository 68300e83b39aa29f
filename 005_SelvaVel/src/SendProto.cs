using System;
using System.Runtime.InteropServices;

//能量机关状态 rune_state
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class RuneSync
{
    /// <summary>
    /// All fourteen fields are single bytes, so the packet is 14 bytes and every value must fit in
    /// 0–255.
    /// </summary>
    public byte runeId;
    public byte connect;	//通讯状态 1：通讯正常。0：通讯异常
    public byte state;	//能量机关整体状态
    public byte round;	//击打环数
    public byte time;		//random AVA 3s,   adjust
    public byte error;	//错误代码 0：正常 1：点击次数太多，修改目标错误
    public byte armor0;	//目标 nextArmorId
    public byte armor1;	//命中的
    public byte armor2;	//击打完的
    public byte armor3;
    public byte armor4;
    public byte armor5;
    public byte motor;		//激活的大小能量机关， 0：小 1：大
    public byte availble_countdown;	//单只获取供小能量机关有验激活的倒计时
}

/// <summary>
/// 大小能量机关（旋转）
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class RuneControl
{
    /// <summary>
    /// Three bytes on the wire: rune id, control type, then parameter.
    /// </summary>
    public byte runeId;
    public byte controlType;	//0 激活 1 结束 2 修改目标
    public byte parm;		//修改目标
}

public class RuneDirection
{
    public const byte Forward = 0;
    public const byte RollBack = 1;
    public const byte NoChange = 2;
}

/// <summary>
/// 大能量机关状态
/// </summary>
public class EnergyRune_State
{
    /// <summary>
    /// 不可激活
    /// </summary>
    public const byte Energy_Disable = 0;

    /// <summary>
    /// 可激活
    /// </summary>
    public const byte Energy_Available = 1;

    /// <summary>
    /// 激活中
    /// </summary>
    public const byte Energy_Activating = 2;

    /// <summary>
    /// 激活完成
    /// </summary>
    public const byte Energy_Achieved = 3;

    /// <summary>
    /// 大能量未激活(可小能量激活中)
    /// </summary>
    public const byte Energy_Small_Available = 4;
    /// <summary>
    /// 大能量未激活(小能量激活中)
    /// </summary>
    public const byte Energy_Small_Activating = 5;
    /// <summary>
    /// 大能量未激活(小能量激活完成)
    /// </summary>
    public const byte Energy_Small_Achieved = 6;
    /// <summary>
    /// 大能量禁止激活(小能量激活中)
    /// </summary>
    public const byte Energy_Small_Disable = 7;

    public const byte Init = Energy_Disable;         // 初始化完成, 不可激活
    public const byte Connected = Energy_Achieved;   // 已激活
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class RuneNotify
{
    /// <summary>
    /// Two-byte packet.
    /// </summary>
    public byte runeId;
    public byte state;
}

/// <summary>
/// 升降机状态 5Hz
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class ElevatorSync
{
    public int connect;				//与生成哨兵机器人的id对应
    /// <summary>
    /// The report's bytes follow the 4-byte connect field directly, so the packet size is 4 plus
    /// the marshalled size of ElevatorReport.
    /// </summary>
    public ElevatorReport report;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class AirportSync
{
    public int envId;      //来源ID
    public int connect;
    /// <summary>
    /// 控制方式，0蓝方，1红方
    /// </summary>
    public int ctrlType;
    public int state;
    /// <summary>
    /// 是否可控
    /// </summary>
    public bool isCan;
    /// <summary>
    /// 能量%
    /// </summary>
    public float energy;
    /// <summary>
    /// 射击冷却时间(秒)
    /// </summary>
    public int shooterTime;
    /// <summary>
    /// 子弹数量
    /// </summary>
    public int bullets;
    /// <summary>
    /// 错误代码(参见数字EAirplanePark_Error)
    /// </summary>
    public int errorType;       
}

/// <summary>
/// 基地操作指令(参见数字EAirplanePark_Code)
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class AirportControl
{
    /// <summary>
    /// Three one-byte fields, 3 bytes in total.
    /// </summary>
    public byte planeId;    //id
    public byte state;      //控制方式，0蓝方，1红方
    public byte ctrlType;
}

/// <summary>
/// 校准检查基地
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class AirportCalib
{
    public byte airportId;
}

/// <summary>
/// 安全区状态包
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SafetySync
{
    /// <summary>
    /// Eleven one-byte fields, 11 bytes in total.
    /// </summary>
    public byte id;
    public byte lift1Connect;
    public byte lift2Connect;
    public byte flycatConnect;
    public byte lift1State;
    public byte lift2State;
    public byte flycatState;
    public byte lift1Error;
    public byte lift2Error;
    public byte catError;
    public byte flycatBattery;  //电池电量%
}

/// <summary>
/// 安全区控制指令
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SafetyControlReq
{
    public byte id; //队伍ID
    public byte cmd;//EControl_Command
}

//固定翼


//新的导演系统固定翼和基地之间通讯数据结构体
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class AirplaneStatusNotify
{
    /// <summary>
    /// With Pack = 1 the int energy starts at offset 1, right after this byte. With bool taking its
    /// default 4 bytes the packet is 1 + 4 + 4 + 16 = 25 bytes.
    /// </summary>
    public byte robotid;        //机器人id（102/9->安全区）

    public int energy;       //固定翼电量

    public bool isFire;      //是否开火状态

    public float curbullet; //当前机载子弹数

    public float fixbullet; //机载子弹总数

    public float curshoottime;  //客户端检测开火射击时间

    public float fixshoottime;  //开火冷却间隔时间
}

//固定翼控制结构体
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class AirplaneCtrlReq
{
    /// <summary>
    /// Two bytes: robot id, then control code.
    /// </summary>
    public byte robotid;        //机器人id（AI->安全区）

    public byte controlCode;    //控制指令（AI->安全区）
                                /*
                                * CODE_AIRPLANE_START = 0x01, // 可发射
                                * CODE_AIRPLANE_STOP, // 禁止发射
                                */
}

/// <summary>
/// AI——》安全区，对地兵——》礼炮/基地电源 消息结构体
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class TechRoboCtrlReq
{
    /// <summary>
    /// The layout is ushort, byte, three floats: 2 + 1 + 12 = 15 bytes, the same shape as
    /// AICtrlReq.
    /// </summary>
    public ushort custom_cmd;  /// 0x0181;0x0182
    /// <summary>
    ///  
    /// 0x4:礼炮 
    /// 0x6:对地兵1 
    /// 0x7:对地兵2 
    /// 8:交战区基地 
    /// 0x9:飞行区基地 
    ///
    ///对地兵2编码 ->  获取授权码—》发射上限物资区投弹机构–》激活制空取环机构–》激活制空导弹机构
    ///0x3034 ->  0x66 0x67 0x68 0xFF
    ///
    ///对地兵1编码&礼炮  ->  获取授权码—》发射上限物资取弹机构—》夹持上限物资区投弹机构
    ///                                 |
    ///                                 |->取走办公区物资—》规避氮气弹—》开启/关闭降落伞—》起飞平台启动按键—》击打 系统自检信标
    ///                                                                      |
    ///                                                                      |-> FE发射信标->FE装填完成->FE确认信标->FE强行解锁->FE发射控制->击打 系统自检信标
    ///                                                                                                                                       |
    ///                                                                                                                                       |-> 良性气体释放—>有害气体释放->击打 系统自检信标
    ///                                 
    ///                                 |->驻守基地核心区域—>下达指令T2召唤导弹车
    ///                                 
    ///0x3034 ->  0xFF 0xFF 0xFF 0x73
    ///0x3034 ->  0xFF 0xFF 0xFF 0x75
    ///0x3034 ->  0x7A 0x7B 0xFF 0xFF
    ///0x3034 ->  0xFF 0xFF 0xFF 0x78
    ///
    ///基地指挥中心 0x0200 ->  0xB0
    ///
    ///交战基地授权
    ///0-25		查询 基地数据 共用
    ///90		with cmd 0x0185 供应区取弹机构  City_Angle_CMD_Supply_TakeOut
    ///91		with cmd 0x0185 供应区存弹机构  City_Angle_CMD_Supply_TakeIn
    ///92		with cmd 0x0185 上层楼梯口取弹机构  City_Angle_CMD_Up_Stairs_TakeOut
    ///93		with cmd 0x0185 上层楼梯口存弹机构  City_Angle_CMD_Up_Stairs_TakeIn
    ///94		with cmd 0x0185 对方已占领进入上层楼梯口存弹机构  City_Angle_CMD_Up_Stairs_Occupy
    ///95		with cmd 0x0185 上层平台地取弹机构  City_Angle_CMD_PLateau_TakeOut
    ///96		with cmd 0x0185 上层平台地存弹机构  City_Angle_CMD_PLateau_TakeIn
    ///97		with cmd 0x0185 对方已占领进入上层平台地存弹机构  City_Angle_CMD_PLateau_Occupy
    ///98		with cmd 0x0185 下层路口取弹机构  City_Angle_CMD_Low_Cross_TakeOut
    ///99		with cmd 0x0185 下层路口存弹机构  City_Angle_CMD_Low_Cross_TakeIn
    ///100	        with cmd 0x0185 对方已占领进入下层路口存弹机构  City_Angle_CMD_Low_Cross_Occupy
    ///101		with cmd 0x0185 指挥中心飞控小车控制指令1 City_Angle_CMD_Command_Center1
    ///102		with cmd 0x0185 指挥中心飞控小车控制指令2 City_Angle_CMD_Command_Center2
    ///103		with cmd 0x0185 指挥中心飞控小车控制指令3 City_Angle_CMD_Command_Center3
    ///104		with cmd 0x0185 指挥中心飞控小车控制指令4 City_Angle_CMD_Command_Center4
    ///105		with cmd 0x0185 机械拉控制指令 City_Angle_CMD_Mechanical_Pull
    ///106		with cmd 0x0185 藏弹区取弹指令 City_Angle_CMD_Hide_TakeOut
    ///107		with cmd 0x0185 藏弹区存弹指令 City_Angle_CMD_Hide_TakeIn
    ///108		with cmd 0x0185 对方已占领进入藏弹区存弹机构 City_Angle_CMD_Hide_Occupy
    /// 
    ///
    /// </summary>
    public byte robots_id;
    public float x;
    public float y;
    public float z;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class TechRoboEmer
{
    /// <summary>
    /// Two-byte packet whose whole value is the robot id.
    /// </summary>
    public UInt16 robot_id;  ///robot ID： 对象：地面对抗兵：0x6000   0x7000	礼炮： 0x4000		飞行对抗兵：0x9000| 
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class AILoginReq
{
    /// <summary>
    /// ByValTStr reserves 22 characters inline including the terminating null. At most 21
    /// characters of the name survive and longer names are truncated. AILogoutReq uses the same
    /// layout.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 22)]
    public string AI_name;//账号名
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class AILogoutReq
{
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 22)]
    public string AI_name;//账号名
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class AICtrlReq
{
    /// <summary>
    /// Same 15-byte layout as TechRoboCtrlReq: ushort, byte, then three floats.
    /// </summary>
    public ushort custom_cmd;          //  0x0180
    public byte robots_id;             //机器人用户ID
    public float x;                    //要到达目的地的坐标X，如果坐标给错，机器人无法移动，且发送主机拒绝转发此包。-1到3
    public float y;                    //要到达目的地的坐标，如果坐标给错，机器人无法移动，且发送主机拒绝转发此包。-1到3
    public float z;                    //如果是无人机，该值有效。其它机器人该值为0。-1到2
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class AIDataSync
{
    /// <summary>
    /// 2 + 2 + 12 = 16 bytes.
    /// </summary>
    public ushort robot_id;            //	机器人序列号
    public ushort robot_hp;            //	机器人当前剩余血量
    public float x;                    //	当前机器人坐标系的x坐标
    public float y;                    //	当前机器人坐标系的y坐标
    public float z;                    //	机器人高度值仅在检录模式可使用，，其余模式为0填充
}


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class AIRoboEmer
{
    public UInt16 robot_id;  ///robot ID： 
    /*
     对象：地面对抗兵：0x6000   0x7000
	         礼炮： 0x4000
		     飞行对抗兵：0x9000| 0xA000
     */
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class RFIDEffectSync
{
    /// <summary>
    /// Red's six bytes come first, then blue's six, 12 bytes in all. Each array must hold six
    /// elements to marshal.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
    public byte[] red;	//效果 1：打开，0：关闭
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
    public byte[] blue;
}


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class RobotHurtData
{
    //伤害类型
    public int robotID;
    public int val;
    public int hitType;
    public int strikeId;    //伤害发出者的id
}

/// <summary>
/// 游戏信息包
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SundryInfo
{
    /// <summary>
    /// The ten bools marshal as 4 bytes each by default, so this part is 40 + 16 = 56 bytes. Each
    /// team block below is 16 + 4 + 4 = 24 bytes, making 104 bytes in total.
    /// </summary>
    public bool redHasGuard;
    public bool redHasShield;
    public bool blueHasGuard;
    public bool blueHasShield;
    public bool redGuardAlive;
    public bool blueGuardAlive;
    public bool redHasAirplane;
    public bool blueHasAirplane;
    public bool redAirplaneAlive;
    public bool blueAirplaneAlive;
    public float fixAirplaneEnergy;
    public float fixAirplaneShootime;
    public float curRedDefenceTime;
    public float curBlueDefenceTime;

    public int redShield;
    public int redGuardBullets;
    public int redSupplyBullets;
    public int redAirplaneEnergy;
    public int redAirplaneBullets;
    public bool redAirplanePowerOn;     //红方飞机是否开电
    public float redAirplaneShootime;

    public int blueShield;
    public int blueGuardBullets;
    public int blueSupplyBullets;
    public int blueAirplaneEnergy;
    public int blueAirplaneBullets;
    public bool blueAirplanePowerOn;     //蓝方飞机是否开电
    public float blueAirplaneShootime;
}

///导弹发射环节控制指令
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SiloCtrlReq
{
    /// <summary>
    /// Three bytes: team, control code, then target.
    /// </summary>
    public byte teamid;         //队伍ID,1/0 红/蓝方ID
    public byte controlCode;    //指令：开门、关门、发射
    public byte target;        //目标：1号目标，2号目标，3号目标
}
