/*
 * Server sync body, id 121: passed and remaining time, then two TeamInfo entries and 22
 * RobotSyncData entries, in that order.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class ServerSync
{
    public float passTime;
    public float leftTime;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public TeamInfo[] teaminfo;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
    public RobotSyncData[] robotsSyncData;
}
