/*
 * A single packed 32-bit light colour field for marshalled messages.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class BaseLightingEffect
{
    public uint LightColor;
}
