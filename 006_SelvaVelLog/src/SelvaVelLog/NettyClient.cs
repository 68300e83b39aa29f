/*
 * Sets up the UDP socket the log viewer uses to talk to the server, using DotNetty with a single
 * event-loop thread. When the channel becomes active, its handler posts a UDPConnectEvent carrying
 * the channel. Every datagram received is decoded into RecvProtoEvents, and both kinds of event go
 * to the main-thread loop rather than being handled on the network thread.
 */
using System;
using System.Threading.Tasks;
using DotNetty.Buffers;
using DotNetty.Common.Utilities;
using DotNetty.Transport.Bootstrapping;
using DotNetty.Transport.Channels;
using DotNetty.Transport.Channels.Sockets;

namespace SelvaVelLog
{
    /// <summary>
    /// 与服务器通信的UDP: 本地62102端口; 发往服务器(serverip:62103)由MainWindow.SendProto指定地址
    /// 绑定好后发UDPConnectEvent(带channel), 收到的协议解成RecvProtoEvent, 都交给界面线程的事件循环
    /// </summary>
    public static class NettyClient
    {
        public const int LocalPort = 62102;

        private static IEventLoopGroup m_group;

        public static void RunUDPClient()
        {
            m_group = new MultithreadEventLoopGroup(1);
            Bootstrap bootstrap = new Bootstrap();
            bootstrap
                .Group(m_group)
                .Channel<SocketDatagramChannel>()
                .Option(ChannelOption.Allocator, UnpooledByteBufferAllocator.Default)
                .Handler(new ActionChannelInitializer<IChannel>(channel =>
                {
                    channel.Pipeline.AddLast(new UdpClientHandler());
                }));

            // The bind runs asynchronously and only a failure is observed; it is logged and not
            // retried.
            bootstrap.BindAsync(LocalPort).ContinueWith(t =>
            {
                Shell.LogError(string.Format("udp bind {0} failed : {1}", LocalPort, t.Exception.GetBaseException().Message));
            }, TaskContinuationOptions.OnlyOnFaulted);
        }
    }

    public class UdpClientHandler : ChannelHandlerAdapter
    {
        public override void ChannelActive(IChannelHandlerContext context)
        {
            UDPConnectEvent ev = new UDPConnectEvent();
            ev.channel = context.Channel;
            MainThreadMsgCenter.Instance.m_loop.PostEvent(ev);
            base.ChannelActive(context);
        }

        public override void ChannelRead(IChannelHandlerContext context, object message)
        {
            DatagramPacket packet = message as DatagramPacket;
            if (packet != null)
            {
                //一个报文里可能有多个协议
                RecvProtoEvent ev;
                // Decode is called on the same buffer until it returns null, so each protocol
                // packed into the datagram becomes its own event.
                while ((ev = ProtoClientDecoder.Decode(packet.Content)) != null)
                    MainThreadMsgCenter.Instance.m_loop.PostEvent(ev);
            }
            // Released for every message, packet or not, because this handler consumes it and
            // passes nothing down the pipeline.
            ReferenceCountUtil.Release(message);
        }

        public override void ExceptionCaught(IChannelHandlerContext context, Exception exception)
        {
            // Errors are only logged here; nothing is closed.
            Shell.LogError(exception.Message);
        }
    }
}
