using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using DotNetty.Buffers;
using Xunit;

/// <summary>
/// Buffs, penalties, levels and performance with the shipped config: robots report hits, shots,
/// power and their modules over UDP, referees and clients act over TCP.
/// </summary>
[Collection("server")]
public class BuffAndPenaltyTests
{
    static RobotData Battle(Referee referee, UdpClient robot, int robotid)
    {
        // 0.1 s into the free stage the server sets every robot's default performance profile,
        // which rewrites its shooters' cooling; the battle starts after it.
        Thread.Sleep(200);
        referee.Gm("-battle");
        Assert.NotNull(referee.Read(ProtoDef.CurGameProgressAck, e => ((CurrentProgress)e.proto).curProgress == ServerProgress.Progress_Battle));
        // The chosen profiles are re-applied at the battle's next frame (20 ms).
        Thread.Sleep(100);
        RobotData data = DataManager.Instance.robots[robotid];
        Assert.True(SpinWait.SpinUntil(() => data.m_robotStateMachine.SURVIVALSTATE, 3000));
        ReportStatus(robot, robotid, 0, 60);
        Assert.True(SpinWait.SpinUntil(() => data.amorOnline[0] && data.cachePower == 60, 3000));
        return data;
    }

    /// <summary>
    /// A robot's status report as its main control sends it: its chassis power and buffer, every
    /// module online (0) unless offlineArmor names one armour reported offline (255), and whether
    /// its chassis is powered (1) or cut (0).
    /// </summary>
    public static void ReportStatus(UdpClient robot, int robotid, float chassisPower, float powerBuffer, int offlineArmor = -1, byte chassis = 0)
    {
        pkg_robot_status_t report = new pkg_robot_status_t();
        report.status.rssi = 100;
        report.status.chassisPower = chassisPower;
        report.status.powerBuffer = powerBuffer;
        report.status.status.reserved = new byte[2];
        if (offlineArmor == 0)
            report.status.status.armor0 = 255;
        report.status.powerState.chassis = chassis;
        RobotUdpTests.Send(robot, robotid, ProtoDef.RobotStatusReq, report);
    }

    static void Hit(Referee referee, UdpClient robot, int robotid)
    {
        on_hit_event_t hit = new on_hit_event_t();
        hit.onHitType = HpChangeType.HIT_BULLET;
        RobotUdpTests.Send(robot, robotid, ProtoDef.OnHitReq, hit);
        Assert.NotNull(referee.Read(ProtoDef.HitNotify, e => ((HitNotify)e.proto).robotId == robotid));
    }

    [Fact]
    public void DefenceBuffLowersAHitByItsShareAndInvincibilityCancelsIt()
    {
        using Referee referee = new Referee();
        using UdpClient robot = RobotUdpTests.LoggedInRobot(105);
        RobotData data = Battle(referee, robot, 105);
        Robot r = RobotManager.Instance.robots[105];

        referee.Gm("-addbuff 105 28");
        Assert.True(SpinWait.SpinUntil(() => r.CheckBuffExist("防御符50"), 3000));
        Hit(referee, robot, 105);
        Assert.Equal(data.fixHp - data.hurtBullet / 2, data.curhp);

        referee.Gm("-addbuff 105 9");
        Assert.True(SpinWait.SpinUntil(() => r.CheckBuffExist("无敌符"), 3000));
        Hit(referee, robot, 105);
        Assert.Equal(data.fixHp - data.hurtBullet / 2, data.curhp);
    }

    [Fact]
    public void HeldCoolingBuffKeepsItsRatePastTheLevelCheck()
    {
        using Referee referee = new Referee();
        using UdpClient robot = RobotUdpTests.LoggedInRobot(104);
        RobotData data = Battle(referee, robot, 104);

        referee.Gm("-addbuff 104 29");
        Assert.True(SpinWait.SpinUntil(() => data.smallShooters[0].curSmallHeatEnergyCoolRate == 3 * data.fixSmallHeatEnergyCoolRate, 3000));
        // Experience comes every 12 s of battle; below the level's need it changes nothing else.
        Assert.True(SpinWait.SpinUntil(() => data.curExp > 0, 15000));
        Assert.Equal(1, data.level);
        Assert.Equal(3 * data.fixSmallHeatEnergyCoolRate, data.smallShooters[0].curSmallHeatEnergyCoolRate);
    }

    [Fact]
    public void ExperienceRaisesTheLevelOnceItReachesTheNeed()
    {
        using Referee referee = new Referee();
        using UdpClient robot = RobotUdpTests.LoggedInRobot(5);
        RobotData data = Battle(referee, robot, 5);
        float need = data.fixExpUpgradeNeed;

        referee.Gm("-upgrade 5 " + (need - 1));
        Assert.True(SpinWait.SpinUntil(() => data.curExp == need - 1, 3000));
        Assert.Equal(1, data.level);
        referee.Gm("-upgrade 5 1");
        RobotUpgradeNotify up = (RobotUpgradeNotify)referee.Read(ProtoDef.RobotUpgradeNotify, e => ((RobotUpgradeNotify)e.proto).robotId == 5).proto;
        Assert.Equal(2, up.curLevel);
        Assert.Equal(RobotsConfig.GetInfantaryRobotDataConfig(2).kineticEnergySmallMuzzle, data.fixSmallHeatEnergy);
        Assert.Equal(PerformanceConfig.BeginCount + PerformanceConfig.Level2Point, data.current_performance_point);
    }

    [Fact]
    public void OverSpeedShotOverPowerAndAnOfflineArmourCostHp()
    {
        using Referee referee = new Referee();
        using UdpClient robot = RobotUdpTests.LoggedInRobot(3);
        RobotData data = Battle(referee, robot, 3);

        // 40 m/s against 30: 10 past the limit, in the band that costs half of max HP.
        weapon_fire_event_t shot = new weapon_fire_event_t();
        shot.shooterID = SHOOTER_ID.SHOOTER_1_ID;
        shot.bullet_type = (byte)BULLET_TYPE.BULLET_17mm;
        shot.speed = data.fixSmallSpeed + 10;
        RobotUdpTests.Send(robot, 3, ProtoDef.WeaponFireReq, shot);
        Assert.True(SpinWait.SpinUntil(() => data.curhp == data.fixHp / 2, 3000));

        // 150 W against 80 with an empty buffer costs HP each 0.1 s until the buffer is back.
        int hp = data.curhp;
        ReportStatus(robot, 3, 150, 0);
        Assert.True(SpinWait.SpinUntil(() => data.curhp < hp, 3000));
        ReportStatus(robot, 3, 150, 60);
        Assert.True(SpinWait.SpinUntil(() => data.cachePower == 60, 3000));
        hp = data.curhp;
        Assert.True(hp > 0);
        Thread.Sleep(300);
        Assert.Equal(hp, data.curhp);

        // An armour reported offline costs HP at the next module check (each second).
        ReportStatus(robot, 3, 0, 60, 0);
        Assert.True(SpinWait.SpinUntil(() => data.curhp < hp, 2500));
        ReportStatus(robot, 3, 0, 60);
    }

    [Fact]
    public void SentryChassisIsCutWhenItsBufferRunsOutAndPoweredAgainOnceRefilled()
    {
        using Referee referee = new Referee();
        using UdpClient robot = RobotUdpTests.LoggedInRobot(107);
        Battle(referee, robot, 107);

        ReportStatus(robot, 107, 100, 0, -1, 1);
        Assert.NotNull(RobotUdpTests.Receive(robot, 107, e => e.id == ProtoDef.RobotControlAck
            && ((CONTROL_CMD_T)e.proto).opt_code == control_opt_code_def.power_mode && ((CONTROL_CMD_T)e.proto).data == (ushort)ControlType.Power_Off, 3000));
        ReportStatus(robot, 107, 0, 150);
        Assert.NotNull(RobotUdpTests.Receive(robot, 107, e => e.id == ProtoDef.RobotControlAck
            && ((CONTROL_CMD_T)e.proto).opt_code == control_opt_code_def.power_mode && ((CONTROL_CMD_T)e.proto).data == (ushort)ControlType.Power_On, 3000));
    }

    [Fact]
    public void YellowCardDeductsCreditWithoutSendingTheRobotOff()
    {
        using Referee referee = new Referee();
        using UdpClient robot = RobotUdpTests.LoggedInRobot(103);
        RobotData data = Battle(referee, robot, 103);

        referee.Gm("-warning blue 2 103");
        WarningNotify card = (WarningNotify)referee.Read(ProtoDef.WarningAck).proto;
        Assert.Equal(WarningConfig.NormalCredit - WarningConfig.Level2DeductCredit, card.leftcredit);
        Assert.True(card.leftcredit > 0);
        Assert.True(data.curhp > 0 && data.curhp < data.fixHp);
        Assert.True(data.m_robotStateMachine.SURVIVALSTATE);
    }

    [Fact]
    public void HpPerformanceLevelRaisesMaxHp()
    {
        using Referee referee = new Referee();
        using UdpClient robot = RobotUdpTests.LoggedInRobot(4);
        RobotData data = Battle(referee, robot, 4);
        int fixHp = data.fixHp;

        referee.Gm("-performance 4 " + PerformanceConfig.UP_TYPE_HP);
        // the level is raised before the HP it brings
        Assert.True(SpinWait.SpinUntil(() => data.fixHp > fixHp && data.curhp == data.fixHp, 3000));
        Assert.Equal(1, data.hpLevel);
    }

    static void ChooseProfile(NetworkStream stream, IByteBuffer buffer, string profile, int result)
    {
        Encoding gb2312 = Encoding.GetEncoding("gb2312");
        C2S_性能体系_Req_设置性能类型 req = new C2S_性能体系_Req_设置性能类型();
        req.clientid = UserID.CLIENT_RED3;
        req.目标类型 = Convert.ToBase64String(gb2312.GetBytes("步兵"));
        req.性能类型 = Convert.ToBase64String(gb2312.GetBytes(profile));
        byte[] frame = ClientLoginTests.ClientFrame(UserID.CLIENT_RED3, ProtoDef.C2S_性能体系_Req_设置底盘类型, req);
        stream.Write(frame, 0, frame.Length);
        RecvProtoEvent ack = ClientLoginTests.ReadUntil(stream, buffer, ProtoDef.S2C_性能体系_Ack_设置底盘类型);
        Assert.NotNull(ack);
        Assert.Equal(result, ((S2C_性能体系_Ack_设置性能类型)ack.proto).result);
    }

    [Fact]
    public void ProfileChosenBeforeTheMatchIsInForceInTheBattle()
    {
        using Referee referee = new Referee();
        using UdpClient robot = RobotUdpTests.LoggedInRobot(3);
        // after the free stage's defaults (0.1 s into it), as an operator chooses
        Thread.Sleep(200);
        referee.Gm("-pre");
        Assert.NotNull(referee.Read(ProtoDef.CurGameProgressAck, e => ((CurrentProgress)e.proto).curProgress == ServerProgress.Progress_Prepare));
        using TcpClient client = new TcpClient("127.0.0.1", GateManager.TCP_PORT_CLIENT);
        NetworkStream stream = client.GetStream();
        stream.ReadTimeout = 5000;
        IByteBuffer buffer = Unpooled.Buffer();
        ClientLoginReq login = new ClientLoginReq();
        login.client_name = new byte[16];
        login.user_id = UserID.CLIENT_RED3;
        byte[] frame = ClientLoginTests.ClientFrame(UserID.CLIENT_RED3, ProtoDef.LoginClientReq, login);
        stream.Write(frame, 0, frame.Length);
        Assert.NotNull(ClientLoginTests.ReadUntil(stream, buffer, ProtoDef.LoginClientAck));

        ChooseProfile(stream, buffer, "平衡底盘", 1);
        RobotData data = Battle(referee, robot, 3);

        // The choice is re-applied for the battle (the balanced chassis carries two armours), and
        // at the same level it can't be changed again.
        Assert.True(SpinWait.SpinUntil(() => data.amorNum == 2, 3000));
        Assert.Equal("平衡底盘", data.m_性能体系数据["步兵"][0].性能类型);
        ChooseProfile(stream, buffer, "平衡底盘", -3);
    }
}
