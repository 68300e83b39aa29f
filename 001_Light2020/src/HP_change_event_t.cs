/*
 * 11-byte packed HP change event whose first byte holds id in its low nibble and type in its high
 * nibble.
 */
using System;
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class HP_change_event_t
{
    private byte innerData;

    public byte id
    {
        get { return (byte)(this.innerData & 0x0F); }
        set { this.innerData = (byte)((this.innerData & 0xF0) | (value & 0x0F)); }
    }

    public byte type
    {
        get { return (byte)(this.innerData >> 4); }
        // Shifting left and then casting to byte drops any bits above 3, so a type of 0x12 is
        // stored as 2.
        set { this.innerData = (byte)((this.innerData & 0x0F) | (value << 4)); }
    }
    public UInt16 hp;
    public float overflow;
    public UInt32 cpuid;
}
