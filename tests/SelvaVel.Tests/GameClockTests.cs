using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

/// <summary>
/// The match clock runs from the server's start, before any referee command: clients get their
/// periodic syncs, silent robots go offline, and a real-field game has no simulator devices.
/// </summary>
[Collection("server")]
public class GameClockTests
{
    [Fact]
    public void LoggedInClientReceivesServerSync()
    {
        using Referee client = new Referee();
        // ServerSync goes out every 0.1 s of game time.
        Stopwatch sw = Stopwatch.StartNew();
        for (int i = 0; i < 10; i++)
            Assert.NotNull(client.Read(ProtoDef.ServerSyncAck));
        Assert.True(sw.ElapsedMilliseconds < 2500);
    }

    [Fact]
    public void TeamDataGoesOutWithEachTextCutToItsField()
    {
        using Referee client = new Referee();
        string draw = DataManager.Instance.teamInfo[0].team_draw;
        // a draw label longer than the 8 bytes its field holds
        DataManager.Instance.teamInfo[0].team_draw = "第一组抽签";
        try
        {
            RecvProtoEvent sync = client.Read(ProtoDef.TeamNameAndLogoAck, e => ((TeamNameAndLogos)e.proto).teamsInfo[0].team_draw[0] != 0);
            Assert.NotNull(sync);
            Assert.Equal(Encoding.UTF8.GetBytes("第一组抽签").Take(8), ((TeamNameAndLogos)sync.proto).teamsInfo[0].team_draw);
        }
        finally
        {
            DataManager.Instance.teamInfo[0].team_draw = draw;
        }
    }

    [Fact]
    public void SilentRobotIsReportedOffline()
    {
        using Referee client = new Referee();
        using UdpClient robot = RobotUdpTests.LoggedInRobot(3);
        Assert.NotNull(client.Read(ProtoDef.RobotStatusNotifiy, e => ((RobotStatusNotify)e.proto).robotUserId == 3 && !((RobotStatusNotify)e.proto).connState));
    }

    [Fact]
    public void SupplyStationsReportIsWhatClientsGetAndNoBaseLogsInByItself()
    {
        using Referee client = new Referee();
        using UdpClient station = RobotUdpTests.LoggedInRobot(UserID.ENV_SUPPLY_BLUE1);
        SupplyReport report = new SupplyReport();
        report.box_readyNum = 36;
        RobotUdpTests.Send(station, UserID.ENV_SUPPLY_BLUE1, ProtoDef.SupplyStateReport, report);
        // A sync built before the report reached the game may come first; from the first that carries it on, every one does.
        Assert.NotNull(client.Read(ProtoDef.UpdateSupplyDataSync, e => ((SupplySync)e.proto).supplyId == 3 && ((SupplySync)e.proto).readyBox == 36));
        Stopwatch sw = Stopwatch.StartNew();
        while (sw.ElapsedMilliseconds < 2000)
        {
            SupplySync sync = (SupplySync)client.Read(ProtoDef.UpdateSupplyDataSync, e => ((SupplySync)e.proto).supplyId == 3).proto;
            Assert.Equal(1, sync.connect);
            Assert.Equal(36, sync.readyBox);
        }

        // Bases log in only when their devices do; silent ones are dropped.
        Assert.True(SpinWait.SpinUntil(() => !RobotManager.Instance.robots[10].m_rdata.m_robotStateMachine.CONNCETSTATE
            && !RobotManager.Instance.robots[110].m_rdata.m_robotStateMachine.CONNCETSTATE, 4000));
    }
}
