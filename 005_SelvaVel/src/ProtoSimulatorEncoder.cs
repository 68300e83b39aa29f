/*
 * Builds a simulator frame from a send event: a 2-byte length equal to the body length plus 2, a
 * 2-byte proto id, then the protobuf body.
 */
using System;
using System.Text;
using DotNetty.Buffers;
using Google.Protobuf;

public static class ProtoSimulatorEncoder
{
    public static IByteBuffer Encode(SendProtoEvent ev)
    {
        if (ev == null)
            return null;

        IByteBuffer output = Unpooled.Buffer();
        byte[] bodyBytes = ProtobufConverter.Serializes((IMessage)ev.proto);

        // Bodies over 65535 bytes are logged and yield null.
        if (bodyBytes.Length > 65535)
        {
            Shell.LogErrorOnConsole("模拟器包长度过长");
            return null;
        }

        // Example: a 100-byte body gives len 102 and a 104-byte frame.
        UInt16 len = (UInt16)(bodyBytes.Length + 2);

        byte[] lenBytes = BitConverter.GetBytes(len);
        byte[] protoIdBytes = BitConverter.GetBytes((UInt16)ev.protoid);
        byte[] totalBytes = new byte[len + 2];

        Array.Copy(lenBytes, 0, totalBytes, 0, lenBytes.Length);
        Array.Copy(protoIdBytes, 0, totalBytes, 2, protoIdBytes.Length);
        Array.Copy(bodyBytes, 0, totalBytes, 4, bodyBytes.Length);

        output = output.WithOrder(ByteOrder.BigEndian);

        if (totalBytes != null) output.WriteBytes(totalBytes);

        return output;
    }
}
