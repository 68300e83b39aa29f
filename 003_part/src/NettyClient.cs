using System.Collections.Generic;
using System.Net;
using DotNetty.Buffers;
using DotNetty.Codecs;
using DotNetty.Transport.Bootstrapping;
using DotNetty.Transport.Channels;
using DotNetty.Transport.Channels.Sockets;

/// <summary>
/// The UI's TCP link to the match server (its client port). Frames go out as ProtoClientHeader plus
/// the packed message, sent as the server UI; frames coming in are cut by ProtoClientDecoder and
/// posted to ThreadPool.MainLoop. The connection is posted as a ConnectEvent; DataManager logs in.
/// </summary>
public class NettyClient
{
    static MultithreadEventLoopGroup m_group;
    static IChannel m_channel;

    public static void RunTCPClient(string ip, int port)
    {
        m_group = new MultithreadEventLoopGroup(1);
        Bootstrap bootstrap = new Bootstrap();
        bootstrap.Group(m_group)
            .Channel<TcpSocketChannel>()
            .Option(ChannelOption.TcpNodelay, true)
            .Handler(new ActionChannelInitializer<ISocketChannel>(channel =>
            {
                channel.Pipeline.AddLast(new ClientTcpHandler());
            }));
        m_channel = bootstrap.ConnectAsync(new IPEndPoint(IPAddress.Parse(ip), port)).Result;
    }

    public static bool IsConnected()
    {
        return m_channel != null && m_channel.Active;
    }

    /// <summary>
    /// Sends ev.package as message ev.protoid; nothing is sent while not connected.
    /// </summary>
    public static void Send(SendProtoEvent ev)
    {
        if (!IsConnected())
            return;
        byte[] body = ProtoManager.StructToBytes(ev.package);
        ProtoClientHeader header = new ProtoClientHeader();
        header.prefix = 0xF1;
        header.sender_id = (byte)DataManager.ServeruiID;
        header.protoid = (ushort)ev.protoid;
        header.datalen = (ushort)body.Length;
        IByteBuffer buffer = Unpooled.Buffer();
        buffer.WriteBytes(ProtoManager.StructToBytes(header));
        buffer.WriteBytes(body);
        m_channel.WriteAndFlushAsync(buffer);
    }

    /// <summary>
    /// Closes the link; the network thread ends within a second.
    /// </summary>
    public static void Stop()
    {
        if (m_channel != null)
            m_channel.CloseAsync().Wait();
        if (m_group != null)
            m_group.ShutdownGracefullyAsync(System.TimeSpan.FromMilliseconds(100), System.TimeSpan.FromSeconds(1)).Wait();
        m_channel = null;
        m_group = null;
    }

    class ClientTcpHandler : ByteToMessageDecoder
    {
        public override void ChannelActive(IChannelHandlerContext context)
        {
            ConnectEvent ev = new ConnectEvent();
            ev.channel = context.Channel;
            ThreadPool.MainLoop.PostMessage(ev);
            base.ChannelActive(context);
        }

        /// <summary>
        /// One frame per call; the decoder is called again while it consumes bytes.
        /// </summary>
        protected override void Decode(IChannelHandlerContext context, IByteBuffer input, List<object> output)
        {
            RecvProtoEvent ev = ProtoClientDecoder.Decode(input);
            if (ev != null)
                ThreadPool.MainLoop.PostMessage(ev);
        }
    }
}
