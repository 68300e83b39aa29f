/*
 * Builds a V3 frame for a robot. The header holds the flag 0x5A, the payload length, a per-user
 * sequence number, the robot type and id looked up from the user id, the receiver module, the
 * fixed sender 0x80/0x00 and the translated command id. Its last byte is a CRC8 over the bytes
 * before it, and a CRC16 over header and payload follows the payload.
 */
using System;
using DotNetty.Buffers;

public static class ProtoV3Encoder
{
    public static IByteBuffer Encode(SendProtoEvent ev)
    {
        if (ev == null)
            return null;

        IByteBuffer output = Unpooled.Buffer();

        byte[] headerBytes = null;
        byte[] protoBytes = ProtoManager.StructToBytes(ev.proto);

        int headerLen = ProtoManager.GetV3HeaderLen();

        int protoLen = 0;
        if(protoBytes != null)
        {
            protoLen = protoBytes.Length;
        }

        ProtoV3Header header = new ProtoV3Header();
        header.flag = 0x5A;
        header.datalen = (ushort)protoLen;
        header.seqnum = SeqNumManager.Instance.GetSeqNum(ev.userid);

        UserIDConvertor.GetRobotTypeAndID(ev.userid, ref header.robot.type, ref header.robot.id);

        header.receiver.type = ev.module_type;
        header.receiver.id = ev.module_id;
        header.sender.type = 0x80;
        header.sender.id = 0x00;

        header.protoid = (ushort)RobotProtoIDConvertor.GetRobotCmdID(ev.protoid);
        header.crc8 = 0;

        headerBytes = ProtoManager.StructToBytes(header);
        // Overwrites the serialized crc8 field, which therefore has to be the header's last byte.
        headerBytes[headerLen - 1] = CRCCheck.GetCRC8(headerBytes, 0, headerLen - 1);

        output = output.WithOrder(ByteOrder.LittleEndian);

        int offset = output.WriterIndex;
        if (headerBytes != null) output.WriteBytes(headerBytes);
        if (protoBytes != null) output.WriteBytes(protoBytes);

        // offset marks where the header starts in the backing array, so the CRC16 covers exactly
        // the header and the payload.
        ushort check16 = CRCCheck.GetCRC16(output.Array, output.ArrayOffset + offset, headerLen + protoLen);
        output.WriteUnsignedShort(check16);

        return output;
    }
}
