/*
 * Packed 5-byte downlink frame: a flag byte followed by two 16-bit bullet counts.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct tMagazineDownLinkData
{
    /// <summary>
    /// Bit 0 is status and bits 1–7 form reserved0, so the whole byte is claimed.
    /// </summary>
    private byte innerData1;
    /// <summary>弹药补给箱应补充的弹丸发射数量</summary>
    public ushort apped_bullets;
    /// <summary>实际推入的弹丸数量</summary>
    public ushort push_bullets;

    /// <summary>状态</summary>
    public byte status
    {
        get { return ProtoManager.GetBitValue(innerData1, 0, 1); }
        set { ProtoManager.SetBitValue(ref innerData1, value, 0, 1); }
    }

    public byte reserved0
    {
        get { return ProtoManager.GetBitValue(innerData1, 1, 7); }
        set { ProtoManager.SetBitValue(ref innerData1, value, 1, 7); }
    }
}
