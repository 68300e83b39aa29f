using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using DotNetty.Buffers;
using MySql.Data.MySqlClient;
using Xunit;

/// <summary>
/// Field devices, robots and referee commands that reach the syncs, the log and the records: the
/// exchange station, the aerial robot, the outposts, GM commands, the result tables and the game
/// modes' config.
/// </summary>
[Collection("server")]
public class DevicesCommandsRecordsTests
{
    /// <summary>
    /// A log viewer (ServerLog2) on UDP 62103, reading the server's log lines.
    /// </summary>
    class LogViewer : IDisposable
    {
        UdpClient m_viewer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));

        public LogViewer()
        {
            ClientLoginReq req = new ClientLoginReq();
            req.client_name = new byte[16];
            byte[] login = ClientLoginTests.ClientFrame(UserID.ServerLog2, ProtoDef.LoginClientReq, req);
            m_viewer.Send(login, login.Length, new IPEndPoint(IPAddress.Loopback, GateManager.UDP_PORT_CLIENT));
            Assert.True(Line("client_login  userid : " + UserID.ServerLog2));
        }

        public bool Line(string text)
        {
            Stopwatch sw = Stopwatch.StartNew();
            m_viewer.Client.ReceiveTimeout = 5000;
            while (sw.ElapsedMilliseconds < 5000)
            {
                IPEndPoint from = null;
                RecvProtoEvent ev = ProtoClientDecoder.Decode(Unpooled.WrappedBuffer(m_viewer.Receive(ref from)));
                if (ev != null && ev.id == ProtoDef.ServerLogNotify && Encoding.UTF8.GetString(((ServerLogNotify)ev.proto).log).Contains(text))
                    return true;
            }
            return false;
        }

        public void Dispose()
        {
            m_viewer.Dispose();
        }
    }

    static void Battle(Referee referee)
    {
        referee.Gm("-battle");
        Assert.NotNull(referee.Read(ProtoDef.CurGameProgressAck, e => ((CurrentProgress)e.proto).curProgress == ServerProgress.Progress_Battle));
    }

    /// <summary>
    /// The next frame of protoid that matches, or the first one after 5 s so that a miss fails the
    /// caller's assertion instead of waiting for ever.
    /// </summary>
    static T Next<T>(Referee referee, int protoid, Func<T, bool> match)
    {
        Stopwatch sw = Stopwatch.StartNew();
        return (T)referee.Read(protoid, e => match((T)e.proto) || sw.ElapsedMilliseconds > 5000).proto;
    }

    [Fact]
    public void ExchangeStationLogsInReportsItsInfraredAndShowsOnline()
    {
        using Referee referee = new Referee();
        using LogViewer log = new LogViewer();
        using UdpClient station = RobotUdpTests.LoggedInRobot(12);
        // Asked for its config, the station sets up its IO board.
        RobotUdpTests.Send(station, 12, ProtoDef.ConfigTabReq, new RobotInitCfgTabReq());
        Assert.NotNull(RobotUdpTests.Receive(station, 12, e => e.id == ProtoDef.IOCtr_CfgSet, 3000));

        // The battle's robot reset leaves the station, so it still hears its infrared triggers.
        Battle(referee);
        IOCtrTriggerVal trigger = new IOCtrTriggerVal();
        trigger.DP1_input_val_after = 1;
        RobotUdpTests.Send(station, 12, ProtoDef.IOCtr_TriggerUpload, trigger);
        Assert.True(log.Line("兑换站, 红外0触发, 0=>1"));

        // Its IO board reports input 0 of DP1 high.
        byte[] state = new byte[Marshal.SizeOf(typeof(SelvaVel.IOCtrState))];
        state[0] = 1;
        RobotUdpTests.Send(station, 12, ProtoDef.RobotStatusReq, new pkg_robot_status_t());
        RobotUdpTests.Send(station, 12, ProtoDef.IOCtr_State, state);
        MineralInfoSync sync = Next<MineralInfoSync>(referee, ProtoDef.MineralInfoSync, s => s.redInfraredState[0] == 1);
        Assert.Equal(1, sync.redInfraredState[0]);
        Assert.Equal(1, sync.isRedConnect);

        // A report whose DP2 PWM frequency differs from the set one gets the config again, each
        // time with the station's infrared inputs still in trigger mode.
        state[35] = 1;
        RobotUdpTests.Send(station, 12, ProtoDef.IOCtr_State, state);
        RobotUdpTests.Send(station, 12, ProtoDef.IOCtr_State, state);
        for (int i = 0; i < 2; i++)
            Assert.Equal(1, ((IOCtrCfgSet)RobotUdpTests.Receive(station, 12, e => e.id == ProtoDef.IOCtr_CfgSet, 3000).proto).DP1IO_IsTrigger0);
    }

    [Fact]
    public void AerialRobotsLoginSendsItsStatusToClients()
    {
        using Referee referee = new Referee();
        using UdpClient robot = RobotUdpTests.LoggedInRobot(6);

        RobotStatusNotify status = Next<RobotStatusNotify>(referee, ProtoDef.RobotStatusNotifiy, s => s.robotUserId == 6);
        Assert.Equal(6, status.robotUserId);
        Assert.True(status.connState && status.joinState);
    }

    [Fact]
    public void LoggedInOutpostCarriesItsHpInServerSyncOnceTheMatchIsPrepared()
    {
        using Referee referee = new Referee();
        using UdpClient outpost = RobotUdpTests.LoggedInRobot(11);
        referee.Gm("-pre");
        Assert.NotNull(referee.Read(ProtoDef.CurGameProgressAck, e => ((CurrentProgress)e.proto).curProgress == ServerProgress.Progress_Prepare));
        RobotUdpTests.Send(outpost, 11, ProtoDef.RobotStatusReq, new pkg_robot_status_t());

        int index = UserIDConvertor.GetRobotIndexByID(11);
        ServerSync sync = Next<ServerSync>(referee, ProtoDef.ServerSyncAck, s => s.robotsSyncData[index].curhp > 0);
        Assert.Equal(DataManager.Instance.robots[11].fixHp, sync.robotsSyncData[index].curhp);
    }

    [Fact]
    public void GmCommandsKickClientsAnswerQueriesSwitchShootersAndRefuseShortOrders()
    {
        using Referee referee = new Referee();
        using LogViewer log = new LogViewer();
        using UdpClient robot = RobotUdpTests.LoggedInRobot(3);

        // -kickallclient: a logged-in operator client gets nothing more.
        using (TcpClient client = new TcpClient("127.0.0.1", GateManager.TCP_PORT_CLIENT))
        {
            NetworkStream stream = client.GetStream();
            stream.ReadTimeout = 5000;
            ClientLoginReq req = new ClientLoginReq();
            req.client_name = new byte[16];
            byte[] login = ClientLoginTests.ClientFrame(UserID.CLIENT_RED1, ProtoDef.LoginClientReq, req);
            stream.Write(login, 0, login.Length);
            IByteBuffer buffer = Unpooled.Buffer();
            Assert.NotNull(ClientLoginTests.ReadUntil(stream, buffer, ProtoDef.ServerSyncAck));

            referee.Gm("-kickallclient");
            stream.ReadTimeout = 1000;
            Stopwatch sw = Stopwatch.StartNew();
            bool stopped = false;
            while (!stopped && sw.ElapsedMilliseconds < 4000)
            {
                try { ClientLoginTests.ReadUntil(stream, buffer, ProtoDef.ServerSyncAck); }
                catch (IOException) { stopped = true; }
            }
            Assert.True(stopped);
        }

        // -query: the robot is asked, and its main controller's answer is logged.
        referee.Gm("-query 3");
        Assert.NotNull(RobotUdpTests.Receive(robot, 3, e => e.id == ProtoDef.QueryInfoResult, 3000));
        QueryRobotInfoResult answer = new QueryRobotInfoResult();
        answer.app_version = 0x01020304;
        answer.deviceId = new byte[12];
        byte[] frame = RobotUdpTests.RobotFrame(3, ProtoDef.QueryInfoResult, answer);
        ProtoV1Header header = (ProtoV1Header)ProtoManager.BytesToStruct(frame, 0, typeof(ProtoV1Header));
        header.sender.type = DeviceType.MAIN_CONTROLLER;
        ProtoManager.StructToBytes(header).CopyTo(frame, 0);
        BitConverter.GetBytes(CRCCheck.GetCRC16(frame, 0, frame.Length - 2)).CopyTo(frame, frame.Length - 2);
        robot.Send(frame, frame.Length, new IPEndPoint(IPAddress.Loopback, GateManager.UDP_PORT_ROBOT));
        Assert.True(log.Line("Loader Version:Robot3 0号主控"));

        // -addshooter turns the extra shooter on.
        referee.Gm("-addshooter 3");
        RecvProtoEvent order = RobotUdpTests.Receive(robot, 3, e => e.id == ProtoDef.RobotControlAck
            && ((CONTROL_CMD_T)e.proto).opt_code == control_opt_code_def.shoot_mode_ctr, 3000);
        Assert.NotNull(order);
        Assert.Equal((ushort)ControlType.Shoot_Mode_Single, ((CONTROL_CMD_T)order.proto).data);
        var ack = ProtoV1Encoder.ACKEncode(order);
        byte[] ackFrame = new byte[ack.ReadableBytes];
        ack.GetBytes(ack.ReaderIndex, ackFrame);
        robot.Send(ackFrame, ackFrame.Length, new IPEndPoint(IPAddress.Loopback, GateManager.UDP_PORT_ROBOT));

        // A -supplyfreed without its bullet count is refused like any short command, without an
        // exception.
        TextWriter console = Console.Out;
        StringWriter seen = new StringWriter();
        Console.SetOut(TextWriter.Synchronized(seen));
        try
        {
            referee.Gm("-supplyfreed 1 1800");
            // A command answered to the clients marks that the ones before it are done.
            referee.Gm("-queryclient");
            Assert.NotNull(referee.Read(ProtoDef.ClientVersionQuery));
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.DoesNotContain("IndexOutOfRangeException", seen.ToString());
    }

    [Fact]
    public void FinishedMatchLeavesRobotAndTeamResultRows()
    {
        using Referee referee = new Referee();
        using UdpClient robot = RobotUdpTests.LoggedInRobot(4);
        Battle(referee);
        referee.Gm("-win 1");
        Assert.NotNull(referee.Read(ProtoDef.ResultDataAck));
        string gameId = DataManager.Instance.game_id.ToString();

        using MySqlConnection db = new MySqlConnection("server=127.0.0.1;port=3306;user=root;password=<DB_PASSWORD>;database=pelsanodb;SslMode=None");
        db.Open();
        MySqlCommand robots = new MySqlCommand("SELECT COUNT(*) FROM robotresultdata WHERE GameID = @id AND robot_id = '4'", db);
        robots.Parameters.AddWithValue("@id", gameId);
        MySqlCommand teams = new MySqlCommand("SELECT COUNT(*) FROM teamresultData WHERE GameID = @id", db);
        teams.Parameters.AddWithValue("@id", gameId);
        Assert.True(SpinWait.SpinUntil(() => Convert.ToInt32(robots.ExecuteScalar()) == 1 && Convert.ToInt32(teams.ExecuteScalar()) == 2, 5000));
    }

    [Fact]
    public void ServerStartsInTheIcraMode()
    {
        // A second server, in a working directory of its own whose mode file names ICRA. Its ports
        // are the test server's, so it is stopped as soon as it has started.
        string dir = Path.Combine(Path.GetTempPath(), "selvavel-icra-" + Guid.NewGuid().ToString("N"));
        string config = Path.Combine(AppContext.BaseDirectory, "Config");
        foreach (string file in Directory.GetFiles(config, "*", SearchOption.AllDirectories))
        {
            string to = Path.Combine(dir, "Config", Path.GetRelativePath(config, file));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(file, to);
        }
        string modeFile = Path.Combine(dir, "Config", "GameModeConfigPath.xml");
        File.WriteAllText(modeFile, File.ReadAllText(modeFile).Replace("\"Standard\"", "\"ICRA\""));

        ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "SelvaVel.dll") + "\"");
        start.WorkingDirectory = dir;
        start.RedirectStandardOutput = true;
        start.RedirectStandardError = true;
        using Process server = Process.Start(start);
        StringBuilder output = new StringBuilder();
        // Started once the game has entered its first stage and the gate has set up its network.
        Task<bool> reading = Task.Run(() =>
        {
            string line;
            bool free = false, network = false;
            while (!(free && network) && (line = server.StandardOutput.ReadLine()) != null)
            {
                output.AppendLine(line);
                free |= line.Contains("比赛状态:FreeState");
                network |= line.Contains("Networking Start");
            }
            return free && network;
        });
        bool started;
        try
        {
            started = reading.Wait(30000) && reading.Result;
        }
        finally
        {
            server.Kill(true);
            server.WaitForExit();
            Directory.Delete(dir, true);
        }
        Assert.True(started, output.ToString() + server.StandardError.ReadToEnd());
    }
}
