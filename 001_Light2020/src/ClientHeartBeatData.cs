/*
 * One-byte heartbeat body, id 119, that GameManager sends each logged-in tick.
 */
using System.Runtime.InteropServices;


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class ClientHeartBeatData
{
    public byte clientid;
}
