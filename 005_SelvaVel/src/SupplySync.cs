/*
 * Supply state record laid out sequentially with 1-byte packing so it can be marshalled as one
 * fixed block. The two ByValArray fields each take 20 ints.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SupplySync
{
    public int supplyId;
    public int connect;
    public int state;
    public int usableBullets;
    public int usedBullets;
    public int readyBox;
    public int freedBox;
    public float timespan;
    public int nextaddBullets;
    public int makerRobotid;		//制弹机器人的id
    public int makeBullets;     //完成的弹丸数

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
    public int[] errorCodeArr;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
    public int[] rfid_robotIdArr;
}
