/*
 * Builds V1 frames. Encode wraps a send event's struct payload, and ACKEncode answers a received
 * frame with that frame's sequence number as its body. Both fill a header with start byte 90,
 * version 1 and sender type 128. They compute a CRC8 over the first 3 header bytes, then append
 * the payload and a CRC16 over header plus payload, which is the layout ProtoV1Decoder checks.
 */
using System;
using DotNetty.Buffers;

public static class ProtoV1Encoder
{
    public static IByteBuffer Encode(SendProtoEvent ev, ref UInt16 seqNum)
    {
        if (ev == null)
            return null;

        IByteBuffer output = Unpooled.Buffer();
        byte[] headerByteArr = null;

        byte[] protoByteArr = ProtoManager.StructToBytes(ev.proto);

        int headerLen = ProtoManager.GetV1HeaderLen();
        int protoLen = 0;
        // A null serialized payload gives datalen 0 and a frame of header plus CRC16 only.
        if (protoByteArr != null)
        {
            protoLen = protoByteArr.Length;
        }

        ProtoV1Header header = new ProtoV1Header();
        header.flag = 90;
        header.datalen = (UInt16)protoLen;

        header.version = 1;
        if (ev.bUDPReliable)
        {
            // ack_type is set to 1 only for reliable UDP events; otherwise it keeps its default
            // value.
            header.ack_type = 1;
        }

        // A sequence number is drawn per user id and also handed back through seqNum for the
        // caller.
        UInt16 tmp_seqnum = SeqNumManager.Instance.GetSeqNum(ev.userid);
        header.seqnum = tmp_seqnum;
        seqNum = tmp_seqnum;

        // User ids 1 to 11 and 101 to 111 take the robot type from DataManager's robot entry and
        // the id from UserIDConvertor. If that entry is null, both fields keep their default
        // value. Any other user id is converted directly by UserIDConvertor.
        if ((ev.userid >= 1 && ev.userid < 12) || (ev.userid >= 101 && ev.userid < 112))
        {
            // 目前是赛场设备
            if (DataManager.Instance.robots[ev.userid] != null)
            {
                header.robot.type = (byte)DataManager.Instance.robots[ev.userid].type;
                header.robot.id = (byte)UserIDConvertor.GetRobotID(ev.userid);
            }
        }
        else
        {
            UserIDConvertor.GetRobotTypeAndID(
                ev.userid,
                ref header.robot.type,
                ref header.robot.id);
        }

        header.receiver.type = ev.module_type;
        header.receiver.id = ev.module_id;

        header.sender.type = 128;
        header.sender.id = 0;

        header.protoid = (UInt16)RobotProtoIDConvertor.GetRobotCmdID(ev.protoid);

        // The header is serialized twice: first to compute the CRC8 over its first 3 bytes, then
        // again so the bytes include that CRC.
        headerByteArr = ProtoManager.StructToBytes(header);
        header.crc8 = CRCCheck.GetCRC8(headerByteArr, 0, 3);
        headerByteArr = ProtoManager.StructToBytes(header);

        output = output.WithOrder(ByteOrder.LittleEndian);

        int headerPos = output.WriterIndex;

        if (headerByteArr != null) output.WriteBytes(headerByteArr);
        if (protoByteArr != null) output.WriteBytes(protoByteArr);

        // The CRC16 runs over the bytes just written, starting at the header's writer position.
        UInt16 crc16 = CRCCheck.GetCRC16(output.Array, output.ArrayOffset + headerPos, headerLen + protoLen);

        output.WriteUnsignedShort(crc16);

        return output;
    }

    public static IByteBuffer ACKEncode(RecvProtoEvent ev)
    {
        if (ev == null)
            return null;

        ProtoV1Header recvHeader = (ProtoV1Header)ev.header;
        IByteBuffer output = Unpooled.Buffer();

        int headerLen = ProtoManager.GetV1HeaderLen();

        // The ack body is the received sequence number, serialized as a struct.
        byte[] protoByteArr = ProtoManager.StructToBytes(recvHeader.seqnum);

        int protoLen = protoByteArr.Length;

        ProtoV1Header header = new ProtoV1Header();
        header.flag = 90;
        header.datalen = (UInt16)protoLen;

        header.version = 1;
        // pack_type 1 matches the decoder branch that reads the body as a 16-bit value.
        header.pack_type = 1;
        header.ack_type = 0;

        header.seqnum = recvHeader.seqnum;
        header.protoid = recvHeader.protoid;

        header.robot.type = recvHeader.robot.type;
        header.robot.id = recvHeader.robot.id;

        // The receiver is set from the received frame's sender. The protoid, seqnum and robot
        // fields are copied unchanged.
        header.receiver.type = recvHeader.sender.type;
        header.receiver.id = recvHeader.sender.id;
        header.receiver.sub_type = recvHeader.sender.sub_type;

        header.sender.type = 128;
        header.sender.id = 0;

        var headerByteArr = ProtoManager.StructToBytes(header);
        header.crc8 = CRCCheck.GetCRC8(headerByteArr, 0, 3);
        headerByteArr = ProtoManager.StructToBytes(header);

        output = output.WithOrder(ByteOrder.LittleEndian);

        int headerPos = output.WriterIndex;

        if (headerByteArr != null) output.WriteBytes(headerByteArr);

        output.WriteBytes(protoByteArr);

        UInt16 crc16 = CRCCheck.GetCRC16(output.Array, output.ArrayOffset + headerPos, headerLen + protoLen);

        output.WriteUnsignedShort(crc16);

        return output;
    }
}
