/*
 * Each test logs in a device or robot over UDP through RobotUdpTests, opens a Referee to send GM
 * commands, sends frames, then polls the server's singletons (SupplyManager, DataManager,
 * RobotManager, EnvManager) with SpinWait until the expected state appears or a timeout fails the
 * assertion. Tests that check zones, buffs or HP first go through Battle, because those checks are
 * made only once the battle stage has begun.
 */
using System.Collections.Generic;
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
    /// <summary>
    /// Waits for the progress ack as well as the robot's survival state, so that a card sent right
    /// after this returns is read while the robot is alive.
    /// </summary>
    static void Battle(Referee referee, int robotid)
    {
        referee.Gm("-battle");
        Assert.NotNull(referee.Read(ProtoDef.CurGameProgressAck, e => ((CurrentProgress)e.proto).curProgress == ServerProgress.Progress_Battle));
        // The robot's state machine marks it alive on the first update after the battle starts.
        Assert.True(SpinWait.SpinUntil(() => RobotManager.Instance.robots[robotid].m_rdata.m_robotStateMachine.SURVIVALSTATE, 3000));
    }

    /// <summary>
    /// The card's sender is whatever robotid is passed, so one socket can report cards for several
    /// logged-in ids, as the rune and healing tests do.
    /// </summary>
    static void SendCard(UdpClient robot, int robotid, RfidAttribute attribute, RfidArea area)
    {
        RobotRfidData2020 card = new RobotRfidData2020();
        card.type = (byte)RfidType.Official;
        card.attribute = (byte)attribute;
        card.area = (byte)area;
        RobotUdpTests.Send(robot, robotid, ProtoDef.RfidReq, card);
    }

    [Fact]
    public void SupplyStationLoadsOnTheRefereesOrderAndReleasesARobotsBullets()
    {
        using Referee referee = new Referee();
        using UdpClient station = RobotUdpTests.LoggedInRobot(UserID.ENV_SUPPLY_RED1);
        // The supply entry whose readyBox and freedBox are polled below after each report from the
        // station.
        SupplyEnv env = SupplyManager.Instance.supplyArr[1];
        SupplyReport report = new SupplyReport();

        referee.Gm("-supplyreload 1 1");
        RecvProtoEvent order = RobotUdpTests.Receive(station, UserID.ENV_SUPPLY_RED1, e => e.id == ProtoDef.SupplyReloadReq, 3000);
        Assert.NotNull(order);
        Assert.Equal(1, ((SupplyReloadReq)order.proto).reloadEnable);
        // The server learns the loaded count only from the station's own report; the order alone
        // leaves readyBox unchanged.
        report.box_readyNum = 36;
        RobotUdpTests.Send(station, UserID.ENV_SUPPLY_RED1, ProtoDef.SupplyStateReport, report);
        Assert.True(SpinWait.SpinUntil(() => env.readyBox == 36, 3000));

        // Read before the release so the check below can require a rise of exactly 50.
        int had = DataManager.Instance.robots[6].hadBullet;
        // 50 rounds for robot 6 from station 1 become one box (boxFreedNum 1) in the order sent to
        // the station.
        referee.Gm("-supplyfreed 1 6 50");
        RecvProtoEvent freed = RobotUdpTests.Receive(station, UserID.ENV_SUPPLY_RED1, e => e.id == ProtoDef.SupplyFreedReq, 3000);
        Assert.NotNull(freed);
        Assert.Equal(1, ((SupplyFreedReq)freed.proto).boxFreedNum);
        Assert.True(SpinWait.SpinUntil(() => DataManager.Instance.robots[6].hadBullet == had + 50, 3000));
        // The same report object is sent again, so readyNum is still 36 and only freedNum changes.
        report.box_freedNum = 1;
        RobotUdpTests.Send(station, UserID.ENV_SUPPLY_RED1, ProtoDef.SupplyStateReport, report);
        Assert.True(SpinWait.SpinUntil(() => env.freedBox == 1, 3000));
    }

    [Fact]
    public void RfidCardPutsTheRobotInAZoneAndItsBuffFollows()
    {
        using Referee referee = new Referee();
        using UdpClient robot = RobotUdpTests.LoggedInRobot(4);
        Battle(referee, 4);

        // A red upland-point card is expected to give robot 4 the five-fold cooling buff.
        SendCard(robot, 4, RfidAttribute.UplandPoint, RfidArea.Red);

        Assert.True(SpinWait.SpinUntil(() => RobotManager.Instance.robots[4].CheckBuffExist("加速冷却符5倍"), 3000));
    }

    [Fact]
    public void EnergyRuneHitInItsLightOrderGivesTheTeamItsBuff()
    {
        using Referee referee = new Referee();
        using UdpClient devices = RobotUdpTests.LoggedInRobot(105);
        // One socket is logged in both as robot 105 and as the rune device, so it sends the cards
        // and the armour hits.
        RobotUdpTests.Login(devices, UserID.ENV_MAINBUFF2);
        Battle(referee, 105);
        // The rune's RFID must be active before the referee starts the rune.
        SendCard(devices, 105, RfidAttribute.Rune, RfidArea.Blue);
        Assert.True(SpinWait.SpinUntil(() => EnvManager.Instance.AttackEnergyRune2.bRFIDInActive, 3000));

        referee.Gm("-rune 2 4");
        HashSet<int> hit = new HashSet<int>();
        while (hit.Count < 5)
        {
            // The armor to hit next is the one lit waiting (effect 2) and not yet hit.
            int target = -1;
            // target is set inside the predicate: FindIndex gives -1 when no armour is lit with
            // effect 2, and a frame lighting an armour already hit is skipped.
            RecvProtoEvent lights = RobotUdpTests.Receive(devices, UserID.ENV_MAINBUFF2, e => e.id == ProtoDef.Energy2019SetArmLight
                && (target = System.Array.FindIndex(((energy_set_arm_light)e.proto).lights, (l) => l.effect == 2)) >= 0 && !hit.Contains(target), 3000);
            Assert.NotNull(lights);
            hit.Add(target);
            // A shooter takes a moment to aim; the lit armor waits for it.
            Thread.Sleep(100);
            SendCard(devices, 105, RfidAttribute.Rune, RfidArea.Blue);
            energy_armor_hit_upload_t armor = new energy_armor_hit_upload_t();
            armor.armor_id = (byte)target;
            armor.hit_type = 1;
            RobotUdpTests.Send(devices, UserID.ENV_MAINBUFF2, ProtoDef.Energy2019ArmorHitUpload, armor);
        }

        // The buff is checked on 105 and on 101 to show it reaches the team, not only the robot
        // that hit.
        Assert.True(SpinWait.SpinUntil(() => RobotManager.Instance.robots[105].CheckBuffExist("小能量正符") && RobotManager.Instance.robots[101].CheckBuffExist("小能量正符"), 3000));
    }

    [Fact]
    public void HealingPointRaisesHpOfItsOwnTeamOnly()
    {
        using Referee referee = new Referee();
        using UdpClient robot = RobotUdpTests.LoggedInRobot(101);
        // The same socket also logs in as 103, the robot that later leaves the point.
        RobotUdpTests.Login(robot, 103);
        Battle(referee, 101);
        RobotData data = DataManager.Instance.robots[101];
        // HP is lowered first so that any healing shows as a rise.
        referee.Gm("-hitsmall 101 1");
        Assert.True(SpinWait.SpinUntil(() => data.curhp < data.fixHp, 3000));
        int hp = data.curhp;

        SendCard(robot, 101, RfidAttribute.HomeP, RfidArea.Red);
        // A red-area card leaves 101's HP unchanged for a full second, while the blue-area card
        // below raises it.
        Assert.False(SpinWait.SpinUntil(() => data.curhp != hp, 1000));
        SendCard(robot, 101, RfidAttribute.HomeP, RfidArea.Blue);
        Assert.True(SpinWait.SpinUntil(() => data.curhp > hp, 3000));

        // Robot 103 joins 101 on the point, then leaves it while 101 stays: its buff goes 2 s
        // after its last read.
        SendCard(robot, 103, RfidAttribute.HomeP, RfidArea.Blue);
        Assert.True(SpinWait.SpinUntil(() => RobotManager.Instance.robots[103].CheckBuffExist("补血点回血符"), 3000));
        // 15 rounds of 200 ms last 3 s, past the 2 s limit; only 101 keeps reading the card, so
        // only 103's buff should lapse.
        for (int i = 0; i < 15; i++)
        {
            SendCard(robot, 101, RfidAttribute.HomeP, RfidArea.Blue);
            BuffAndPenaltyTests.ReportStatus(robot, 101, 0, 60);
            BuffAndPenaltyTests.ReportStatus(robot, 103, 0, 60);
            Thread.Sleep(200);
        }
        Assert.False(RobotManager.Instance.robots[103].CheckBuffExist("补血点回血符"));
        Assert.True(RobotManager.Instance.robots[101].CheckBuffExist("补血点回血符"));
    }
}
