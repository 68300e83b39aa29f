/*
 * Logs a UDP viewer in on the client port with a ServerLog id, then expects three things: a login
 * ack with result 0, a ServerLogNotify line mentioning that login, and a heartbeat ack.
 * ReceiveUntil decodes each reply with the client decoder and skips frames until one matches.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using DotNetty.Buffers;
using Xunit;

/// <summary>
/// A log viewer on UDP 62103: it logs in with a ServerLog id, keeps alive with heartbeats and
/// receives the server's log lines.
/// </summary>
[Collection("server")]
public class LogViewerTests
{
    static RecvProtoEvent ReceiveUntil(UdpClient viewer, System.Func<RecvProtoEvent, bool> match)
    {
        Stopwatch sw = Stopwatch.StartNew();
        // The socket timeout and the loop limit are both 5 s. If nothing arrives, Receive throws a
        // SocketException rather than returning. So null is returned only when frames keep
        // arriving for 5 s and none of them match.
        viewer.Client.ReceiveTimeout = 5000;
        while (sw.ElapsedMilliseconds < 5000)
        {
            IPEndPoint from = null;
            RecvProtoEvent ev = ProtoClientDecoder.Decode(Unpooled.WrappedBuffer(viewer.Receive(ref from)));
            if (ev != null && match(ev))
                return ev;
        }
        return null;
    }

    [Fact]
    public void LogViewerLogsInKeepsAliveAndReceivesTheLog()
    {
        using UdpClient viewer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        IPEndPoint server = new IPEndPoint(IPAddress.Loopback, GateManager.UDP_PORT_CLIENT);
        ClientLoginReq req = new ClientLoginReq();
        req.client_name = new byte[16];
        byte[] login = ClientLoginTests.ClientFrame(UserID.ServerLog1, ProtoDef.LoginClientReq, req);
        viewer.Send(login, login.Length, server);

        RecvProtoEvent ack = ReceiveUntil(viewer, e => e.id == ProtoDef.LoginClientAck);
        Assert.Equal(0u, ((ClientLoginAck)ack.proto).result);
        // The server logs the login, and the line reaches the viewer.
        RecvProtoEvent line = ReceiveUntil(viewer, e => e.id == ProtoDef.ServerLogNotify
            && Encoding.UTF8.GetString(((ServerLogNotify)e.proto).log).Contains("client_login  userid : " + UserID.ServerLog1));
        Assert.NotNull(line);

        // The heartbeat carries the viewer's id both in its body and in the frame header.
        ClientHeartBeatData beat = new ClientHeartBeatData();
        beat.clientid = UserID.ServerLog1;
        byte[] frame = ClientLoginTests.ClientFrame(UserID.ServerLog1, ProtoDef.ClientHeartBeat, beat);
        viewer.Send(frame, frame.Length, server);
        Assert.NotNull(ReceiveUntil(viewer, e => e.id == ProtoDef.ClientHeartBeatAck));
    }
}
