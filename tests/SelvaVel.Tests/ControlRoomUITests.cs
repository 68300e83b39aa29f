using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using Xunit;

/// <summary>
/// The control-room UI, through its example host's scene, presses its buttons against the server.
/// The host logs in as the server UI (user 60), as a Referee does, so none is open meanwhile.
/// </summary>
[Collection("server")]
public class ControlRoomUITests
{
    static string RunHost(params string[] buttons)
    {
        DirectoryInfo output = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd('/'));
        string host = Path.Combine(output.FullName, "../../../../../examples/ServerUIHost/bin", output.Parent.Name, output.Name, "ServerUIHost.dll");
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + host + "\" 127.0.0.1 15862 " + string.Join(" ", buttons));
        start.RedirectStandardOutput = true;
        using Process process = Process.Start(start);
        string text = process.StandardOutput.ReadToEnd();
        Assert.True(process.WaitForExit(30000));
        Assert.Equal(0, process.ExitCode);
        return text;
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
    public void SupplyWidgetReloadReachesItsStation()
    {
        using UdpClient station = RobotUdpTests.LoggedInRobot(UserID.ENV_SUPPLY_RED1);

        RunHost("reloadBullets");

        RecvProtoEvent order = RobotUdpTests.Receive(station, UserID.ENV_SUPPLY_RED1, e => e.id == ProtoDef.SupplyReloadReq, 3000);
        Assert.NotNull(order);
    }
}
