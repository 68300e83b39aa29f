using System.Net.Sockets;
using System.Text;
using DotNetty.Buffers;

/// <summary>
/// A referee at a client (the server UI, user 60): logs in over TCP, sends GM commands and reads
/// the server's frames; at the end it puts the match back to the free stage.
/// </summary>
public class Referee : System.IDisposable
{
    TcpClient m_client = new TcpClient("127.0.0.1", GateManager.TCP_PORT_CLIENT);
    IByteBuffer m_buffer = Unpooled.Buffer();
    NetworkStream m_stream;

    public Referee()
    {
        m_stream = m_client.GetStream();
        m_stream.ReadTimeout = 5000;
        ClientLoginReq req = new ClientLoginReq();
        req.client_name = new byte[16];
        Send(ProtoDef.LoginClientReq, req);
    }

    public void Send(int protoid, object proto)
    {
        byte[] frame = ClientLoginTests.ClientFrame(UserID.ServerUI, protoid, proto);
        m_stream.Write(frame, 0, frame.Length);
    }

    public void Gm(string command)
    {
        GameMangerCommand gm = new GameMangerCommand();
        gm.cmd = new byte[128];
        gm.len = (byte)Encoding.UTF8.GetBytes(command, 0, command.Length, gm.cmd, 0);
        Send(ProtoDef.GMCommand, gm);
    }

    public RecvProtoEvent Read(int protoid, System.Func<RecvProtoEvent, bool> match = null)
    {
        RecvProtoEvent ev;
        while ((ev = ClientLoginTests.ReadUntil(m_stream, m_buffer, protoid)) != null && match != null && !match(ev))
        {
        }
        return ev;
    }

    public void Dispose()
    {
        Gm("-free");
        Read(ProtoDef.CurGameProgressAck, e => ((CurrentProgress)e.proto).curProgress == ServerProgress.Progress_Free);
        m_client.Dispose();
    }
}
