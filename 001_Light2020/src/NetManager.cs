/*
 * Declares packed records for client status, game mode, version, first-time battle sync, progress,
 * buffs and chunked reconnect transfers. Pack = 1 removes alignment padding, and ByValArray
 * inlines the fixed-length arrays. A bool without MarshalAs marshals as a 4-byte Win32 BOOL, so
 * under Marshal.SizeOf BattleFirstData is 5 bytes and CurrentProgress 8.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Net.Sockets;
using System.IO.Ports;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct ClientStatusSync
{
    public int clientID;
    public int status;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct GameModeSync
{
    public int GameMode;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct ClientVersion
{
    /// <summary>
    /// Four ints inline, 16 bytes.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public int[] version;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct FirstSync
{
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

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct CurrentProgress
{
    public int curProgress;
    public bool isPaused;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BattleFirstData
{
    public byte progress;
    public bool isPaused;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BuffSlot
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    public BuffItem[] buffArray;
}

/// <summary>
/// Packed to 5 bytes, with the float at offset 1; BuffSlot's 8 entries take 40 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BuffItem
{
    public byte buffId;
    public float cdTime;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct AllClientStatusSync
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
    public byte[] status;
}

// 断线重连同步数据包1
public struct DataTransReq
{
    /// <summary>
    /// Every chunk carries the full 1000-byte array, whatever its payload; with the three ushorts
    /// the struct is 1006 bytes.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1000)]
    public byte[] data;             // 传输数据具体包
    public UInt16 length;           // 传输文件大小
    public UInt16 package_index;    // 当前分包索引
    public UInt16 package_num;      // 总分包个数
}

// 断线重连同步数据包2
public struct DataTransAck
{
    public UInt16 package_index;    // 当前分包索引
    public UInt16 package_num;      // 总分包个数
}
