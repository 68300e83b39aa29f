/*
 * Packed notification holding a single 32-bit state value, four bytes.
 */
using System;
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class ElevatorNotify
{
    public UInt32 state;
}
