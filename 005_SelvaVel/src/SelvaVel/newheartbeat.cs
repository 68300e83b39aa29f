/*
 * Lays out one 32-bit device number in sequential, unpadded form.
 */
using System;
using System.Runtime.InteropServices;

namespace SelvaVel
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class newheartbeat
    {
        public UInt32 robotIdentifier;	// 设备号
    }
}
