/*
 * Checks what a finished match leaves behind and the robot-to-robot paths. A match end writes a
 * spreadsheet into a desktop folder and a row into the MySQL gameinfo table. A result-data POST
 * goes to an HttpListener on the game system's URL. A robot message is forwarded to a teammate but
 * not to the other team. A downlink latency command sends to a robot and writes a CSV report.
 * RunMatchToRedWin is the shared path into battle and out through a referee-declared win.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ClosedXML.Excel;
using MySql.Data.MySqlClient;
using Xunit;

/// <summary>
/// What the server records and sends outside at a match's end, and what robots send each other
/// and the latency tests through it.
/// </summary>
[Collection("server")]
public class RecordsAndFeedsTests
{
    /// <summary>
    /// Returns only after the result frame has been read, so callers look for records of a match
    /// that has already ended.
    /// </summary>
    static void RunMatchToRedWin(Referee referee)
    {
        referee.Gm("-battle");
        Assert.NotNull(referee.Read(ProtoDef.CurGameProgressAck, e => ((CurrentProgress)e.proto).curProgress == ServerProgress.Progress_Battle));
        referee.Gm("-win 1");
        Assert.NotNull(referee.Read(ProtoDef.ResultDataAck));
    }

    [Fact]
    public void MatchEndFillsTheScoreSheetAndTheDatabase()
    {
        using Referee referee = new Referee();
        // Sheets last written before this moment are ignored, so one left by an earlier match is
        // not taken for this one.
        DateTime start = DateTime.Now.AddSeconds(-1);
        RunMatchToRedWin(referee);
        long gameId = DataManager.Instance.game_id;

        string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "RoboMaster成绩结算");
        string sheet = null;
        // Polls for up to 5 s, since the sheet may appear after the result frame. The assignment
        // inside the lambda keeps the path it found so the file can be opened below.
        Assert.True(SpinWait.SpinUntil(() => (sheet = Directory.Exists(dir) ? Directory.GetFiles(dir, "*.xlsx").FirstOrDefault(f => File.GetLastWriteTime(f) >= start) : null) != null, 5000));
        using (XLWorkbook book = new XLWorkbook(sheet))
            Assert.Equal(DataManager.Instance.teamInfo[0].team_name, book.Worksheet(1).Cell(5, 3).GetString());

        using MySqlConnection db = new MySqlConnection("server=127.0.0.1;port=3306;user=root;password=<DB_PASSWORD>;database=pelsanodb;SslMode=None");
        db.Open();
        MySqlCommand query = new MySqlCommand("SELECT winner_team FROM gameinfo WHERE game_id = @id", db);
        // The id is bound as a string parameter. The winner column is read back as text and
        // compared with the winner value's decimal string.
        query.Parameters.AddWithValue("@id", gameId.ToString());
        Assert.True(SpinWait.SpinUntil(() => (query.ExecuteScalar() as string) == ((int)Winner.R_Team).ToString(), 5000));
    }

    [Fact]
    public void MatchResultDataIsUploadedToTheGameSystem()
    {
        using HttpListener gameSystem = new HttpListener();
        gameSystem.Prefixes.Add(GameSystemManagerConfig.GSUrl);
        gameSystem.Start();
        using Referee referee = new Referee();
        // The result data goes up for a scheduled game with a login token, and not when the
        // referee rules the winner.
        GameSystemManager.Instance.token = "token";
        DataManager.Instance.webID = 1;
        try
        {
            RunMatchToRedWin(referee);
            // The pending context is kept and reused by the loop below, so a request that arrives
            // after this 1 s window is still seen there.
            var received = gameSystem.GetContextAsync();
            Assert.False(received.Wait(1000));

            referee.Gm("-battle");
            Assert.NotNull(referee.Read(ProtoDef.CurGameProgressAck, e => ((CurrentProgress)e.proto).curProgress == ServerProgress.Progress_Battle));
            referee.Gm("-kill 110");
            // Other requests may reach the listener first. Each one is answered and skipped until
            // a request for the result-data path arrives, or until 5 s pass with no request.
            while (received.Wait(5000) && !received.Result.Request.Url.AbsolutePath.EndsWith(GameSysUrl.URL_RESULT_DATA_TAIL))
            {
                received.Result.Response.Close();
                received = gameSystem.GetContextAsync();
            }
            // Fails here if the loop stopped on a timeout rather than on the result-data request.
            Assert.True(received.IsCompleted);
            Assert.Equal("POST", received.Result.Request.HttpMethod);
            string json = new StreamReader(received.Result.Request.InputStream).ReadToEnd();
            received.Result.Response.Close();
            Assert.NotNull(Google.Protobuf.JsonParser.Default.Parse<OB.GameResultDataRequest>(json).RedTeamData);
        }
        finally
        {
            // Cleared so that later tests sharing the server do not upload.
            GameSystemManager.Instance.token = "";
            DataManager.Instance.webID = 0;
        }
    }

    [Fact]
    public void WhatOneRobotSendsAnotherArrives()
    {
        using UdpClient robots = RobotUdpTests.LoggedInRobot(3);
        // One socket holds ids 3, 4 and 103. Whatever the server forwards to any of them is read
        // from it, and Receive tells them apart by userid.
        RobotUdpTests.Login(robots, 4);
        RobotUdpTests.Login(robots, 103);
        Communication header = new Communication();
        header.dataid = 0x200;
        header.senderid = 3;
        header.receiverid = 4;
        CommunicationByteData message = new CommunicationByteData();
        message.cmd = 0x0301;
        // The header struct's bytes fill the front of the 113-byte payload and the last byte is
        // set too, so the payload comparison covers both ends.
        message.data = new byte[113];
        ProtoManager.StructToBytes(header).CopyTo(message.data, 0);
        message.data[112] = 0x5A;

        RobotUdpTests.Send(robots, 3, ProtoDef.ExtToServer, message);

        RecvProtoEvent forwarded = RobotUdpTests.Receive(robots, 4, e => e.id == ProtoDef.ServerToExt, 3000);
        Assert.NotNull(forwarded);
        CommunicationByteData got = (CommunicationByteData)forwarded.proto;
        Assert.Equal(message.cmd, got.cmd);
        Assert.Equal(message.data, got.data);

        // Only to teammates: the same message addressed to a robot of the other team is dropped.
        header.receiverid = 103;
        ProtoManager.StructToBytes(header).CopyTo(message.data, 0);
        RobotUdpTests.Send(robots, 3, ProtoDef.ExtToServer, message);
        // Matches by payload rather than by frame id, so no copy of the message in any frame may
        // reach 103 within 1.5 s.
        Assert.Null(RobotUdpTests.Receive(robots, 103, e => e.proto is CommunicationByteData c && c.data?.SequenceEqual(message.data) == true, 1500));
    }

    [Fact]
    public void DownlinkLatencyTestSendsToTheRobotAndWritesItsReport()
    {
        using Referee referee = new Referee();
        using UdpClient robot = RobotUdpTests.LoggedInRobot(5);

        // The CSV name looked for below contains both arguments of this command.
        referee.Gm("-down 2 0.1");

        Assert.NotNull(RobotUdpTests.Receive(robot, 5, e => e.id == ProtoDef.TestTimeDelayDownData, 3000));
        Assert.True(SpinWait.SpinUntil(() => Directory.GetFiles(".", "down-(2c 0.1i)*.csv").Any(), 3000));
    }
}
