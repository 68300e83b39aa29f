/*
 * Four-byte packed command: a 16-bit opt_code followed by a 16-bit data value.
 */
using System;
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CONTROL_CMD_T
{
    public UInt16 opt_code;
    public UInt16 data;
}
