/*
 * Message body, id 140: type and color bytes followed by a fixed 128-byte msg buffer.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class ShowMessage
{
    public byte type;
    public byte color;

    /// <summary>
    /// 注意修改长度
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
    public byte[] msg;
}
