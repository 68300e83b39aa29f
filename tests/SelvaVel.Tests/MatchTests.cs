using System.Net.Sockets;
using System.Text;
using DotNetty.Buffers;
using Xunit;

/// <summary>
/// A referee at a client (the server UI, user 60) runs a match with GM commands over TCP.
/// </summary>
[Collection("server")]
public class MatchTests
{
    class Referee : System.IDisposable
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

    [Fact]
    public void RefereeRunsAMatchToItsResult()
    {
        using Referee referee = new Referee();
        Assert.NotNull(referee.Read(ProtoDef.FirstSyncAck));

        referee.Gm("-battle");
        Assert.NotNull(referee.Read(ProtoDef.CurGameProgressAck, e => ((CurrentProgress)e.proto).curProgress == ServerProgress.Progress_Battle));
        ServerSync sync = (ServerSync)referee.Read(ProtoDef.ServerSyncAck, e => ((ServerSync)e.proto).passTime > 0).proto;
        Assert.True(sync.leftTime < ServerProgressConfig.BattleTime);

        referee.Gm("-win 2");
        ResultDataInfo result = (ResultDataInfo)referee.Read(ProtoDef.ResultDataAck).proto;
        Assert.Equal((byte)Winner.B_Team, result.winner);
        Assert.Equal(7, result.gameOverReasonID);
        Assert.NotNull(referee.Read(ProtoDef.CurGameProgressAck, e => ((CurrentProgress)e.proto).curProgress == ServerProgress.Progress_BattleValidate));
    }

    [Fact]
    public void RobotControlCommandsActAndBadOnesAreRefused()
    {
        using Referee referee = new Referee();
        referee.Gm("-battle");
        referee.Gm("-kill 999");
        referee.Gm("-kill");
        referee.Gm("-kill 3");

        RobotDeathNotify death = (RobotDeathNotify)referee.Read(ProtoDef.RobotDeathNotify).proto;
        Assert.Equal(3, death.robotid_death);
        Assert.Equal(0, DataManager.Instance.robots[3].curhp);
    }
}
