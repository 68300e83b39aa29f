/*
 * Frames the client protocol: a fixed-length little-endian header starting with the marker 0xF1,
 * followed by datalen payload bytes. The decoder works on an accumulating buffer and
 * resynchronises on the marker when needed. It parses the header and payload as structs, then
 * moves the leftover bytes to the start of the buffer so the next frame again begins at array
 * index 0. The encoder wraps a serialized struct in the same header, with sender and receiver set
 * to zero.
 */
using System;
using DotNetty.Buffers;

public static class ProtoClientDecoder
{
    public static RecvProtoEvent Decode(IByteBuffer input)
    {
       
        input = input.WithOrder(ByteOrder.LittleEndian);

        int headerLen = ProtoManager.GetPCHeaderLen();

        if (input.ReadableBytes < headerLen)
            return null;

        // The marker and header are read from index 0 of the backing array, not from the reader
        // index. That is why each consumed frame is removed by copying the rest down.
        if (input.Array[0] != 0xF1)
            ReloacateHeader(ref input);
            
        if (input.ReadableBytes < headerLen)
            return null;

        ProtoClientHeader header = (ProtoClientHeader)ProtoManager.BytesToStruct(input.Array, 0, typeof(ProtoClientHeader));

        // A header of H bytes with datalen 20 needs H + 20 readable bytes before the frame can be
        // taken.
        int datalen = headerLen + header.datalen;

        if (input.ReadableBytes < datalen)
            return null;
                
        object proto = null;
        Type type = ProtoDef.GetType(header.protoid);
        if (type != null)
            proto = ProtoManager.BytesToStruct(input.Array, headerLen, type);

        if (input.WriterIndex == datalen)
            input.Clear();
        else
        {
            byte[] newBytes = new byte[input.WriterIndex - datalen];
            Array.Copy(input.Array, datalen, newBytes, 0, input.WriterIndex - datalen);
            input.Clear();
            input.WriteBytes(newBytes);
        }

        RecvProtoEvent req = new RecvProtoEvent(header.protoid, header.sender_id);
        req.header = header;
        req.proto = proto;

        return req;
    }


    /// <summary>
    /// Drops everything before the next 0xF1 after position 0. If no marker is found, the whole
    /// readable content is discarded.
    /// </summary>
    static void ReloacateHeader(ref IByteBuffer input)
    {
        byte[] newBytes = null;
        int len = input.ReadableBytes;
        int i = 1;
        for (; i < len; i++)
        {
            if (input.Array[i] == 0xF1)
                break;
        }

        newBytes = new byte[input.WriterIndex - i];
        Array.Copy(input.Array, i, newBytes, 0, input.WriterIndex - i);
        input.Clear();
        input.WriteBytes(newBytes);
    }
}

public static class ProtoClientEncoder
{
    public static IByteBuffer Encode(SendProtoEvent ev)
    {
        if (ev == null)
            return null;

        IByteBuffer output = Unpooled.Buffer();

        byte[] headerBytes = null;
        byte[] protoBytes = ProtoManager.StructToBytes(ev.proto);
        
        int headerLen = ProtoManager.GetPCHeaderLen();

        ProtoClientHeader header = new ProtoClientHeader();
        header.prefix = 0xF1;
        header.receiver_id = 0;
        header.sender_id = 0;
        // protoid and the payload length are truncated to 16 bits.
        header.protoid = (ushort)ev.protoid;
        if (protoBytes == null)
            header.datalen = 0;
        else
            header.datalen = (ushort)protoBytes.Length;

        headerBytes = ProtoManager.StructToBytes(header);

        output = output.WithOrder(ByteOrder.LittleEndian);
        if (headerBytes != null) output.WriteBytes(headerBytes);
        if (protoBytes != null) output.WriteBytes(protoBytes);

        return output;
    }
}
