/*
 * Connects one client TCP connection to the gate's event system. Incoming bytes collect in a
 * per-channel buffer, and ProtoClientDecoder cuts complete frames off its front. Each frame goes
 * to the service that GateManager maps its id to, and a login request also carries the channel. On
 * disconnect or error the buffer is released; a disconnect also drops the channel's session and
 * reports the user to the game service.
 */
using System;
using DotNetty.Transport.Channels;
using DotNetty.Buffers;
using DotNetty.Common.Utilities;

public class ClientTcpHandler : ChannelHandlerAdapter
{
    GateManager gate = null;
    IByteBuffer m_buffer = null;

    public override void ChannelRegistered(IChannelHandlerContext context)
    {
        gate = GateManager.Instance;
        // The buffer is created once per registration, so each connection keeps its own
        // partial-frame bytes across reads.
        m_buffer = Unpooled.Buffer(10240);
    }

    public override void ChannelRead(IChannelHandlerContext context, object message)
    {
        m_buffer.WriteBytes((IByteBuffer)message);
        RecvProtoEvent req = null;
        do
        {
            // Decode returns null when less than one full frame is buffered. That ends the loop
            // and leaves the remainder for the next read.
            req = ProtoClientDecoder.Decode(m_buffer);
            if (req != null)
            {
                // A frame whose protoid has no registered type stops draining for this read.
                if (req.proto == null)
                    break;

                if (req.id == 0)
                {
                    ProtoClientHeader header = req.header as ProtoClientHeader;
                    Shell.LogError_Game(LogType.Log_GameProc, 0, "收到客户端0号协议, Senderid: {0}, Receiverid: {1}, Protoid:{2}, Data长度：{3}, PreFix: {4}", header.sender_id, header.receiver_id, header.protoid, header.datalen, header.prefix);
                }

                if (req.id == ProtoDef.LoginClientReq)
                {
                    ClientLoginReqEvent ev = new ClientLoginReqEvent(req.userid);
                    ev.channel = context.Channel;
                    gate.PostEvent(gate.GetEventServiceID(EventDef.ClientLoginReq), ev);
                }
                else
                {
                    gate.PostEvent(gate.GetEventServiceID(req.id), req);
                }
            } 
                
        }
        while (req != null);

        // The bytes were copied into m_buffer, so the incoming DotNetty buffer's reference is
        // released here.
        DotNetty.Common.Utilities.ReferenceCountUtil.Release(message);
    }

    /// <summary>
    /// 客户端断线时的处理
    /// </summary>
    /// <param name="context"></param>
    public override void ChannelInactive(IChannelHandlerContext context)
    {
        if (m_buffer != null)
        {
            m_buffer.Release();
            m_buffer = null;
        }

        int userid = gate.m_session.RemoveSessionByTcpChannel(context.Channel);
        if (userid != -1)
        {
            ClientStatusNotifyEvent e = new ClientStatusNotifyEvent(userid);
            e.clientID = userid;
            e.status = 2;
            GateManager.Instance.PostEvent(ServiceID.Game, e);
        }

        base.ChannelInactive(context);
    }

    public override void ExceptionCaught(IChannelHandlerContext context, Exception exception)
    {
        if (m_buffer != null)
        {
            m_buffer.Release();
            m_buffer = null;
        }

        Shell.LogError_Game(LogType.Log_GameProc, 0, "{0}\n{1}", exception.Message, exception.StackTrace);
        context.CloseAsync();
    }
}
