/*
 * Packed body for protocol id 133, carrying one 4-byte int.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class AddBulletNotify
{
    /// <summary>
    /// 弹药补充者ID
    /// </summary>
    public int MagazineUserId;
}
