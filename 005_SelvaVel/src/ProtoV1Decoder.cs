/*
 * Decodes V1 robot frames, with one overload for a stream buffer and one for a datagram byte
 * array. A frame is a fixed header checked by a CRC8 over its first 3 bytes, then header.datalen
 * body bytes, then a 2-byte CRC16 over header plus body. The header's robot type and id become the
 * user id, and its proto id is mapped to an internal command id. pack_type 1 makes the body a
 * 16-bit value, while pack_type 0 makes it a struct of the type registered for that command. The
 * stream overload rewinds to the frame start when more bytes are needed and clears the buffer on
 * any corrupt frame.
 */
using System;
using Google.Protobuf;
using DotNetty.Buffers;
using System.Net;

public static class ProtoV1Decoder
{
    public static RecvProtoEvent Decode(IByteBuffer input) // tcp版
    {
        var headerLen = ProtoManager.GetV1HeaderLen();
        if (input.ReadableBytes < headerLen)
            return null;

        input = input.WithOrder(ByteOrder.BigEndian);
        input.MarkReaderIndex();
        int begPos = input.ReaderIndex;

        // The header is read in place from the backing array at the reader position, without
        // advancing the reader.
        var header = (ProtoV1Header)ProtoManager.BytesToStruct(input.Array, input.ArrayOffset + begPos, typeof(ProtoV1Header));

        if (header.flag != 90)
        {
            // A wrong start byte discards everything buffered, not just one byte.
            input.Clear();
            return null;
        }

        // The CRC8 covers the first 3 header bytes, the same span the encoder uses to fill crc8.
        if (header.crc8 != CRCCheck.GetCRC8(input.Array, input.ArrayOffset + begPos, 3))
        {
            Shell.LogError_Game(LogType.Log_GameProc, 0, "crc8 failed, protoid : {0}", header.protoid);
            input.Clear();
            return null;
        }

        // A full frame is header, body and the 2-byte CRC16. For example, with datalen 6 it needs
        // headerLen + 8 readable bytes.
        if (input.ReadableBytes < (headerLen + header.datalen + 2))
        {
            input.ResetReaderIndex();
            return null;
        }

        // Skips to the CRC16 position and reads it through the big-endian view. It then rewinds,
        // so the skips below again start from the frame start.
        input.ResetReaderIndex();
        input.SkipBytes(headerLen + header.datalen);
        UInt16 tailTag = input.ReadUnsignedShort();

        input.ResetReaderIndex();

        // The CRC16 covers the header and the body.
        if (tailTag != CRCCheck.GetCRC16(input.Array, input.ArrayOffset + begPos, headerLen + header.datalen))
        {
            Shell.LogError_Game(LogType.Log_GameProc, 0, "crc16 failed, protoid : {0}", header.protoid);
            input.Clear();
            return null;
        }

        int userid_tmp = UserIDConvertor.GetRobotUserID(header.robot.type, header.robot.id);
        int proto_def_cmdid_tmp = RobotProtoIDConvertor.GetProtoDefCmdID(header.protoid);
        RecvProtoEvent ev = new RecvProtoEvent(proto_def_cmdid_tmp, userid_tmp);
        ev.header = header;
        ev.headerType = DecoderSelecType.V1_Decoder;

        // A command id of 0 is treated as unmapped, and the whole buffer is dropped.
        if (proto_def_cmdid_tmp == 0)
        {
            input.Clear();
            return null;
        }

        if (header.pack_type == 1)
        {
            // For pack_type 1, the body's first two bytes are read in machine byte order. The
            // reader then moves past the whole frame, CRC included.
            ev.proto = BitConverter.ToUInt16(input.Array, input.ArrayOffset + begPos + headerLen);
            input.SkipBytes(headerLen + header.datalen + 2);
        }
        else if (header.pack_type == 0)
        {
            object protoStruct = null;
            var type = ProtoDef.GetType(proto_def_cmdid_tmp);
            // With no registered type the proto stays null, but the frame is still consumed and
            // the event returned.
            if (type == null)
            {
                protoStruct = null;
            }
            else
            {
                protoStruct = ProtoManager.BytesToStruct(input.Array, input.ArrayOffset + begPos + headerLen, type);
            }
            input.SkipBytes(headerLen + header.datalen + 2);

            ev.proto = protoStruct;
            ev.header = header;
        }
        else
        {
            Shell.LogError_Game(LogType.Log_Other, 0, "ProtoV1Decoder异常, header.pack_type = {0}", header.pack_type);
            input.Clear();
            return null;
        }

        return ev;
    }

    public static RecvProtoEvent Decode(byte[] input, ref int len, ref ProtoV1Header header, EndPoint senderEndPoint) // udp版
    {
        var headerLen = ProtoManager.GetV1HeaderLen();
        // The datagram must hold at least a header, and len must not exceed the array length.
        if (input == null || len < headerLen || len > input.Length)
            return null;

        // The header goes into the caller's ref parameter here, so the caller receives it even
        // when a later check returns null.
        header = (ProtoV1Header)ProtoManager.BytesToStruct(input, 0, typeof(ProtoV1Header));

        if (header.crc8 != CRCCheck.GetCRC8(input, 0, 3))
        {
            Shell.LogError_Game(LogType.Log_GameProc, 0, "crc8 failed, protoid : {0}", header.protoid);
            return null;
        }

        // A short datagram just returns null; nothing is kept for a retry.
        if (len < (headerLen + header.datalen + 2))
            return null;

        // The CRC16 sits immediately after the body.
        UInt16 tailTag = BitConverter.ToUInt16(input, headerLen + header.datalen);
        if (tailTag != CRCCheck.GetCRC16(input, 0, headerLen + header.datalen))
        {
            Shell.LogError_Game(LogType.Log_GameProc, 0, "crc16 failed, protoid : {0}", header.protoid);
            return null;
        }

        int userid_tmp = UserIDConvertor.GetRobotUserID(header.robot.type, header.robot.id);
        int proto_def_cmdid_tmp = RobotProtoIDConvertor.GetProtoDefCmdID(header.protoid);
        RecvProtoEvent ev = new RecvProtoEvent(proto_def_cmdid_tmp, userid_tmp);
        ev.header = header;
        ev.headerType = DecoderSelecType.V1_Decoder;

        if (proto_def_cmdid_tmp == 0)
        {
            return null;
        }

        if (header.pack_type == 1)
        {
            // For pack_type 1, the 16-bit body value is read right after the header.
            ev.proto = BitConverter.ToUInt16(input, headerLen);
        }
        else if (header.pack_type == 0)
        {
            object protoStruct = null;
            var type = ProtoDef.GetType(proto_def_cmdid_tmp);
            if (type == null)
            {
                protoStruct = null;
            }
            else
            {
                protoStruct = ProtoManager.BytesToStruct(input, headerLen, type);
            }

            ev.proto = protoStruct;
            ev.header = header;
        }
        else
        {
            // Any pack_type other than 0 or 1 is logged and rejected.
            Shell.LogError_Game(LogType.Log_Other, 0, "ProtoV1Decoder异常, header.pack_type = {0}", header.pack_type);
            return null;
        }

        return ev;
    }
}
