/*
 * Peeks at the start of a received frame to choose a decoder. The frame must have at least 3
 * bytes. A version field is taken from the 16-bit value after the first byte: 0 selects V3, 1
 * selects V1, and anything else is reported as another version. Only the buffer overload also
 * requires the first byte to be 90.
 */
using System;
using DotNetty.Buffers;

public static class ProtoDecoderSelection
{
    public static DecoderSelecType DecoderSelection(IByteBuffer input)
    {
        if (input.ReadableBytes < 3)
        {
            return DecoderSelecType.Warning_LenShort;
        }

        // The checks below index the backing array directly, so the reader index is never advanced
        // and the chosen decoder sees the whole frame.
        input = input.WithOrder(ByteOrder.BigEndian);
        input.MarkReaderIndex();

        if (input.Array[input.ArrayOffset + input.ReaderIndex] != 90)
        {
            return DecoderSelecType.Error_FirstTagWrong;
        }

        // BitConverter reads the raw array in machine byte order, which is unaffected by the
        // big-endian view set above.
        var tmpBytes = BitConverter.ToUInt16(input.Array, input.ArrayOffset + input.ReaderIndex + 1);
        var tmpValue = ProtoManager.GetBitValueFromUInt16(tmpBytes, 12, 4);

        if (tmpValue == 0)
        {
            return DecoderSelecType.V3_Decoder;
        }
        else if (tmpValue == 1)
        {
            return DecoderSelecType.V1_Decoder;
        }
        else
        {
            return DecoderSelecType.OtherVersion;
        }
    }

    public static DecoderSelecType DecoderSelection(byte[] m_udpcache, ref int m_udpcacheLen)
    {
        if (m_udpcacheLen < 3)
        {
            return DecoderSelecType.Warning_LenShort;
        }

        var tmpBytes = BitConverter.ToUInt16(m_udpcache, 1);
        var tmpValue = ProtoManager.GetBitValueFromUInt16(tmpBytes, 12, 4);

        if (tmpValue == 0)
        {
            return DecoderSelecType.V3_Decoder;
        }
        else if (tmpValue == 1)
        {
            return DecoderSelecType.V1_Decoder;
        }
        else
        {
            return DecoderSelecType.OtherVersion;
        }
    }
}
