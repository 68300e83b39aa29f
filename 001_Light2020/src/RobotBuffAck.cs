/*
 * Four-byte packed acknowledgement: a 16-bit CmdID followed by a 16-bit BuffMask.
 */
using System;
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class RobotBuffAck
{
    public UInt16 CmdID;
    public UInt16 BuffMask;
}
