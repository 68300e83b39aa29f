/*
 * Server log packet, id 152: color, time and type fields, then a fixed log buffer. size is a
 * constant, so it takes no bytes in the packed layout.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class ServerLogNotify
{
    public byte colorID;
    public const int size = 256;
    public float  time;
    public int    logType;
    public int    subTypeId;
    public int    logmode;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = size)]
    public byte[] log;
}
