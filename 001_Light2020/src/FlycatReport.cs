/*
 * Four-byte packed report: error, ctrlType, state and battery, one byte each.
 */
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class FlycatReport
{
    public byte error;
    public byte ctrlType;
    public byte state;
    public byte battery;
}
