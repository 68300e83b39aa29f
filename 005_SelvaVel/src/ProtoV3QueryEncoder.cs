/*
 * Turns a SendProtoEvent into a framed V3 robot packet: the payload struct is serialized, and a
 * fixed header is filled with broadcast robot and receiver fields, the data length and the mapped
 * command ID. The header carries its own CRC8, and both parts go into a little-endian buffer
 * followed by a CRC16 over header and payload, so the wire layout is header, payload, then two CRC
 * bytes.
 */
using System;

using DotNetty.Buffers;
using DotNetty.Common.Internal.Logging;
using DotNetty.Transport.Channels;


/// <summary>
/// 编码器
/// </summary>
public static class ProtoV3QueryEncoder
{
    /// <summary>
    /// 编码
    /// </summary>
    /// <param name="ev"></param>
    public static IByteBuffer Encode(SendProtoEvent ev)
    {
        if (ev == null)
            return null;
        IByteBuffer output = Unpooled.Buffer();
        byte[] header = null;

        byte[] dataBuf = ProtoManager.StructToBytes(ev.proto);

        //————————————机器人协议头部——————————
        int headLen = ProtoManager.GetV3HeaderLen();
        int dataLen = 0;
        if (dataBuf != null)
        {
            dataLen = dataBuf.Length;
        }
        ProtoV3Header hdr = new ProtoV3Header();

        hdr.flag = 0x5A;               //固定值 90
        hdr.datalen = (ushort)dataLen;           //数据长度
        hdr.seqnum = 0;   //包序号
        hdr.robot.type = 0xff;
        hdr.robot.id = 0xff;

        hdr.receiver.type = 0xff;                   //接收者类型(0xff)
        hdr.receiver.id = 0xff;                     //接收者身份(0xff)
        hdr.sender.type = 128;                     //发送者类型
        hdr.sender.id = 0;                   //发送者身份

        // The event's protocol ID is translated to a robot command ID rather than sent as is.
        hdr.protoid = (ushort)RobotProtoIDConvertor.GetRobotCmdID(ev.protoid);                  //协议 命令ID
        hdr.crc8 = 0x00;               //校检和，header 的crc8
        //————————————机器人协议头部——————————

        header = ProtoManager.StructToBytes(hdr);

        // The CRC8 is computed over every header byte except the last and stored in that last
        // byte, which relies on crc8 being the final field of the serialized header.
        header[headLen - 1] = CRCCheck.GetCRC8(header, 0, headLen - 1);


        // Little-endian order makes WriteUnsignedShort put the CRC16 low byte first.
        output = output.WithOrder(ByteOrder.LittleEndian);
        int beginIndex = output.WriterIndex;
        if (header != null) output.WriteBytes(header);
        if (dataBuf != null) output.WriteBytes(dataBuf);

        //计算CRC16

        ushort pkgcrc16 = CRCCheck.GetCRC16(output.Array, output.ArrayOffset + beginIndex, headLen + dataLen);
        output.WriteUnsignedShort(pkgcrc16);


        return output;
    }
}
