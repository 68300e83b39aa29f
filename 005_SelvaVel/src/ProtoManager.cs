/*
 * Describes three packed frame headers and converts between bytes and these headers or any other
 * marshalable object through a temporary unmanaged buffer. Header lengths come from
 * Marshal.SizeOf, so adding or reordering a field changes the wire format. The bit helpers count
 * bitIndex from the least significant bit and route every width through the 32-bit versions.
 * ProtoV1Header and StuRFIDStatus use them to expose sub-fields of packed integers. CRCCheck
 * supplies the header and frame checksums.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// 协议头 数据格式定义 (客户端, 报头0xF1)
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class ProtoClientHeader
{
    public byte prefix;         // 报头信息 0XF1
    public byte receiver_id;    // 接收方信息
    public byte sender_id;      // 发送方信息
    public ushort protoid;      // 协议标识
    public ushort datalen;      // 数据长度
}

/// <summary>
/// 模块属性
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct module_propert_t
{
    public byte type;       // 模块类型
    public byte id;         // 模块ID
    public byte sub_type;   // 子模块类型
}

/// <summary>
/// 机器人、场地设备协议V3的协议头(报头0x5A), crc8是最后一个字节, 校验它前面的协议头
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class ProtoV3Header
{
    public byte flag;                   // 0x5A
    public UInt16 datalen;              // 数据部分长度, 不含帧尾; 高4位是版本号0
    public UInt16 seqnum;               // 包序列号
    public robot_property_t robot;      // 红蓝方机器人信息
    public module_propert_t receiver;   // 接收方信息
    public module_propert_t sender;     // 发送方信息
    public UInt16 protoid;              // 协议ID
    public byte crc8;                   // CRC8校验
}

/// <summary>
/// 机器人、场地设备协议V1的协议头(报头0x5A): 第1、2字节的低12位是数据长度, 高4位是版本号1;
/// crc8校验前3个字节. pack_type 0数据包 1确认包, ack_type 1需要对方确认
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class ProtoV1Header
{
    public byte flag;
    public UInt16 innerLen;
    public byte crc8;
    public byte pack_type;
    public byte ack_type;
    public UInt16 seqnum;
    public robot_property_t robot;
    public module_propert_t receiver;
    public module_propert_t sender;
    public UInt16 protoid;

    /// <summary>
    /// The length is the low 12 bits of innerLen, so it ranges 0..4095; a larger value keeps only
    /// its low 12 bits and leaves the version bits alone. E.g. innerLen 0x1064 gives datalen 100
    /// and version 1.
    /// </summary>
    public UInt16 datalen
    {
        get { return ProtoManager.GetBitValueFromUInt16(innerLen, 0, 12); }
        set { ProtoManager.SetBitValueFromUInt16(ref innerLen, value, 0, 12); }
    }

    public UInt16 version
    {
        get { return ProtoManager.GetBitValueFromUInt16(innerLen, 12, 4); }
        set { ProtoManager.SetBitValueFromUInt16(ref innerLen, value, 12, 4); }
    }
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
        if (structObj == null)
            return null;
        // A byte array is returned as the same reference, not copied, so already-encoded bodies
        // pass through unchanged.
        if (structObj is byte[])
            return (byte[])structObj;
        // The size comes from the marshaled layout (Pack = 1, fixed ByValArray lengths), not from
        // the managed object, so the result length is fixed per type.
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
        // Returns null when fewer than size bytes remain from startIndex onward, which includes a
        // startIndex past the end. A null array throws on the Length read.
        if (size > bytes.Length - startIndex) return null;
        IntPtr structPtr = Marshal.AllocHGlobal(size);
        Marshal.Copy(bytes, startIndex, structPtr, size);
        object obj = Marshal.PtrToStructure(structPtr, type);
        Marshal.FreeHGlobal(structPtr);
        return obj;
    }

    /// <summary>
    /// With Pack = 1 the client header is 1+1+1+2+2 = 7 bytes.
    /// </summary>
    public static int GetPCHeaderLen()
    {
        return Marshal.SizeOf(typeof(ProtoClientHeader));
    }

    public static int GetV1HeaderLen()
    {
        return Marshal.SizeOf(typeof(ProtoV1Header));
    }

    public static int GetV3HeaderLen()
    {
        return Marshal.SizeOf(typeof(ProtoV3Header));
    }

    /// <summary>
    /// 用于index为低位的取bit位的函数
    /// </summary>
    public static byte GetBitValue(byte srcValue, byte bitIndex, byte bitLen)
    {
        return (byte)GetBitValueFromUInt32(srcValue, bitIndex, bitLen);
    }

    /// <summary>
    /// 用于index为低位的设置bit位的函数
    /// </summary>
    public static void SetBitValue(ref byte srcValue, byte setValue, byte bitIndex, byte bitLen)
    {
        uint value = srcValue;
        SetBitValueFromUInt32(ref value, setValue, bitIndex, bitLen);
        srcValue = (byte)value;
    }

    public static ushort GetBitValueFromUInt16(ushort srcValue, byte bitIndex, byte bitLen)
    {
        return (ushort)GetBitValueFromUInt32(srcValue, bitIndex, bitLen);
    }

    public static void SetBitValueFromUInt16(ref ushort srcValue, ushort setValue, byte bitIndex, byte bitLen)
    {
        uint value = srcValue;
        SetBitValueFromUInt32(ref value, setValue, bitIndex, bitLen);
        srcValue = (ushort)value;
    }

    public static uint GetBitValueFromUInt32(uint srcValue, byte bitIndex, byte bitLen)
    {
        // Shifts the field down to bit 0 and masks it; e.g. src 0xABCD, index 12, len 4 gives 0xA.
        return (srcValue >> bitIndex) & Mask(bitLen);
    }

    public static void SetBitValueFromUInt32(ref uint srcValue, uint setValue, byte bitIndex, byte bitLen)
    {
        uint mask = Mask(bitLen) << bitIndex;
        // Clears the target bits, then ORs in setValue shifted into place and masked, so any bits
        // of setValue beyond bitLen are dropped; e.g. src 0x0FFF, set 3, index 12, len 4 gives
        // 0x3FFF.
        srcValue = (srcValue & ~mask) | ((setValue << bitIndex) & mask);
    }

    static uint Mask(byte bitLen)
    {
        // A width of 32 or more returns all ones, because in C# 1u << 32 shifts by 0 and the
        // subtraction would give 0.
        return bitLen >= 32 ? uint.MaxValue : (1u << bitLen) - 1;
    }
}

/// <summary>
/// 协议校验: 协议头用CRC8 (多项式0x31, 初值0xFF), 整帧用CRC16 (CCITT 多项式0x1021, 初值0xFFFF), 都是低位先行
/// </summary>
public static class CRCCheck
{
    /// <summary>
    /// Reflected form: 0x8C is 0x31 bit-reversed, so shifting right handles each byte least
    /// significant bit first. It covers data[offset] through data[offset+len-1], and len 0 returns
    /// 0xFF.
    /// </summary>
    public static byte GetCRC8(byte[] data, int offset, int len)
    {
        byte crc = 0xFF;
        for (int i = offset; i < offset + len; i++)
        {
            crc ^= data[i];
            for (int b = 0; b < 8; b++)
                crc = (byte)((crc & 1) != 0 ? (crc >> 1) ^ 0x8C : crc >> 1);
        }
        return crc;
    }

    public static ushort GetCRC16(byte[] data, int offset, int len)
    {
        // Uses the same reflected scheme with 0x8408, the bit reversal of 0x1021. No final XOR is
        // applied, so an empty range returns 0xFFFF.
        ushort crc = 0xFFFF;
        for (int i = offset; i < offset + len; i++)
        {
            crc ^= data[i];
            for (int b = 0; b < 8; b++)
                crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0x8408 : crc >> 1);
        }
        return crc;
    }
}
