/*
 * Reassembles and dispatches packets from the robot UDP channel. Each datagram's bytes are
 * appended to a 10240-byte cache. SearchUDPPackage then repeatedly aligns the cache on a start
 * byte of 90, asks ProtoDecoderSelection which protocol version the bytes are, and hands them to
 * the V1 or V3 handler. A successful decode removes the packet's bytes from the front of the cache
 * and posts the event to the gate service for its id; a failed decode drops bytes up to the next
 * start byte.
 */
using System;
using DotNetty.Transport.Channels;
using DotNetty.Common.Utilities;
using DotNetty.Transport.Channels.Sockets;
using DotNetty.Buffers;
using System.Net;
using System.Runtime.InteropServices;

public class RobotUdpHandler : ChannelHandlerAdapter
{
    GateManager gate = null;
    /// <summary>
    /// Holds bytes not yet consumed; m_udpcacheLen counts the valid bytes, starting from index 0.
    /// </summary>
    private byte[] m_udpcache = new byte[10240];
    private int m_udpcacheLen = 0;

    public override void ChannelRegistered(IChannelHandlerContext context)
    {
        gate = GateManager.Instance;
    }

    public override void ChannelRead(IChannelHandlerContext context, object message)
    {
        OnReceiveUDPProto(message);
    }

    private void V3ProtoHandle(byte[] input, int len, EndPoint senderEndPoint)
    {
        ProtoV3Header header = null;
        RecvProtoEvent ev = ProtoV3Decoder.Decode(input, ref len, ref header, senderEndPoint);
        if (ev == null)
        {
            RelocateUDPHeader();
            return;
        }

        // Bytes consumed equal the payload length plus the header size plus 2. For example, a
        // datalen of 10 with an H-byte header removes H + 12 bytes and shifts any remainder to the
        // front.
        int packageLength = header.datalen + Marshal.SizeOf(typeof(ProtoV3Header)) + 2;
        if (m_udpcacheLen == packageLength)
        {
            m_udpcacheLen = 0;
        }
        else
        {
            Array.Copy(m_udpcache, packageLength, m_udpcache, 0, m_udpcacheLen - packageLength);
            m_udpcacheLen -= packageLength;
        }

        if (ev.id == ProtoDef.RobotLoginReq)
        {
            RobotLoginReqEvent rle = new RobotLoginReqEvent(ev.userid);
            RobotLoginReq realEv = ev.proto as RobotLoginReq;
            rle.endPoint = senderEndPoint;
            // The robot type comes from the packet header rather than the login body, and the
            // sender endpoint lets the login handler reply.
            rle.robotType = header.robot.type;
            rle.robotIdentifier = realEv.robotIdentifier;
            rle.robotVersion = realEv.robot_version;

            gate.PostEvent(gate.GetEventServiceID(EventDef.RobotLoginReq), rle);
        }
        else
        {
            gate.PostEvent(gate.GetEventServiceID(ev.id), ev);
        }
    }

    private void V1ProtoHandle(byte[] input, int len, EndPoint senderEndPoint)
    {
        ProtoV1Header header = null;
        RecvProtoEvent ev = ProtoV1Decoder.Decode(input, ref len, ref header, senderEndPoint);
        if (ev == null)
        {
            RelocateUDPHeader();
            return;
        }

        int packageLength = header.datalen + Marshal.SizeOf(typeof(ProtoV1Header)) + 2;
        if (m_udpcacheLen == packageLength)
        {
            m_udpcacheLen = 0;
        }
        else
        {
            Array.Copy(m_udpcache, packageLength, m_udpcache, 0, m_udpcacheLen - packageLength);
            m_udpcacheLen -= packageLength;
        }

        // A pack_type of 1 marks an acknowledgement of a retransmitted packet, and processing
        // stops there. Any other packet posts an ack request when ack_type is 1, then is
        // dispatched as usual.
        if (header.pack_type == 1)
        {
            // 这是重发确认消息
            gate.PostEvent(ServiceID.Gate, new RecvRetransmissionAckEvent(ev));
        }
        else
        {
            if (header.ack_type == 1)
            {
                // 需要对重发包进行确认
                gate.PostEvent(ServiceID.Gate, new SendRetransmissionAckEvent(ev));
            }

            if (ev.id == ProtoDef.RobotLoginReq)
            {
                RobotLoginReqEvent rle = new RobotLoginReqEvent(ev.userid);
                RobotLoginReq realEv = ev.proto as RobotLoginReq;
                rle.endPoint = senderEndPoint;
                rle.robotType = header.robot.type;
                rle.robotIdentifier = realEv.robotIdentifier;
                rle.robotVersion = realEv.robot_version;

                gate.PostEvent(gate.GetEventServiceID(EventDef.RobotLoginReq), rle);
            }
            else
            {
                gate.PostEvent(gate.GetEventServiceID(ev.id), ev);
            }
        }
    }

    public override void ExceptionCaught(IChannelHandlerContext context, Exception exception)
    {
        // Only logs the error; the shared datagram channel stays open.
        Shell.LogError_Game(LogType.Log_GameProc, 0, "{0}\n{1}", exception.Message, exception.StackTrace);
    }

    private bool OnReceiveUDPProto(object message)
    {
        var msg = message as DatagramPacket;

        IByteBuffer tb = msg.Content.WithOrder(DotNetty.Buffers.ByteOrder.BigEndian);
        tb.MarkReaderIndex();
        // A length outside 0 to the cache size is reset before it is used as a copy offset.
        if (m_udpcacheLen < 0 || m_udpcacheLen > m_udpcache.Length)
        {
            m_udpcacheLen = 0;
        }
        // A datagram that cannot fit in the free space is dropped whole; for example, 3000 bytes
        // arriving while 8000 are cached, with only 2240 free.
        if (tb.ReadableBytes > m_udpcache.Length - m_udpcacheLen)
        {
            Shell.LogError_Game(LogType.Log_GameProc, 0, "UDP datagram of {0} bytes does not fit into receive cache, dropped", tb.ReadableBytes);
            ReferenceCountUtil.Release(msg);
            return false;
        }
        Array.Copy(tb.Array, tb.ReaderIndex + tb.ArrayOffset, m_udpcache, m_udpcacheLen, tb.ReadableBytes);
        m_udpcacheLen += tb.ReadableBytes;

        // Reached only when the cache was empty and the datagram carried no bytes.
        if (m_udpcacheLen == 0)
        {
            throw new Exception("OnReceiveProto No Data" + "\n");
        }

        SearchUDPPackage(msg.Sender);

        ReferenceCountUtil.Release(msg);
        return true;
    }

    private void SearchUDPPackage(EndPoint sender)
    {
        while (true)
        {
            // The loop ends only when the cache is empty or too short for a header; otherwise a
            // handler or RelocateUDPHeader removes bytes from the front.
            if (m_udpcacheLen < 0)
                throw new Exception("SearchPackage m_index < 0");
            if (m_udpcacheLen == 0) return;

            if (m_udpcache[0] != 90)
                RelocateUDPHeader();

            DecoderSelecType type;
            type = ProtoDecoderSelection.DecoderSelection(m_udpcache, ref m_udpcacheLen);

            if (type == DecoderSelecType.V1_Decoder)
            {
                // Too few bytes for a header discards the whole cache rather than waiting for the
                // next datagram.
                if (m_udpcacheLen < Marshal.SizeOf(typeof(ProtoV1Header)))
                {
                    m_udpcacheLen = 0;
                    return;
                }
                V1ProtoHandle(m_udpcache, m_udpcacheLen, sender);
            }
            else if (type == DecoderSelecType.V3_Decoder)
            {
                if (m_udpcacheLen < Marshal.SizeOf(typeof(ProtoV3Header)))
                {
                    m_udpcacheLen = 0;
                    return;
                }
                V3ProtoHandle(m_udpcache, m_udpcacheLen, sender);
            }
            else
            {
                RelocateUDPHeader();
            }
        }
    }

    private void RelocateUDPHeader()
    {
        if (m_udpcacheLen <= 0)
        {
            m_udpcacheLen = 0;
            return;
        }

        // Scanning starts at index 1, so the leading byte is always dropped, even when it is 90.
        // For example, [90,3,90,7] with length 4 keeps [90,7]. If no later 90 exists, index
        // reaches the length and the cache empties.
        int index = 1;
        for (; index < m_udpcacheLen; index++)
        {
            if (m_udpcache[index] == 90)
                break;
        }

        Array.Copy(m_udpcache, index, m_udpcache, 0, m_udpcacheLen - index);
        m_udpcacheLen -= index;
    }
}
