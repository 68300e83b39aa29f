/*
 * One-byte packed status holding only a connectstatus value.
 */
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class FaSheJiaStatus
{
    public byte connectstatus;
}
