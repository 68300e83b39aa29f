/*
 * 13-byte packed record of three floats followed by a mask byte.
 */
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class student_custom
{
    public float data_0;
    public float data_1;
    public float data_2;
    public byte mask;
}
