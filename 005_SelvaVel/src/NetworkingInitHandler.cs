/*
 * Sets up the gate's listeners with DotNetty: a TCP server for clients, and two UDP channels, one
 * for robots and one for clients. Each listener gets its own event loop group, and a handler is
 * appended to each pipeline. InitNetworking binds them in order and blocks on each bind. A failed
 * bind is only printed, so the remaining binds still run and the start message is logged either
 * way. Both UDP channels are stored on the GateManager so they can be reached from there.
 */
using System;
using DotNetty.Transport.Bootstrapping;
using DotNetty.Transport.Channels;
using DotNetty.Transport.Channels.Sockets;
using DotNetty.Transport.Channels.Local;
using DotNetty.Buffers;

public class NetworkingInitHandler
{
    public GateManager gate = null;

    public NetworkingInitHandler()
    {
        gate = GateManager.Instance;
    }

    public void InitNetworking()
    {
        InitClientTcp();
        InitRobotUdp();
        InitClientUdp();

        Shell.LogSuc_Game(LogType.Log_GameProc, 0, "Networking Start");
    }

    private void InitClientTcp()
    {
        try
        {
            IEventLoopGroup group = new MultithreadEventLoopGroup();
            ServerBootstrap bootstrap = new ServerBootstrap();
            // TcpNodelay is set as a server-channel option, while the unpooled allocator is set as
            // a child option and so applies to each accepted connection.
            bootstrap
                .Group(group)
                .Channel<TcpServerSocketChannel>()
                .Option(ChannelOption.TcpNodelay, true)
                .ChildOption(ChannelOption.Allocator, UnpooledByteBufferAllocator.Default);

            var initializer = new ActionChannelInitializer<ISocketChannel>(OnClientTcpAccepted);
            bootstrap.ChildHandler(initializer);

            // Wait blocks until the bind on port 15862 finishes; a failed bind is thrown from Wait
            // and ends up in the catch below.
            var bootstrapChannel = bootstrap.BindAsync(15862);
            bootstrapChannel.Wait();
        }
        catch(Exception e)
        {
            Utility.PrintException(e);
        }
    }

    private void InitRobotUdp()
    {
        try
        {
            IEventLoopGroup group = new MultithreadEventLoopGroup();
            Bootstrap bootstrap = new Bootstrap();
            // A single datagram channel on port 62101 serves all robots, so its one
            // RobotUdpHandler, and that handler's receive cache, are shared by every sender.
            bootstrap
                .Group(group)
                .Channel<SocketDatagramChannel>()
                .Option(ChannelOption.SoBroadcast, true)
                .Option(ChannelOption.Allocator, UnpooledByteBufferAllocator.Default)
                .Handler(new ActionChannelInitializer<IChannel>(OnRobotUdpInitComplete));

            var bootstrapChannel = bootstrap.BindAsync(62101);
            bootstrapChannel.Wait();
        }
        catch (Exception e)
        {
            Utility.PrintException(e);
        }
    }

    private void InitClientUdp()
    {
        try
        {
            IEventLoopGroup group = new MultithreadEventLoopGroup();
            Bootstrap bootstrap = new Bootstrap();
            // Same setup as the robot channel but on port 62103, with ClientUdpHandler in the
            // pipeline.
            bootstrap
                .Group(group)
                .Channel<SocketDatagramChannel>()
                .Option(ChannelOption.SoBroadcast, true)
                .Option(ChannelOption.Allocator, UnpooledByteBufferAllocator.Default)
                .Handler(new ActionChannelInitializer<IChannel>(OnClientUdpInitComplete));

            var bootstrapChannel = bootstrap.BindAsync(62103);
            bootstrapChannel.Wait();
        }
        catch (Exception e)
        {
             Utility.PrintException(e);
        }
    }
    
    private void InitSimulatorTcp()
    {
        try
        {
            IEventLoopGroup group = new MultithreadEventLoopGroup();
            ServerBootstrap bootstrap = new ServerBootstrap();
            bootstrap
                .Group(group)
                .Channel<TcpServerSocketChannel>()
                .Option(ChannelOption.TcpNodelay, true);

            var initializer = new ActionChannelInitializer<ISocketChannel>(OnSimulatorTcpAccepted);
            bootstrap.ChildHandler(initializer);

            var bootstrapChannel = bootstrap.BindAsync(15863);
            bootstrapChannel.Wait();
        }
        catch (Exception e)
        {
            Utility.PrintException(e);
        }
    }

    /// <summary>
    /// Runs once per accepted connection, so each client socket gets its own ClientTcpHandler.
    /// </summary>
    private void OnClientTcpAccepted(ISocketChannel channel)
    {
        IChannelPipeline pipeline = channel.Pipeline;

        pipeline.AddLast(new ClientTcpHandler());
        return;
    }

    private void OnRobotUdpInitComplete(IChannel channel)
    {
        // The channel is stored before its handler is added, which makes the robot UDP channel
        // reachable through GateManager.
        gate.m_udpRobot = channel;

        IChannelPipeline pipeline = channel.Pipeline;

        pipeline.AddLast(new RobotUdpHandler());
    }

    private void OnClientUdpInitComplete(IChannel channel)
    {
        // Same pattern as the robot channel: the client UDP channel is kept on GateManager as
        // m_udpClient.
        gate.m_udpClient = channel;
        IChannelPipeline pipeline = channel.Pipeline;

        pipeline.AddLast(new ClientUdpHandler());
    }
    
    private void OnSimulatorTcpAccepted(ISocketChannel channel)
    {
        IChannelPipeline pipeline = channel.Pipeline;

        pipeline.AddLast(new SimulatorTcpHandler());
        return;
    }
}
