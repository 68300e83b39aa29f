/*
 * Decodes one simulator frame: a 2-byte big-endian length, a 2-byte proto id, then a protobuf body
 * whose type is looked up from the proto id. When the frame is incomplete it returns null and
 * consumes nothing, so the caller can retry once more bytes arrive.
 */
using System;
using Google.Protobuf;
using DotNetty.Buffers;

public static class ProtoSimulatorDecoder
{
    public static RecvProtoEvent Decode(IByteBuffer input)
    {
        input = input.WithOrder(ByteOrder.BigEndian);
        input.MarkReaderIndex();

        if (input.ReadableBytes < 2)
        {
            return null;
        }

        UInt16 len = input.GetUnsignedShort(input.ReaderIndex);
        // The length counts the proto id plus the body, so a full frame needs len + 2 bytes.
        // Example: len 10 means 12 bytes, with an 8-byte body.
        if (input.ReadableBytes < len + 2)
        {
            return null;
        }

        input.SkipBytes(2);
        int proto_id_tmp = input.ReadUnsignedShort();
        RecvProtoEvent ev = new RecvProtoEvent(proto_id_tmp, -1);

        ev.header = null;

        byte[] bodyBytes = new byte[len - 2];
        input.ReadBytes(bodyBytes, 0, bodyBytes.Length);

        var paramRecvStructType = ProtoDef.GetType(proto_id_tmp);
        object paramRecvStruct = ProtobufConverter.Deserialize(bodyBytes, paramRecvStructType);

        // A failed deserialization is only logged; the event is still returned, with a null proto.
        if (paramRecvStruct == null)
        {
            Shell.LogErrorOnConsole("Protobuf.Deserialize Error.");
        }

        ev.proto = paramRecvStruct;
        return ev;
    }
}
