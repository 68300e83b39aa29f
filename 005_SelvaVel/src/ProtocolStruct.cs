/*
 * Declares fixed-layout message structs that are marshalled to and from raw byte buffers.
 * Sequential layout with Pack = 1 keeps fields in declaration order with no padding, so each
 * struct's size is the plain sum of its fields and inline arrays. Adding, reordering or retyping
 * any field shifts every byte after it and breaks the other side's parsing. Each ByValArray field
 * is an inline block of exactly SizeConst elements, so a managed array shorter than that cannot be
 * marshalled. Each ByValTStr field is a fixed inline buffer that is cut short on marshalling to
 * leave room for a terminator.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// 10 bytes: a 2-byte id followed by two 4-byte floats.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct ClientRecvInfo
{
    public UInt16 target_robot_id;
    public float target_pos_x;
    public float target_pos_y;
}

/// <summary>
/// 17 bytes with offsets cmd 0, x 2, y 6, z 10, cmd_keyboard 14, target_robot_id 15; the 2-byte id
/// stays at the odd offset 15 only because Pack = 1 removes padding.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct ClientSendCMD
{
    public UInt16 cmd;
    public float target_pos_x;
    public float target_pos_y;
    public float target_pos_z;
    public byte cmd_keyboard;
    public UInt16 target_robot_id;
}

/// <summary>
/// Three 21-element arrays: 21 + 21 + 84 = 126 bytes, since pds holds 4-byte entries.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct VTMSetting
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
    public Byte[] robotids;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
    public Byte[] tds;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
    public UInt32[] pds;
};

/// <summary>
/// Six consecutive 21-byte arrays, 126 bytes in all.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct VTMSettingFull
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
    public Byte[] tds1;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
    public Byte[] tds2;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
    public Byte[] tds3;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
    public Byte[] tds4;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
    public Byte[] tds5;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
    public Byte[] tds6;

};
/// <summary>
/// 32 bytes: a 2-byte cmd and 30 inline data bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct StuCustomControlData
{
    public ushort cmd;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
    public Byte[] data;
};

/// <summary>
/// 38 bytes; data always occupies 30 bytes on the wire whatever datalen holds, so datalen is the
/// only hint of how many are meaningful.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct ClientCustomControlData
{
    public Int32 robotid;
    public Int32 datalen;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
    public Byte[] data;
};

/// <summary>
/// The address travels as one 4-byte unsigned value.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct NtpServerIpAck
{
    public UInt32 IP;
}
/// <summary>
/// The request body is a single byte, so its marshalled size is 1.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct NtpServerIpReq
{
    public byte res;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct EnvDevicesDescripeReq
{
    public byte res;
}

/// <summary>
/// Twelve 12-byte raw name buffers, 144 bytes; they are byte arrays rather than strings, so text
/// encoding and any trailing fill are left to whoever reads or fills them.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct RobotDynamicUIStr
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
    public byte[] envDeviceX_EnName;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
    public byte[] envDeviceX_ZhName;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
    public byte[] envDeviceY_EnName;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
    public byte[] envDeviceY_ZhName;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
    public byte[] envDeviceZ_EnName;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
    public byte[] envDeviceZ_ZhName;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
    public byte[] extModuleA_EnName;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
    public byte[] extModuleA_ZhName;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
    public byte[] extModuleB_EnName;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
    public byte[] extModuleB_ZhName;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
    public byte[] extModuleC_EnName;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
    public byte[] extModuleC_ZhName;
}

/// <summary>
/// Embeds the 144-byte name block inline, so this ack has exactly that size.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct EnvDevicesDescripeAck
{
    public RobotDynamicUIStr name;
}

/// <summary>
/// 21 bytes; timestamp starts at offset 5, directly after the 1-byte version, with no alignment
/// gap.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct flash_timestamp_t
{
    public uint magic;             //校验码
    public byte data_ver;          //数据版本
    public uint timestamp;         //秒级时间戳
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
    public byte[] res;
}

/// <summary>
/// The payload is 22 consecutive 4-byte values, 88 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
//flash数据结构：校验位+数据版本+秒级时间戳
//校验位0：0x53/0x43？
//数据版本1:uint8_t
//秒级时间戳4:uint32_t
public struct CheckInTimeStampNotifyData
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
    public UInt32[] time;
};


/// <summary>
/// 5 bytes: a 4-byte id then a 1-byte reason.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct KickOffRobotNotify
{
    public Int32 robotID;
    public byte reason;
}

/// <summary>
/// 12 bytes; IsValid is a full 4-byte integer, not a single flag byte.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct MissileHitNotify
{
    public Int32 HitRobotID;
    public Int32 Damage;
    public Int32 IsValid;

}

/// <summary>
/// 5 bytes: team id plus four state bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct MissleInfoNotify
{
    public byte teamID;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public byte[] states;

}

/// <summary>
/// 11 bytes: 1 + 1 + 4 + 4 + 1.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct MissleOverSpeedNotify
{
    public byte teamID;
    public byte id;
    public Int32 curSpeed;
    public Int32 fixSpeed;
    public byte isEffect;

}

/// <summary>
/// 193 bytes: one flag byte, a 128-byte title buffer and a 64-byte zone buffer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct EventTitleAndZoneNotify
{
    public byte isLocalData;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
    public byte[] eventTitle;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
    public byte[] zoneName;
}

/// <summary>
/// 2 bytes, one per field.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct LineupWarning
{
    public byte TeamID;
    public byte IsFirstGame;
}

/// <summary>
/// 10005 bytes; logodata is always marshalled as 10000 bytes regardless of dataLen, so the managed
/// array must hold exactly 10000 elements.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct TeamLogoNotify
{
    public byte TeamID;
    public Int32 dataLen;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10000)]
    public byte[] logodata;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct IOCtrCfgReq
{
    public byte res;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct IOCtrCfgSetAck
{
    public byte errCode;   /* error code */
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct GetCheckCapReq
{
    public byte res;
}

/// <summary>
/// 32 bytes: six 4-byte floats then two 4-byte unsigned values.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct GetCheckCapAck
{
    public float checked_cap;     //计算得到的电容总容量
    public float voltage_first;   //由开始充电到速度寻中电压差值大于阈值的电压值
    public float voltage_final;   //由增益开始点到速度寻中电压差值大于阈值的电压值
    public float measure_time;    //两者的解决时间
    public float output_q_energy; //电容放电时的放电电量
    public float recharing_q_energy; //电容充电时的充电电量
    public UInt32 date;
    public UInt32 time;
}

/// <summary>
/// 4 bytes: two 2-byte loss-rate counters.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct RobotNetworkStatus
{
    public UInt16 wifi_downlink_PLR;
    public UInt16 vt_downlink_PLR;
}

/// <summary>
/// 13 bytes. For target_muc, mode is value &amp; 0x07 and commu_type is (value &gt;&gt; 3) &amp;
/// 0x03; for example, 0x1A gives mode 2 and commu_type 3.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct RobotArmorLife
{
    public byte ID;
    /* Robot api target name
     *|----|----|----|----|----|----|----|----|
     *  b7   b6   b5   b4   b3   b2   b1   b0
     *  b0-b2: mode,
     *  b3-b4: commu_type
     *  b5-b7: Reserved
     */
    public byte target_muc;
    /* Peripheral version number 。default 16 */
    public byte periph_version;
    /* Sensor version number */
    public byte sensor_version;
    /* error code */
    public byte error_code;
    /* Number of 17mm bullets fired by the robot */
    public UInt32 bullet_count;
    /* Number of 42mm bullets fired by the robot */
    public UInt32 golf_count;
}

/// <summary>
/// 16 bytes: a connect flag then three 5-byte arrays.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct GripperStateNotify
{
    public byte isConnect;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public byte[] isHasMinerals;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public byte[] errors;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    //0:释放矿石 1:正在抓取/放弃 2:已经抓取
    public byte[] gripperStates;
}

/// <summary>
/// 5 bytes; time begins at offset 1 with no padding.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct GripperReleasePreNotify
{
    public byte id;
    public float time;
}

/// <summary>
/// 10 bytes: six counters or flags then two 2-byte infrared arrays.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct MineralInfoSync
{
    public byte isRedConnect;
    public byte isBlueConnect;
    public byte redGoldCount;
    public byte redSilverCount;
    public byte blueGoldCount;
    public byte blueSilverCount;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public byte[] redInfraredState;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public byte[] blueInfraredState;
}

/// <summary>
/// 3 bytes, one per field.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct SiloEnvDoorOpenCloseNotify
{
    public byte TeamID;
    public byte DoorState;
    public byte DoorOpenCnt;
}

/// <summary>
/// 14 bytes: a 2-byte id then three floats.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct RaderInfoToClient
{
    public UInt16 targetRobotID;
    public float targetPosX;
    public float targetPosY;
    public float torwardAngle;
}

/// <summary>
/// 6 bytes: a 4-byte team id then two id bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct ExchangeStateNotify
{
    public int teamID;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public byte[] IDs;
}

/// <summary>
/// 24 bytes; the six robotid bytes sit at offsets 2–7, screen_x at 12, screen_y at 14, map_x at 16
/// and map_y at 20.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct MapClickInfoNotify
{
    public byte teamid;
    public byte isSendAll;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
    public byte[] robotid;
    public byte mode;
    public byte enemy_id;
    public byte ascii;
    public byte type;
    public UInt16 screen_x;
    public UInt16 screen_y;
    public float map_x;
    public float map_y;
}

/// <summary>
/// 6 bytes: two single-byte fields then a 4-byte value.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct MineralExchangeNotify
{
    public byte teamId;
    public byte mineralType;
    public int value;
}

/// <summary>
/// 13 bytes; each power state is a 4-byte int even though only 0 and 1 are listed.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct S2C_设备上电状态_Notify
{
    public byte clientid;
    public int 底盘通电状态; // 状态 0-断开 1-连接
    public int 云台通电状态;
    public int 发射机构通电状态;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct S2C_性能体系_Ack_设置性能类型
{
    public int result; // 0 成功 1 失败
}

/// <summary>
/// The two names use 32-slot fixed buffers, so a longer string is truncated on marshalling to leave
/// room for the terminator.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct C2S_性能体系_Req_设置性能类型
{
    public byte clientid;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string 目标类型;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string 性能类型;
    public byte 是否设置副武器;
}

/// <summary>
/// Data is embedded inline directly after the two 32-slot string buffers.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct 性能体系_配置项
{
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string 性能类型;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string 描述;
    public 性能体系_数据 Data;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct 图传通道_配置项
{
    public byte 机器人ID  ;
    public byte 中国官方  ;
    public byte 中国非官方;
    public byte 日本非官方;
    /// <summary>
    /// For example, official_sub 0x35 gives value &amp; 0x0F = 5 frequency points for 5.8G and
    /// value &gt;&gt; 4 = 3 for 2.4G.
    /// </summary>
    public byte official_sub;      // 0-3:5.8G频点数量, 4-7:2.4G频点数量
    /// <summary>
    /// The flag is value &amp; 0x01 and the backoff level is value &gt;&gt; 4; for example, 0x31
    /// gives flag 1 and level 3.
    /// </summary>
    public byte official_limit;    // b0: 反激活标志 b1-b3: 预留 b4-b7: 退避等级
    public byte official_reserve;  // b0-b3: 预留 b4-b5: 电源滤波电位计档位 b6-b7: N200低通滤波器baud参数
    
}

/// <summary>
/// 5 bytes; the 4-byte frequency starts at offset 1.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct 通道频点_配置项
{
    public byte 图传通道  ;
    public UInt32 通道频点  ;
}

/// <summary>
/// 3 bytes, one per id.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct FeipoData
{
    public byte teamid;
    public byte robotid;
    public byte feipoid;
}

/// <summary>
/// A single 4-byte state; only the values 2, 3 and 4 are listed.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct S2C_中心增益点_Notify_状态切换
{
    public Int32 state; // 2-远程补给开启状态  3-远程补给中 4-远程补给关闭状态
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct S2C_中心增益点_Notify_添加血包
{
    public Int32 teamid;
}

/// <summary>
/// 3 bytes; the quantity is one byte, so a single request can ask for at most 255.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct C2S_经济系统_Req_兑换子弹
{
    public byte clientid;
    public byte 兑换类型; // 0:42大弹丸 1:17小弹丸
    public byte 兑换数量;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct S2C_经济系统_Ack_兑换子弹
{
    public Int32 result; // 0:兑换成功  1:兑换失败
}

/// <summary>
/// 9 bytes: a 1-byte client id then two 4-byte integers.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct S2C_经济系统_Notify_数据
{
    public byte clientid;
    public Int32 type; // 0:42大弹丸 1:17小弹丸
    public Int32 money; // 剩余数量
}
