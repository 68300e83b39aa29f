using System.Net.Sockets;
using System.Threading;
using Xunit;

/// <summary>
/// Field devices log in over UDP 62101 like robots and the server drives them; robots' RFID card
/// reads put them in field zones.
/// </summary>
[Collection("server")]
public class FieldDeviceTests
{
    [Fact]
    public void SupplyStationLogsInAndGetsTheRefereesReloadOrder()
    {
        using Referee referee = new Referee();
        using UdpClient station = RobotUdpTests.LoggedInRobot(UserID.ENV_SUPPLY_RED1);

        referee.Gm("-supplyreload 1 1");

        RecvProtoEvent order = RobotUdpTests.Receive(station, UserID.ENV_SUPPLY_RED1, e => e.id == ProtoDef.SupplyReloadReq, 3000);
        Assert.NotNull(order);
        Assert.Equal(1, ((SupplyReloadReq)order.proto).reloadEnable);
    }

    [Fact]
    public void RfidCardPutsTheRobotInAZoneAndItsBuffFollows()
    {
        using Referee referee = new Referee();
        using UdpClient robot = RobotUdpTests.LoggedInRobot(4);
        referee.Gm("-battle");
        Assert.NotNull(referee.Read(ProtoDef.CurGameProgressAck, e => ((CurrentProgress)e.proto).curProgress == ServerProgress.Progress_Battle));

        // The robot's state machine marks it alive on the first update after the battle starts.
        Assert.True(SpinWait.SpinUntil(() => RobotManager.Instance.robots[4].m_rdata.m_robotStateMachine.SURVIVALSTATE, 3000));
        RobotRfidData2020 card = new RobotRfidData2020();
        card.type = (byte)RfidType.Official;
        card.attribute = (byte)RfidAttribute.UplandPoint;
        card.area = (byte)RfidArea.Red;
        RobotUdpTests.Send(robot, 4, ProtoDef.RfidReq, card);

        Assert.True(SpinWait.SpinUntil(() => RobotManager.Instance.robots[4].CheckBuffExist("加速冷却符5倍"), 3000));
    }
}
