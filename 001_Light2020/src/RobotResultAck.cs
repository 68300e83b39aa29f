/*
 * Three-byte packed acknowledgement: a 16-bit CmdID followed by a single Winner byte.
 */
using System;
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class RobotResultAck
{
    public UInt16 CmdID;
    public byte Winner;
}
