/*
 * Drives the operator-client side of the server over TCP. ClientFrame marshals a header and a
 * message into one frame, which is written to the client port. ReadUntil then feeds the reply
 * bytes into a shared buffer and decodes them until the wanted proto id appears. The same buffer
 * is passed to each later ReadUntil call, so frames decoded earlier stay consumed. Other test
 * classes reuse both helpers for their own client logins.
 */
using System;
using System.Diagnostics;
using System.Net.Sockets;
using System.Threading;
using DotNetty.Buffers;
using Xunit;

[Collection("server")]
public class ClientLoginTests
{
    /// <summary>
    /// One frame of the client protocol as a client sends it: ProtoClientHeader (0xF1, receiver,
    /// sender = the client's user id, proto id, length) and the marshalled message.
    /// </summary>
    public static byte[] ClientFrame(int userid, int protoid, object proto)
    {
        byte[] body = ProtoManager.StructToBytes(proto);
        ProtoClientHeader header = new ProtoClientHeader();
        header.prefix = 0xF1;
        header.sender_id = (byte)userid;
        header.protoid = (ushort)protoid;
        // datalen counts only the marshalled message, not the header; header fields not set here
        // keep their default values.
        header.datalen = (ushort)body.Length;
        byte[] head = ProtoManager.StructToBytes(header);
        // The frame is the header bytes followed directly by the message bytes.
        byte[] frame = new byte[head.Length + body.Length];
        head.CopyTo(frame, 0);
        body.CopyTo(frame, head.Length);
        return frame;
    }

    /// <summary>
    /// Reads frames from the server with its own decoder until one with protoid arrives.
    /// </summary>
    public static RecvProtoEvent ReadUntil(NetworkStream stream, IByteBuffer buffer, int protoid)
    {
        Stopwatch sw = Stopwatch.StartNew();
        byte[] chunk = new byte[4096];
        while (sw.ElapsedMilliseconds < 5000)
        {
            RecvProtoEvent ev;
            // Bytes already buffered are decoded before any new read. Frames with other ids are
            // dropped here, so a later call on the same buffer can't find them.
            while ((ev = ProtoClientDecoder.Decode(buffer)) != null)
            {
                if (ev.id == protoid)
                    return ev;
            }
            // The 5 s limit is checked only between reads. A read that blocks past the stream's
            // ReadTimeout throws an IOException rather than making this return null.
            int n = stream.Read(chunk, 0, chunk.Length);
            buffer.WriteBytes(chunk, 0, n);
        }
        // No matching frame within about 5 s; callers assert on null.
        return null;
    }

    [Fact]
    public void ClientLogsInOverTcpAndItsHeartbeatIsAnswered()
    {
        using TcpClient client = new TcpClient("127.0.0.1", GateManager.TCP_PORT_CLIENT);
        NetworkStream stream = client.GetStream();
        stream.ReadTimeout = 5000;
        ClientLoginReq req = new ClientLoginReq();
        req.client_name = new byte[16];
        req.user_id = UserID.CLIENT_BLUE1;

        byte[] frame = ClientFrame(UserID.CLIENT_BLUE1, ProtoDef.LoginClientReq, req);
        stream.Write(frame, 0, frame.Length);

        IByteBuffer buffer = Unpooled.Buffer();
        RecvProtoEvent ack = ReadUntil(stream, buffer, ProtoDef.LoginClientAck);
        Assert.NotNull(ack);
        Assert.Equal(0u, ((ClientLoginAck)ack.proto).result);
        // the operators of both teams get the upgrade table
        RecvProtoEvent table = ReadUntil(stream, buffer, ProtoDef.PerformanceSync);
        Assert.NotNull(table);
        Assert.Equal(PerformanceConfig.Hero[1].hp, ((PerformanceSync)table.proto).hero[1].hp);

        ClientHeartBeatData beat = new ClientHeartBeatData();
        beat.clientid = UserID.CLIENT_BLUE1;
        frame = ClientFrame(UserID.CLIENT_BLUE1, ProtoDef.ClientHeartBeat, beat);
        stream.Write(frame, 0, frame.Length);
        RecvProtoEvent answer = ReadUntil(stream, buffer, ProtoDef.ClientHeartBeatAck);
        Assert.NotNull(answer);
        Assert.Equal((byte)UserID.CLIENT_BLUE1, ((ClientHeartBeatDataAck)answer.proto).clientid);
    }

    [Fact]
    public void ClientLoggingInAfterARobotGetsItsTypeAndMaxHp()
    {
        using UdpClient robot = RobotUdpTests.LoggedInRobot(3);
        RobotData data = DataManager.Instance.robots[3];
        // the robot's login sends its base data to the clients logged in then; this one comes later
        Assert.True(SpinWait.SpinUntil(() => data.m_robotStateMachine.CONNCETSTATE, 3000));
        Thread.Sleep(200);

        using Referee client = new Referee();
        RecvProtoEvent sync = client.Read(ProtoDef.ServerBaseSyncAck);
        Assert.NotNull(sync);
        // robotsBaseSyncData is indexed by robot index, not user id, so id 3 is converted first.
        RobotBaseDataSync robot3 = ((ServerBaseSync)sync.proto).robotsBaseSyncData[UserIDConvertor.GetRobotIndexByID(3)];
        Assert.Equal(RobotType.INFANTRY, robot3.type);
        Assert.True(robot3.fixHp > 0);
        Assert.Equal(data.fixHp, robot3.fixHp);
    }
}
