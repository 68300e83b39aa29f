/*
 * Three-byte packed body for protocol id 128, fields in declared order.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class BuffNotify
{
    public byte excute;
    public byte buffid;
    public byte robotUserid;
}
