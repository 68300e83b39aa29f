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
