/*
 * One-byte packed request carrying only the attackRuneID of the module that was hit.
 */
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct AttackRuneHitReq
{
    /*4个靶子模块的位置信息 ： 向前，向左，向后，向右*/
    /* id = 0, 1, 2, 3*/
    public byte attackRuneID;
}
