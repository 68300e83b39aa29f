/*
 * Converts between byte arrays and the Pack = 1 sequential protocol classes by marshalling through
 * an unmanaged buffer. It also reads and writes bit fields inside bytes and 16-bit values.
 * ProtoClientHeader's fields add up to 7 bytes (1+1+1+2+2), which GetPCHeaderLen returns through
 * Marshal.SizeOf. Multi-byte fields are copied in the host's byte order.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// 协议头 数据格式定义 (与服务器的客户端协议头相同, 7字节)
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class ProtoClientHeader
{
    public byte prefix;         // 报头信息 0XF1
    public byte receiver_id;    // 接收方信息
    public byte sender_id;      // 发送方信息
    public ushort cmd_type;     // 协议标识
    public ushort data_length;  // 数据长度
}

/// <summary>
/// 协议管理
/// </summary>
public class ProtoManager
{
    /// <summary>
    /// 将value_类对象转换为byte数组
    /// </summary>
    public static byte[] StructToBytes(object structObj)
    {
        int size = Marshal.SizeOf(structObj);
        byte[] bytes = new byte[size];
        IntPtr structPtr = Marshal.AllocHGlobal(size);
        Marshal.StructureToPtr(structObj, structPtr, false);
        Marshal.Copy(structPtr, bytes, 0, size);
        Marshal.FreeHGlobal(structPtr);
        return bytes;
    }

    /// <summary>
    /// 将byte数组转换为结构体, 字节不够时返回null
    /// </summary>
    public static object BytesToStruct(byte[] bytes, int startIndex, Type type)
    {
        int size = Marshal.SizeOf(type);
        // This check keeps Marshal.Copy from reading past the array. For example, a 7-byte header
        // at startIndex 10 needs a Length of at least 17.
        if (size > bytes.Length - startIndex) return null;
        IntPtr structPtr = Marshal.AllocHGlobal(size);
        Marshal.Copy(bytes, startIndex, structPtr, size);
        object obj = Marshal.PtrToStructure(structPtr, type);
        Marshal.FreeHGlobal(structPtr);
        return obj;
    }

    public static int GetPCHeaderLen()
    {
        return Marshal.SizeOf(typeof(ProtoClientHeader));
    }

    /// <summary>
    /// 用于index为低位的取bit位的函数
    /// </summary>
    public static byte GetBitValue(byte srcValue, byte bitIndex, byte bitLen)
    {
        // For example, GetBitValue(0xB4, 2, 3) shifts to 0x2D, then masks with 0b111, which gives
        // 5.
        return (byte)((srcValue >> bitIndex) & Mask(bitLen));
    }

    /// <summary>
    /// 用于index为低位的设置bit位的函数
    /// </summary>
    public static void SetBitValue(ref byte srcValue, byte setValue, byte bitIndex, byte bitLen)
    {
        uint mask = Mask(bitLen) << bitIndex;
        // Bits of setValue above bitLen are dropped by the mask. For example, srcValue 0xFF,
        // setValue 2, index 4, length 2 gives mask 0x30, so 0xCF | 0x20 = 0xEF.
        srcValue = (byte)((srcValue & ~mask) | (((uint)setValue << bitIndex) & mask));
    }

    public static ushort GetBitValueFromUInt16(ushort srcValue, byte bitIndex, byte bitLen)
    {
        return (ushort)((srcValue >> bitIndex) & Mask(bitLen));
    }

    public static void SetBitValueFromUInt16(ref ushort srcValue, ushort setValue, byte bitIndex, byte bitLen)
    {
        uint mask = Mask(bitLen) << bitIndex;
        srcValue = (ushort)((srcValue & ~mask) | (((uint)setValue << bitIndex) & mask));
    }

    static uint Mask(byte bitLen)
    {
        // The 32 guard is needed because C# masks a uint shift count to 5 bits. Without it, 1u <<
        // 32 would give 1, and the mask would be 0 instead of all ones.
        return bitLen >= 32 ? uint.MaxValue : (1u << bitLen) - 1;
    }
}
