/*
 * Packed record of an armor id, a float life value and four 32-bit counters, 21 bytes with Pack =
 * 1.
 */
using System;
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct AmorLife
{
    public byte amorId;
    public float amor_life;

    public UInt32 golf_count;
    public UInt32 bullet_count;
    public UInt32 collision_count;
    public UInt32 sum_check;
}
