/*
 * Drives the running match server from the test side. Each test opens a Referee client, logs
 * robots in over UDP through RobotUdpTests, and moves the game into battle with a GM command. It
 * then sends robot events or further GM commands and checks the outcome in the server's TCP
 * notifies, its UDP replies to the robot, or the shared DataManager and RobotManager state.
 * Disposing the Referee puts the match back to the free stage, so each test starts from the same
 * stage. The "server" collection shares one server, and xUnit runs these tests one after another.
 */
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Xunit;

/// <summary>
/// Logged-in robots in a match: what they report over UDP and what the referee commands change.
/// </summary>
[Collection("server")]
public class RobotMatchTests
{
    /// <summary>
    /// Sends "-battle" and then skips progress acks until one reports the battle stage, so callers
    /// know the game is in battle before they send any events.
    /// </summary>
    static void Battle(Referee referee)
    {
        referee.Gm("-battle");
        Assert.NotNull(referee.Read(ProtoDef.CurGameProgressAck, e => ((CurrentProgress)e.proto).curProgress == ServerProgress.Progress_Battle));
    }

    /// <summary>
    /// Sends the given number of separate fire events from one 17mm shot built once and reused,
    /// spaced 2 ms apart; each shot goes out framed as the given user id.
    /// </summary>
    static void Fire(UdpClient robot, int userid, int shots)
    {
        weapon_fire_event_t shot = new weapon_fire_event_t();
        shot.shooterID = SHOOTER_ID.SHOOTER_1_ID;
        shot.bullet_type = (byte)BULLET_TYPE.BULLET_17mm;
        shot.speed = 15;
        for (int i = 0; i < shots; i++)
        {
            RobotUdpTests.Send(robot, userid, ProtoDef.WeaponFireReq, shot);
            Thread.Sleep(2);
        }
    }

    [Fact]
    public void HitsBringARobotDownAndCreditTheShooterAndTheAssist()
    {
        using Referee referee = new Referee();
        using UdpClient robots = RobotUdpTests.LoggedInRobot(4);
        RobotUdpTests.Login(robots, 1);
        RobotUdpTests.Login(robots, 104);
        Battle(referee);

        on_hit_event_t hit = new on_hit_event_t();
        hit.onHitType = HpChangeType.HIT_BULLET;
        // Hits no shot went before are nobody's; the last two follow a shot of red 1, then of red 4.
        int hits = DataManager.Instance.robots[104].curhp / DataManager.Instance.robots[104].hurtBullet;
        for (int i = 0; i < hits - 2; i++)
        {
            RobotUdpTests.Send(robots, 104, ProtoDef.OnHitReq, hit);
            Thread.Sleep(2);
        }
        // Red 1 fires first and red 4 fires last, so the final, killing hit follows red 4's shot.
        foreach (int shooter in new[] { 1, 4 })
        {
            Fire(robots, shooter, 1);
            RobotUdpTests.Send(robots, 104, ProtoDef.OnHitReq, hit);
        }

        // Reads the first death notify of the test: the killer is the last shooter, red 1 earns
        // the assist and the killer gets none; it is the match's first death, so first blood is
        // set.
        RobotDeathNotify death = (RobotDeathNotify)referee.Read(ProtoDef.RobotDeathNotify).proto;
        Assert.Equal(104, death.robotid_death);
        Assert.Equal(4, death.robotid_killer);
        Assert.True(death.bFirstBlood);
        Assert.Equal(1, DataManager.Instance.robots[1].assistNum);
        Assert.Equal(0, DataManager.Instance.robots[4].assistNum);
    }

    [Fact]
    public void KillDetectionTakesEachWeightFromItsOwnChild()
    {
        // Every weight sits in its own child element of DetectKiller, so a reader that took them
        // all from one element would not yield 2, 3, 4 and 5.
        string path = Path.GetTempFileName();
        File.WriteAllText(path, "<root><DetectKiller waitime=\"1\"><attack atkfore=\"1\" /><attack atkback=\"1\" /><damage dmgfore=\"10\" />"
            + "<damage dmgback=\"1\" /><distance factor=\"1\" /><angle factor=\"1\" /><bullettype factor=\"2\" /><bullet2golf factor=\"3\" />"
            + "<golf2bullet factor=\"4\" /><team factor=\"5\" /></DetectKiller></root>");
        try
        {
            DetectKillerConfig.LoadConfig(path);
            Assert.Equal(new float[] { 2, 3, 4, 5 }, new[] { DetectKillerConfig.BulletTypeFactor, DetectKillerConfig.Bullet2GolfFactor,
                DetectKillerConfig.Golf2BulletFactor, DetectKillerConfig.TeamFactor });
        }
        finally
        {
            // Reloaded in finally so that later tests in the shared server see the standard
            // weights even when the assertion fails.
            DetectKillerConfig.LoadConfig("./Config/Standard/detectKillerConfig.xml");
            File.Delete(path);
        }
    }

    [Fact]
    public void AHitOnADeadRobotChangesNothing()
    {
        using Referee referee = new Referee();
        using UdpClient robots = RobotUdpTests.LoggedInRobot(101);
        RobotUdpTests.Login(robots, 102);
        Battle(referee);
        referee.Gm("-kill 101");
        Assert.Equal(101, ((RobotDeathNotify)referee.Read(ProtoDef.RobotDeathNotify).proto).robotid_death);

        on_hit_event_t hit = new on_hit_event_t();
        hit.onHitType = HpChangeType.HIT_BULLET;
        RobotUdpTests.Send(robots, 101, ProtoDef.OnHitReq, hit);
        RobotUdpTests.Send(robots, 102, ProtoDef.OnHitReq, hit);
        RobotData live = DataManager.Instance.robots[102];
        // The hit on the living robot 102 takes effect, which shows that hits are processed while
        // the hit on the dead 101 is being checked.
        Assert.True(SpinWait.SpinUntil(() => live.curhp < live.fixHp, 3000));
        // A death notify for the first hit would come before the one of this kill.
        referee.Gm("-kill 102");
        Assert.Equal(102, ((RobotDeathNotify)referee.Read(ProtoDef.RobotDeathNotify).proto).robotid_death);
        // After the two hits and the second kill, robot 101 is still at 0 HP.
        Assert.Equal(0, DataManager.Instance.robots[101].curhp);
    }

    [Fact]
    public void OverHeatPastTheLimitCostsHpUntilCooledBelowIt()
    {
        using Referee referee = new Referee();
        using UdpClient robot = RobotUdpTests.LoggedInRobot(2);
        Battle(referee);
        // Its modules report online, as a robot's main control does, so only heat costs HP.
        BuffAndPenaltyTests.ReportStatus(robot, 2, 0, 60);
        RobotData data = DataManager.Instance.robots[2];
        SmallShooterData shooter = data.smallShooters[0];

        // 10 heat a shot: 60 past the limit, under twice the limit.
        Fire(robot, 2, (int)data.fixSmallHeatEnergy / 10 + 6);
        Assert.True(SpinWait.SpinUntil(() => data.curhp < data.fixHp, 3000));
        // Once the heat is back within the limit, HP must hold steady over the next 300 ms.
        Assert.True(SpinWait.SpinUntil(() => shooter.curSmallHeatEnergy <= data.fixSmallHeatEnergy, 5000));
        int hp = data.curhp;
        Thread.Sleep(300);
        Assert.Equal(hp, data.curhp);
        // Each 0.1 s tick costs 0.0004 of max HP per heat past the limit while it cools 2.5 a tick: 60 at most.
        Assert.InRange(hp, data.fixHp - 60, data.fixHp - 1);
    }

    [Fact]
    public void BuffsAreAddedRemovedAndRunOut()
    {
        using Referee referee = new Referee();
        Battle(referee);
        // Robot 5 needs no UDP login here; its buffs are added and removed only through GM
        // commands and are checked by name.
        Robot robot = RobotManager.Instance.robots[5];

        referee.Gm("-addbuff 5 16");
        referee.Gm("-addbuff 5 7");
        Assert.True(SpinWait.SpinUntil(() => robot.CheckBuffExist("飞坡倒计时符") && robot.CheckBuffExist("加速冷却符"), 3000));
        referee.Gm("-rmbuff 5 7");
        Assert.True(SpinWait.SpinUntil(() => !robot.CheckBuffExist("加速冷却符"), 3000));
        // Removing buff 7 leaves buff 16 in place, and buff 16 then expires by itself within 15 s.
        Assert.True(robot.CheckBuffExist("飞坡倒计时符"));
        Assert.True(SpinWait.SpinUntil(() => !robot.CheckBuffExist("飞坡倒计时符"), 15000));
    }

    [Fact]
    public void CoolingBuffCoolsTheShooterFasterUntilItRunsOut()
    {
        using Referee referee = new Referee();
        using UdpClient robot = RobotUdpTests.LoggedInRobot(102);
        Battle(referee);
        RobotData data = DataManager.Instance.robots[102];
        SmallShooterData shooter = data.smallShooters[0];

        referee.Gm("-addbuff 102 14");
        Stopwatch added = Stopwatch.StartNew();
        Assert.True(SpinWait.SpinUntil(() => RobotManager.Instance.robots[102].CheckBuffExist("飞坡加速冷却符3倍"), 3000));
        // 200 heat cools in under 3 s at three times the rate, in 8 s without the buff.
        Fire(robot, 102, 20);
        // At least 150 heat shows that most of the 20 shots registered before cooling is timed.
        Assert.True(SpinWait.SpinUntil(() => shooter.curSmallHeatEnergy >= 150, 3000));
        Assert.True(SpinWait.SpinUntil(() => shooter.curSmallHeatEnergy == 0, 3500));
        // The cooling rate going back to its base value marks the end of the buff, timed from the
        // moment the GM command was sent.
        Assert.True(SpinWait.SpinUntil(() => shooter.curSmallHeatEnergyCoolRate == data.fixSmallHeatEnergyCoolRate, 25000));
        Assert.InRange(added.Elapsed.TotalSeconds, 19, 23);
    }

    [Fact]
    public void RefereeCutsAndRestoresARobotsChassisPower()
    {
        using Referee referee = new Referee();
        using UdpClient robot = RobotUdpTests.LoggedInRobot(3);
        Battle(referee);

        // A "-shock" value of 1 must reach the robot as a power_mode control ack with Power_Off,
        // and a value of 0 as one with Power_On, each within 3 s.
        referee.Gm("-shock 3 1");
        RecvProtoEvent cut = RobotUdpTests.Receive(robot, 3, e => e.id == ProtoDef.RobotControlAck
            && ((CONTROL_CMD_T)e.proto).opt_code == control_opt_code_def.power_mode && ((CONTROL_CMD_T)e.proto).data == (ushort)ControlType.Power_Off, 3000);
        Assert.NotNull(cut);
        referee.Gm("-shock 3 0");
        Assert.NotNull(RobotUdpTests.Receive(robot, 3, e => e.id == ProtoDef.RobotControlAck
            && ((CONTROL_CMD_T)e.proto).opt_code == control_opt_code_def.power_mode && ((CONTROL_CMD_T)e.proto).data == (ushort)ControlType.Power_On, 3000));
    }

    [Fact]
    public void SimulatedHitAndPerformanceUpgradeChangeTheRobot()
    {
        using Referee referee = new Referee();
        using UdpClient robot = RobotUdpTests.LoggedInRobot(103);
        Battle(referee);
        RobotData data = DataManager.Instance.robots[103];
        int hp = data.curhp;

        referee.Gm("-hitsmall 103 1");
        // A simulated small hit lowers HP by exactly one bullet's damage.
        Assert.True(SpinWait.SpinUntil(() => data.curhp == hp - data.hurtBullet, 3000));
        referee.Gm("-performance 103 " + PerformanceConfig.UP_TYPE_HP);
        // An HP upgrade raises hpLevel to 1 and spends one point of the starting performance
        // count.
        Assert.True(SpinWait.SpinUntil(() => data.hpLevel == 1 && data.current_performance_point == PerformanceConfig.BeginCount - 1, 3000));
    }
}
