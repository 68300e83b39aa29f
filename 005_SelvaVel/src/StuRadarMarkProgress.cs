/*
 * With Pack = 1 there is no padding: a 16-bit cmd followed by six one-byte progress fields in
 * declared order, eight bytes in all.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class StuRadarMarkProgress
{
    public UInt16 cmd;                    //未知
    public byte opponent_1_marked_progress;
    public byte opponent_2_marked_progress;
    public byte opponent_3_marked_progress;
    public byte opponent_4_marked_progress;
    public byte opponent_5_marked_progress;
    public byte opponent_7_marked_progress;
}
