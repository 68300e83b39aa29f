/*
 * Map sync body, id 154: yaw offset, anchor mask, then 22 RobotMapData entries.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class ServerMapSync
{
    public float yaw_offset;
    public byte anchor_mask;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
    public RobotMapData[] MapData;
}
