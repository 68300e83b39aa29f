/*
 * Packed layouts for a link delay test: data frames carrying a sequence number, times and a
 * 368-byte payload; completion and start acknowledgements with counts; and records of delays, loss
 * counts and a 187-entry loss table.
 */
using System;
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class TestTimeDelayDownData
{
    public UInt32 seq;
    /// <summary>
    /// Int64 here but UInt32 in TestTimeDelayUpData, so the down frame is 384 bytes and the up
    /// frame is 380.
    /// </summary>
    public Int64 curTime;
    public UInt32 wifiTime;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 368)]
    public byte[] data;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class TestTimeDelayDownComplete
{
    public UInt32 count;
}


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class TestTimeDelayDownRecord
{
    public UInt32 globalDelay;
    public UInt32 uartDelay;
    public byte uartLossCnt;
    public byte wifiLossCnt;
    /// <summary>
    /// 187 UInt16 entries take 374 bytes, making each record 384 bytes.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 187)]
    public UInt16[] wifiLossTab;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class TestTimeDelayUpStartAck
{
    public UInt32 count;
    public UInt32 interval;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class TestTimeDelayUpData
{
    public UInt32 seq;
    public UInt32 curTime;
    public UInt32 wifiTime;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 368)]
    public byte[] data;//368
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class TestTimeDelayUpRecord
{
    public UInt32 globalDelay;
    public UInt32 uartDelay;
    public byte uartLossCnt;
    public byte wifiLossCnt;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 187)]
    public UInt16[] wifiLossTab;
}
