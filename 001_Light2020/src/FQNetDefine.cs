/*
 * Declares fixed-layout records for device status, effect commands and effect timing. The status
 * and command structs use sequential layout with Pack = 1, so fields sit back to back with no
 * alignment padding. Each SyncData wrapper holds a fixed-length inline array of its record.
 */
using System.Runtime.InteropServices;
using System.Windows;

/// <summary>
/// Eleven one-byte fields, 11 bytes; BaseRobotDevStatusSyncData holds two of them, 22 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BaseRobotDevStatus
{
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
/// Packed size is 9 bytes: the ushorts sit at offsets 3, 5 and 7, which Pack = 1 allows.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct FirePointStatus
{
    public byte status;
    public byte online;
    public byte curRobot;
    public ushort currentHp;
    public ushort totalHp;
    public ushort errorCode;
}
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct FirePointStatusSyncData
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public FirePointStatus[] firePointStatus;
}
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct GroundLightStatusSyncData
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
    public byte[] groundLightStatus;
}
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct AttackRuneStatus
{
    public byte status;
    public byte online;
    public byte robotID;
    public byte teamid;
    public byte round;
    public ushort remainTime;
    public byte errorCode;
}
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct AttackRuneStatusSyncData
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public AttackRuneStatus[] attackRuneStatus;
}

/// <summary>
/// Packed size is 21 bytes: amorId, then the float at offset 1 and the four uints at 5, 9, 13 and
/// 17.
/// </summary>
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

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BaseDefenceNotify
{
    public byte baseid;
    public byte defenceType;
}

/// <summary>
/// 4.40 设备灯效控制指令  ID: 0x0207       发送频率： 1Hz
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct Device_LightEffect_Commond
{
    //0x01基地，0x02前哨站
    public byte device_id;
    /// <summary>
    /// Fields start at offsets 1, 5, 6, 7 and 11, for 15 bytes in total.
    /// </summary>
    public uint device_color;
    public byte device_mode;
    public byte device_both;
    public uint RedRgb;
    public uint BlueRgb;
}

/// <summary>
/// Unlike the records above it has no Pack = 1, so its fields follow normal alignment.
/// </summary>
public struct BlinkParam
{
    public RGB_Param RGB1;
    public RGB_Param RGB2;
    public int time;
    public float percent;
    public long last_time;
}

public struct BreatheParam
{
    public RGB_Param Ref_RGB;
    public RGB_Param RGB;
    public int time;
    public int percent;
    public long last_time;
    public byte flag;
}

public enum GameStyle : int
{
    RealGame = 0,
    SimulatorGame = 1,
}
