/*
 * Ten-byte packed record: 32-bit red and blue bullet counts followed by two reserved bytes.
 */
using System;
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SupplyBulletData
{
    public UInt32 red_bullet;
    public UInt32 blue_bullet;

	public byte reserve1;
	public byte reserv2;
}
