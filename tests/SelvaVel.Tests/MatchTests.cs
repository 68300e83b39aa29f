/*
 * Drives matches through a Referee over TCP. GM text commands move the game into battle, declare a
 * winner or kill a robot. Each test then reads the server's frames until the expected progress,
 * result or notification appears. Robots and bases log in over UDP through the RobotUdpTests
 * helpers. Disposing the Referee returns the game to the free stage, so the next test starts from
 * there.
 */
using System.Net.Sockets;
using Xunit;

/// <summary>
/// A referee at a client (the server UI, user 60) runs a match with GM commands over TCP.
/// </summary>
[Collection("server")]
public class MatchTests
{
    [Fact]
    public void RefereeRunsAMatchToItsResult()
    {
        using Referee referee = new Referee();
        Assert.NotNull(referee.Read(ProtoDef.FirstSyncAck));

        referee.Gm("-battle");
        Assert.NotNull(referee.Read(ProtoDef.CurGameProgressAck, e => ((CurrentProgress)e.proto).curProgress == ServerProgress.Progress_Battle));
        // Waits for a sync whose passTime is above zero. By then the battle clock has advanced, so
        // leftTime must already be below the configured battle time.
        ServerSync sync = (ServerSync)referee.Read(ProtoDef.ServerSyncAck, e => ((ServerSync)e.proto).passTime > 0).proto;
        Assert.True(sync.leftTime < ServerProgressConfig.BattleTime);

        referee.Gm("-win 2");
        ResultDataInfo result = (ResultDataInfo)referee.Read(ProtoDef.ResultDataAck).proto;
        Assert.Equal((byte)Winner.B_Team, result.winner);
        Assert.Equal(7, result.gameOverReasonID);
        Assert.NotNull(referee.Read(ProtoDef.CurGameProgressAck, e => ((CurrentProgress)e.proto).curProgress == ServerProgress.Progress_BattleValidate));
    }

    [Fact]
    public void DestroyedBaseEndsTheMatchForTheOtherTeam()
    {
        using Referee referee = new Referee();
        using UdpClient bases = RobotUdpTests.LoggedInRobot(10);
        // One socket bound to the fixed robot port logs in both base ids, 10 and 110, so replies
        // for either one come back to it.
        RobotUdpTests.Login(bases, 110);
        referee.Gm("-battle");
        Assert.NotNull(referee.Read(ProtoDef.CurGameProgressAck, e => ((CurrentProgress)e.proto).curProgress == ServerProgress.Progress_Battle));

        referee.Gm("-kill 110");
        ResultDataInfo result = (ResultDataInfo)referee.Read(ProtoDef.ResultDataAck).proto;
        Assert.Equal((byte)Winner.R_Team, result.winner);
        Assert.Equal(1, result.gameOverReasonID);
    }

    [Fact]
    public void RobotControlCommandsActAndBadOnesAreRefused()
    {
        using Referee referee = new Referee();
        using UdpClient robot = RobotUdpTests.LoggedInRobot(105);
        referee.Gm("-battle");
        Assert.NotNull(referee.Read(ProtoDef.CurGameProgressAck, e => ((CurrentProgress)e.proto).curProgress == ServerProgress.Progress_Battle));
        RobotData data = DataManager.Instance.robots[105];
        int hp = data.curhp;
        // An id with no robot and a command with no id must both leave robot 105's hp unchanged.
        referee.Gm("-kill 999");
        referee.Gm("-kill");
        // A command answered to the clients marks that the ones before it are done.
        referee.Gm("-queryclient");
        Assert.NotNull(referee.Read(ProtoDef.ClientVersionQuery));
        Assert.True(hp > 0 && data.curhp == hp);

        referee.Gm("-kill 105");
        Assert.NotNull(referee.Read(ProtoDef.RobotStatusNotifiy, e => ((RobotStatusNotify)e.proto).robotUserId == 105
            && !((RobotStatusNotify)e.proto).survivalState && ((RobotStatusNotify)e.proto).deathSubState == (int)RobotSubStateInDeath.DEATHBYSERVER));
        RobotDeathNotify death = (RobotDeathNotify)referee.Read(ProtoDef.RobotDeathNotify).proto;
        Assert.Equal(105, death.robotid_death);
        // The server sync holds robots by slot, so the id is converted to its index before that
        // robot's hp is checked.
        Assert.NotNull(referee.Read(ProtoDef.ServerSyncAck, e => ((ServerSync)e.proto).robotsSyncData[UserIDConvertor.GetRobotIndexByID(105)].curhp == 0));

        // A robot the server killed is not revived.
        referee.Gm("-resurgence 105");
        // A second -queryclient round trip marks that -resurgence has been handled before hp is
        // read.
        referee.Gm("-queryclient");
        Assert.NotNull(referee.Read(ProtoDef.ClientVersionQuery));
        Assert.Equal(0, DataManager.Instance.robots[105].curhp);
    }
}
