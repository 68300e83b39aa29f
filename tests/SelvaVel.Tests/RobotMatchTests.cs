using System.Net.Sockets;
using System.Threading;
using Xunit;

/// <summary>
/// Logged-in robots in a match: what they report over UDP and what the referee commands change.
/// </summary>
[Collection("server")]
public class RobotMatchTests
{
    static void Battle(Referee referee)
    {
        referee.Gm("-battle");
        Assert.NotNull(referee.Read(ProtoDef.CurGameProgressAck, e => ((CurrentProgress)e.proto).curProgress == ServerProgress.Progress_Battle));
    }

    [Fact]
    public void HitsBringARobotDownAndCreditTheShooter()
    {
        using Referee referee = new Referee();
        using UdpClient robots = RobotUdpTests.LoggedInRobot(4);
        RobotUdpTests.Login(robots, 104);
        Battle(referee);

        weapon_fire_event_t shot = new weapon_fire_event_t();
        shot.shooterID = SHOOTER_ID.SHOOTER_1_ID;
        shot.bullet_type = (byte)BULLET_TYPE.BULLET_17mm;
        shot.speed = 15;
        on_hit_event_t hit = new on_hit_event_t();
        hit.onHitType = HpChangeType.HIT_BULLET;
        int hits = DataManager.Instance.robots[104].curhp / DataManager.Instance.robots[104].hurtBullet;
        for (int i = 0; i < hits; i++)
        {
            RobotUdpTests.Send(robots, 4, ProtoDef.WeaponFireReq, shot);
            RobotUdpTests.Send(robots, 104, ProtoDef.OnHitReq, hit);
            Thread.Sleep(2);
        }

        RobotDeathNotify death = (RobotDeathNotify)referee.Read(ProtoDef.RobotDeathNotify).proto;
        Assert.Equal(104, death.robotid_death);
        Assert.Equal(4, death.robotid_killer);
        Assert.True(death.bFirstBlood);
    }

    [Fact]
    public void BuffsAreAddedRemovedAndRunOut()
    {
        using Referee referee = new Referee();
        Battle(referee);
        Robot robot = RobotManager.Instance.robots[5];

        referee.Gm("-addbuff 5 16");
        referee.Gm("-addbuff 5 7");
        Assert.True(SpinWait.SpinUntil(() => robot.CheckBuffExist("飞坡倒计时符") && robot.CheckBuffExist("加速冷却符"), 3000));
        referee.Gm("-rmbuff 5 7");
        Assert.True(SpinWait.SpinUntil(() => !robot.CheckBuffExist("加速冷却符"), 3000));
        Assert.True(robot.CheckBuffExist("飞坡倒计时符"));
        Assert.True(SpinWait.SpinUntil(() => !robot.CheckBuffExist("飞坡倒计时符"), 15000));
    }

    [Fact]
    public void RefereeCutsAndRestoresARobotsChassisPower()
    {
        using Referee referee = new Referee();
        using UdpClient robot = RobotUdpTests.LoggedInRobot(3);
        Battle(referee);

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
        Assert.True(SpinWait.SpinUntil(() => data.curhp == hp - data.hurtBullet, 3000));
        referee.Gm("-performance 103 " + PerformanceConfig.UP_TYPE_HP);
        Assert.True(SpinWait.SpinUntil(() => data.hpLevel == 1 && data.current_performance_point == PerformanceConfig.BeginCount - 1, 3000));
    }
}
