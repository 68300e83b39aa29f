/*
 * Hit notice, id 123: robot id, hit type and armor number bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class HitNotify
{
    public byte robotId;
    public byte onHitType;
    public byte armorNumber;
}
