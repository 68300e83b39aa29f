/*
 * Death notice, id 129: three robot and reason bytes plus a first-blood flag.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class RobotDeathNotify
{
    public byte robotid_death;
    public byte robotid_killer;
    public byte deathReason;
    public bool bFirstBlood;
}
