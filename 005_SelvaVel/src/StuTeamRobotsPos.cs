/*
 * With Pack = 1 there is no padding: a 16-bit cmd then five x/y float pairs in declared order, 42
 * bytes in all.
 */
using System;
using System.Runtime.InteropServices;



[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class StuTeamRobotsPos
{
    public UInt16 cmd;                    //未知
    public float x1;
    public float y1;
    public float x2;
    public float y2;
    public float x3;
    public float y3;
    public float x4;
    public float y4;
    public float x5;
    public float y5;

}
