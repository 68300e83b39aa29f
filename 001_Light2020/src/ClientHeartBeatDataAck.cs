/*
 * One-byte reply, id 120, whose arrival clears GameManager's offline count.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class ClientHeartBeatDataAck
{
    public byte clientid;
}
