/*
 * Over-limit notice, id 126: a type byte and a float, 5 bytes packed.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class OverLimitNotify
{

    public byte type;
    public float value;
}
