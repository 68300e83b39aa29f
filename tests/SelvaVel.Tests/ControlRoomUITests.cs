using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

/// <summary>
/// The control-room UI, through its example host's scene, shows the server's data and presses its
/// buttons against the server. The host logs in as the server UI (user 60), as a Referee does, so
/// none is open meanwhile. Robots the UI warns or kills here are used by no other test.
/// </summary>
[Collection("server")]
public class ControlRoomUITests
{
    static string RunHost(params string[] steps)
    {
        return RunHost(0, 0, steps);
    }

    /// <summary>
    /// Runs the host with these steps. With a robot id, that robot logs in once the UI has and
    /// reports its status, with that power module state, until the host ends (which keeps it connected).
    /// </summary>
    static string RunHost(int robot, byte power, params string[] steps)
    {
        DirectoryInfo output = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd('/'));
        string host = Path.Combine(output.FullName, "../../../../../examples/ServerUIHost/bin", output.Parent.Name, output.Name, "ServerUIHost.dll");
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + host + "\" 127.0.0.1 15862 " + string.Join(" ", steps));
        start.RedirectStandardOutput = true;
        using Process process = Process.Start(start);
        StringBuilder text = new StringBuilder();
        string line;
        do
        {
            line = process.StandardOutput.ReadLine();
            text.AppendLine(line);
        }
        while (line != null && !line.StartsWith("UI: progress"));
        using UdpClient client = robot == 0 ? null : RobotUdpTests.LoggedInRobot(robot);
        Thread reports = new Thread(() =>
        {
            pkg_robot_status_t report = new pkg_robot_status_t();
            report.status.status.reserved = new byte[2];
            report.status.status.power = power;
            while (client != null && !process.HasExited)
            {
                RobotUdpTests.Send(client, robot, ProtoDef.RobotStatusReq, report);
                Thread.Sleep(200);
            }
        });
        reports.Start();
        text.Append(process.StandardOutput.ReadToEnd());
        Assert.True(process.WaitForExit(30000));
        reports.Join();
        Assert.Equal(0, process.ExitCode);
        return text.ToString();
    }

    [Fact]
    public void StartButtonPreparesTheMatchAndItsLabelFollowsTheProgress()
    {
        string text = RunHost("btn_Middle");
        new Referee().Dispose();

        Assert.Contains("UI: progress 1, middle button START", text);
        Assert.Contains("GM指令: -pre", text);
        // the server's match clock, which runs in the preparation stage, reaches the UI
        Assert.Matches("UI: progress 2, middle button PAUSE, pass time [0-9.,]*[1-9]", text);
    }

    [Fact]
    public void SupplyWidgetReloadAndClearReachItsStation()
    {
        using UdpClient station = RobotUdpTests.LoggedInRobot(UserID.ENV_SUPPLY_RED1);

        RunHost("SupplyWidget1/reloadBullets", "SupplyWidget1/clearBullets");

        RecvProtoEvent order = RobotUdpTests.Receive(station, UserID.ENV_SUPPLY_RED1, e => e.id == ProtoDef.SupplyReloadReq, 3000);
        Assert.NotNull(order);
        Assert.NotNull(RobotUdpTests.Receive(station, UserID.ENV_SUPPLY_RED1, e => e.id == ProtoDef.SupplyFreedReq, 3000));
    }

    [Fact]
    public void SupplyWidgetShowsALoggedInStationOnline()
    {
        using (UdpClient station = RobotUdpTests.LoggedInRobot(UserID.ENV_SUPPLY_BLUE2))
        {
            SupplyReport report = new SupplyReport();
            report.box_readyNum = 3;
            report.box_freedNum = 2;
            RobotUdpTests.Send(station, UserID.ENV_SUPPLY_BLUE2, ProtoDef.SupplyStateReport, report);
            Assert.True(SpinWait.SpinUntil(() => SupplyManager.Instance.supplyArr[4].freedBox == 2, 3000));
        }

        string text = RunHost(UserID.ENV_SUPPLY_BLUE2, 0, "wait");

        Assert.Contains("UI: MainUI/SupplyWidget4/connect: 在线", text);
        // Boxes show in rounds, 50 a box.
        Assert.Contains("UI: MainUI/SupplyWidget4/usableBox: 150", text);
        Assert.Contains("UI: MainUI/SupplyWidget4/usedBox: 100", text);
    }

    [Fact]
    public void RobotRowShowsItsRobotAndItsKillButtonKillsIt()
    {
        string text = RunHost(7, 0, "wait", "Robots/R7/btn_kill", "ConfirmWidget/btn_ok");

        Assert.Contains("UI: MainUI/Robots/R7/robot_connection_state: Online", text);
        Assert.Matches("UI: MainUI/Robots/R7/robot_hp: [1-9][0-9]*/[1-9]", text);
        Assert.Contains("GM指令: -kill 7", text);
        // the server kills it, and the row shows that
        Assert.Equal(0, DataManager.Instance.robots[7].curhp);
        Assert.Matches("UI: MainUI/Robots/R7/robot_hp: 0/[1-9]", text);
    }

    [Fact]
    public void RobotsModuleFaultReachesTheExceptionWidgets()
    {
        string text = RunHost(1, 1, "wait", "ExceptionWidget/openExceptionPanelBtn");

        Assert.Matches("UI: MainUI/RobotExceptions/R1/textException: .*ModuleState", text);
        Assert.Matches("UI: ExceptionPanel/info: .*R1:.*Power", text);
    }

    [Fact]
    public void LevelTwoWarningThroughTheWarningPanelReachesTheServer()
    {
        int count = DataManager.Instance.teamInfo[0].warning2Count;

        string text = RunHost("btn_redlevel2", "WarningWidget/btn_robots9", "WarningWidget/btn_ok");

        Assert.Contains("GM指令: -warning red 2 9", text);
        Assert.Equal(count + 1, DataManager.Instance.teamInfo[0].warning2Count);
        Assert.Contains("text_redWarningLevel2: (" + (count + 1) + ")", text);
    }
}
