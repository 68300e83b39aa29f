/*
 * Talks to the server's robot UDP port the way a robot does. Frames are built with ProtoV1Encoder,
 * and replies are decoded with whichever decoder ProtoDecoderSelection picks and then filtered by
 * userid. LoggedInRobot binds loopback port 60000 and logs one user id in. The other test classes
 * reuse these helpers, while the tests here cover a login, a frame with one byte altered and a
 * reliable message that repeats until it is acknowledged.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using Xunit;

/// <summary>
/// Robots and field devices over UDP 62101, as a robot talks to the server: V1 frames made with the
/// server's own encoder, replies read with its own decoder. Real robots listen on port 60000, where
/// the server sends them everything after the login request.
/// </summary>
[Collection("server")]
public class RobotUdpTests
{
    static readonly IPEndPoint Server = new IPEndPoint(IPAddress.Loopback, GateManager.UDP_PORT_ROBOT);

    public static byte[] RobotFrame(int userid, int protoid, object proto)
    {
        SendProtoEvent ev = new SendProtoEvent(protoid, userid);
        ev.proto = proto;
        // The encoder takes the sequence by ref. A local starting at 0 is passed on every call,
        // and whatever value it ends with is dropped.
        ushort seq = 0;
        var buf = ProtoV1Encoder.Encode(ev, ref seq);
        byte[] frame = new byte[buf.ReadableBytes];
        // Copies the readable bytes, starting at the reader index, into a plain array for
        // UdpClient.Send.
        buf.GetBytes(buf.ReaderIndex, frame);
        return frame;
    }

    /// <summary>
    /// Decoded frames (V1 or V3, as the server's decoder selection picks) for userid until one
    /// matches, or null after timeoutMs.
    /// </summary>
    public static RecvProtoEvent Receive(UdpClient robot, int userid, Func<RecvProtoEvent, bool> match, int timeoutMs)
    {
        Stopwatch sw = Stopwatch.StartNew();
        while (sw.ElapsedMilliseconds < timeoutMs)
        {
            // The socket timeout shrinks to the time left, with a floor of 1 ms, because a
            // ReceiveTimeout of 0 would block forever.
            robot.Client.ReceiveTimeout = Math.Max(1, timeoutMs - (int)sw.ElapsedMilliseconds);
            IPEndPoint from = null;
            byte[] data;
            try { data = robot.Receive(ref from); }
            catch (SocketException) { return null; }
            // len is passed by ref to both the selection and the decoder.
            int len = data.Length;
            RecvProtoEvent ev;
            if (ProtoDecoderSelection.DecoderSelection(data, ref len) == DecoderSelecType.V1_Decoder)
            {
                ProtoV1Header header = null;
                ev = ProtoV1Decoder.Decode(data, ref len, ref header, from);
            }
            else
            {
                ProtoV3Header header = null;
                ev = ProtoV3Decoder.Decode(data, ref len, ref header, from);
            }
            // Frames that fail to decode, and frames for other user ids sharing this socket, are
            // skipped.
            if (ev != null && ev.userid == userid && match(ev))
                return ev;
        }
        return null;
    }

    public static void Send(UdpClient robot, int userid, int protoid, object proto)
    {
        byte[] frame = RobotFrame(userid, protoid, proto);
        robot.Send(frame, frame.Length, Server);
    }

    public static UdpClient LoggedInRobot(int userid)
    {
        // Port 60000 is fixed, so a second socket cannot bind while this one is open; callers
        // dispose it through using.
        UdpClient robot = new UdpClient(new IPEndPoint(IPAddress.Loopback, 60000));
        try
        {
            Login(robot, userid);
        }
        catch
        {
            // Releases the port if the login fails, so later tests can bind it again.
            robot.Dispose();
            throw;
        }
        return robot;
    }

    public static void Login(UdpClient robot, int userid)
    {
        RobotLoginReq req = new RobotLoginReq();
        req.robotIdentifier = 1;
        Send(robot, userid, ProtoDef.RobotLoginReq, req);
        RecvProtoEvent ack = Receive(robot, userid, e => e.id == ProtoDef.RobotLoginAck, 5000);
        Assert.NotNull(ack);
        Assert.Equal(0u, ((RobotLoginAck)ack.proto).result);
    }

    [Fact]
    public void RobotLogsInAndGetsItsAck()
    {
        using UdpClient robot = LoggedInRobot(1);
    }

    [Fact]
    public void FrameWithWrongCrcIsDropped()
    {
        using UdpClient robot = new UdpClient(new IPEndPoint(IPAddress.Loopback, 60000));
        RobotLoginReq req = new RobotLoginReq();
        req.robotIdentifier = 1;
        byte[] frame = RobotFrame(3, ProtoDef.RobotLoginReq, req);
        // Inverts every bit of the third-to-last byte. After that the server must send no login
        // ack within 1.5 s.
        frame[frame.Length - 3] ^= 0xFF;
        robot.Send(frame, frame.Length, Server);

        Assert.Null(Receive(robot, 3, e => e.id == ProtoDef.RobotLoginAck, 1500));
    }

    [Fact]
    public void ReliableMessageIsResentUntilAcked()
    {
        using UdpClient robot = LoggedInRobot(2);
        CONTROL_CMD_T cmd = new CONTROL_CMD_T();
        cmd.data = 0x1234;
        // Posted straight to the gate manager for user 2 as a reliable message.
        GateManager.Instance.PostUDPReliableProto(ProtoDef.RobotControlAck, cmd, 2);
        Func<RecvProtoEvent, bool> ours = e => e.id == ProtoDef.RobotControlAck && ((CONTROL_CMD_T)e.proto).data == 0x1234;

        RecvProtoEvent first = Receive(robot, 2, ours, 3000);
        // With no ack sent yet, the same frame must arrive a second time with the same sequence
        // number.
        RecvProtoEvent again = Receive(robot, 2, ours, 3000);
        Assert.NotNull(first);
        Assert.NotNull(again);
        ushort seq = ((ProtoV1Header)first.header).seqnum;
        Assert.Equal(seq, ((ProtoV1Header)again.header).seqnum);

        // Builds the acknowledgement for the repeated frame with the server's own encoder.
        var ack = ProtoV1Encoder.ACKEncode(again);
        byte[] frame = new byte[ack.ReadableBytes];
        ack.GetBytes(ack.ReaderIndex, frame);
        robot.Send(frame, frame.Length, Server);

        // Once acked, no further copy may arrive within 2.5 s.
        Assert.Null(Receive(robot, 2, ours, 2500));
    }
}
