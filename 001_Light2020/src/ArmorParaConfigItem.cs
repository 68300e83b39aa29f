/*
 * Three packed floats, 12 bytes: tigger_press, bullent_max_press and golf_min_press, in that
 * order.
 */
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct ArmorParaConfigItem
{
    public float tigger_press;
    public float bullent_max_press;
    public float golf_min_press;
}
