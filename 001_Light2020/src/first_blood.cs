/*
 * Two robot id bytes, decoded as protocol id 124.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class first_blood
{
    public byte diedRobotID;
    public byte smoteRobotID;
}
