/*
 * Packed sync header of progress, a 16-bit time_remain and a 32-bit utc, followed by an embedded
 * robot_data_sync.
 */
using System;
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class robots_data_sync
{
    public byte progress;
    public UInt16 time_remain;
    public UInt32 utc;
    public robot_data_sync robot;
}
