/*
 * Decodes each datagram on the client UDP channel and posts the resulting event to the gate
 * service registered for its id. Login requests are rewrapped as a ClientLoginReqEvent that
 * carries the sender's endpoint, so a reply can reach the client.
 */
using System;
using DotNetty.Transport.Channels;
using DotNetty.Buffers;
using DotNetty.Transport.Channels.Sockets;
using DotNetty.Common.Utilities;

public class ClientUdpHandler : ChannelHandlerAdapter
{
    GateManager gate = null;

    public override void ChannelRegistered(IChannelHandlerContext context)
    {
        gate = GateManager.Instance;
    }

    public override void ChannelRead(IChannelHandlerContext context, object message)
    {
        var msg = message as DatagramPacket;
        RecvProtoEvent ev = ProtoClientDecoder.Decode(msg.Content);
        if (ev != null)
        {
            if (ev.id == ProtoDef.LoginClientReq)
            {
                ClientLoginReqEvent cle = new ClientLoginReqEvent(ev.userid);
                cle.endpoint = msg.Sender;
                gate.PostEvent(gate.GetEventServiceID(EventDef.ClientLoginReq), cle);
            }
            else
            {
                gate.PostEvent(gate.GetEventServiceID(ev.id), ev);
            }
        }
        // Released whether or not decoding gave an event, because the packet is consumed here and
        // never passed further down the pipeline.
        ReferenceCountUtil.Release(message);
    }

    public override void ExceptionCaught(IChannelHandlerContext context, Exception exception)
    {
        Shell.LogError_Game(LogType.Log_GameProc, 0, "{0}\n{1}", exception.Message, exception.StackTrace);
        // One datagram channel serves every client, so for it an error is only logged; any other
        // channel is closed.
        if (!(context.Channel is IDatagramChannel))
        {
            context.CloseAsync();
        }
    }
}
