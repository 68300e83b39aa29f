/*
 * Runs delay and packet-loss tests against robots, clients and field props through one lazily
 * created service instance. Each Start test method rebuilds the tracker objects for its group,
 * creates a fresh CSV whose name holds the packet count, the interval in seconds and a timestamp,
 * and writes the header row. It then tells the trackers to begin. Handlers registered in Start
 * route incoming acks and reports to the tracker that matches the sender's user id. For the up
 * test the server only starts the robots and echoes each data packet back.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.IO;

using DotNetty.Buffers;
using DotNetty.Common.Internal.Logging;
using DotNetty.Transport.Channels;

/// <summary>
/// 延时测试
/// </summary>
public class TestTimeDelayManager : GameServiceObject
{
    /// <summary>
    /// Created on first access to Instance and reused afterwards.
    /// </summary>
    static TestTimeDelayManager m_instance;
    public static TestTimeDelayManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new TestTimeDelayManager();
            }
            return m_instance;
        }
    }
    public int waitMilliSeconds;
    public int packageCount;
    /// <summary>
    /// Indexed directly by robot id, so slot i tracks robot i. clientsDelay holds client ids 41-46
    /// then 51-56, and envsDelay follows the order of EnvTimeDelay.envIndex.
    /// </summary>
    public RobotTimeDelay[] robotsDelay;
    public ClientTimeDelay[] clientsDelay;
    public EnvTimeDelay[] envsDelay;

    public string downTestPath;
    public string upTestPath;
    public string clientTestPath;
    /// <summary>
    /// Shared by the env delay test and the env stick test, so starting one replaces the file path
    /// of the other.
    /// </summary>
    public string envTestPath;
    /// <summary>
    /// Registers one handler per test protocol ID; acks and reports reach the trackers only through
    /// these handlers.
    /// </summary>
    public override void Start()
    {
        AddEvent(ProtoDef.TestTimeDelayDownDataAck, OnTestTimeDelayDownAck);
        AddEvent(ProtoDef.TestTimeDelayDownRecord, OnTestTimeDelayDownRecord);
        AddEvent(ProtoDef.TestTimeDelayClientDataAck, OnTestTimeDelayClientAck);
        AddEvent(ProtoDef.TestTimeDelayClientRecord, OnTestTimeDelayClientRecord);
        AddEvent(ProtoDef.TestTimeDelayUpData, OnTestTimeDelayUpData);
        AddEvent(ProtoDef.TestTimeDelayUpRecord, OnTestTimeDelayUpRecord);
        AddEvent(ProtoDef.TestTimeDelayEnvData, OnTestTimeDelayEnvAck);
        AddEvent(ProtoDef.TestTimeDelayEnvComplete, OnTestTimeDelayEnvRecord);
        AddEvent(ProtoDef.TestEnvStick, OnTestEnvStickRecord);
    }

    /// <summary>
    /// Destroys any trackers from a previous run before allocating 200 new ones, so each test
    /// starts with fresh counters; the array index doubles as the robot id.
    /// </summary>
    void InitRobotTimeDelay()
    {
        if (robotsDelay != null)
        {
            for (int i = 0; i < robotsDelay.Length; i++)
            {
                if (robotsDelay[i] != null)
                    ServiceObject.Destroy(robotsDelay[i]);
            }
        }

        robotsDelay = new RobotTimeDelay[200];
        for (int i = 0; i < robotsDelay.Length; i++)
        {
            robotsDelay[i] = new RobotTimeDelay();
            robotsDelay[i].robotId = i;
        }
    }
    /// <summary>
    /// Fills the first half of the 12 slots with ids 41 to 46 and the second half with 51 to 56;
    /// the client handlers invert this mapping to find a slot.
    /// </summary>
    void InitClientTimeDelay()
    {
        if (clientsDelay != null)
        {
            for (int i = 0; i < clientsDelay.Length; i++)
            {
                if (clientsDelay[i] != null)
                    ServiceObject.Destroy(clientsDelay[i]);
            }
        }

        clientsDelay = new ClientTimeDelay[12];
        for (int i = 0; i < clientsDelay.Length / 2; i++)
        {
            clientsDelay[i] = new ClientTimeDelay();
            clientsDelay[i].clientId = 41 + i;
        }
        for (int i = 0; i < clientsDelay.Length / 2; i++)
        {
            clientsDelay[i + clientsDelay.Length / 2] = new ClientTimeDelay();
            clientsDelay[i + clientsDelay.Length / 2].clientId = 51 + i;
        }
    }
    /// <summary>
    /// Builds one tracker per envIndex entry, taking the id from Item1 and the display name from
    /// Item2.
    /// </summary>
    void InitEnvTimeDelay()
    {
        if (envsDelay != null)
        {
            for (int i = 0; i < envsDelay.Length; i++)
            {
                if (envsDelay[i] != null)
                    ServiceObject.Destroy(envsDelay[i]);
            }
        }

        envsDelay = new EnvTimeDelay[EnvTimeDelay.envIndex.Count];
        for (int i = 0; i < envsDelay.Length; i++)
        {
            envsDelay[i] = new EnvTimeDelay();
            envsDelay[i].envId = EnvTimeDelay.envIndex[i].Item1;
            envsDelay[i].envName = EnvTimeDelay.envIndex[i].Item2;
        }
    }
    public void StartDownTestDelay(int _count, int _millisec)
    {
        InitRobotTimeDelay();
        // For 100 packets at 500 ms this gives a name such as down-(100c 0.5i) followed by the
        // timestamp; the path is relative, so the file lands in the working directory.
        downTestPath = $@"down-({_count}c {_millisec / 1000f}i){DateTime.Now.ToString("yyy-MM-dd-HH-mm-ss")}.csv";
        // Removes a same-named file so the header row starts an empty file instead of being
        // appended to old data.
        if (File.Exists(downTestPath))
        {
            File.Delete(downTestPath);
        }
        // Writes the CSV header row with Chinese column titles using Encoding.Default.
        File.AppendAllText(downTestPath, $"{"机器人id"},{"时间"},{"发包总量"},{"时间间隔(s)"},{"串口丢包率"},{"wifi丢包率"},{"上行丢包数"},{"总丢包数(ms)"},{"总丢包率(Server)"},{"串口延时(ms)"},{"平均延时(Server)"},{"wifi丢包序号"}\n", System.Text.Encoding.Default);

        SendTestData(_count, _millisec);
    }
    public void StartUpTestDelay(int _count, int _millisec)
    {
        InitRobotTimeDelay();
        upTestPath = $@"up-({_count}c {_millisec / 1000f}i){DateTime.Now.ToString("yyy-MM-dd-HH-mm-ss")}.csv";
        if (File.Exists(upTestPath))
        {
            File.Delete(upTestPath);
        }
        File.AppendAllText(upTestPath, $"{"机器人id"},{"时间"},{"发包总量"},{"时间间隔(s)"},{"总延时(主控ms)"},{"串口延时(ms)"},{"串口丢包数量"},{"串口丢包率"},{"wifi丢包数量"},{"wifi丢包率"},{"wifi丢包序号"}\n", System.Text.Encoding.Default);

        // Unlike the down test, this calls SendTestStartUpAck on the trackers instead of
        // StartSendPackage.
        SendTestStartUpAck(_count, _millisec);
    }
    public void StartClientTestDelay(int _count, int _millisec)
    {
        InitClientTimeDelay();
        clientTestPath = $@"client-({_count}c {_millisec / 1000f}i){DateTime.Now.ToString("yyy-MM-dd-HH-mm-ss")}.csv";
        if (File.Exists(clientTestPath))
        {
            File.Delete(clientTestPath);
        }
        File.AppendAllText(clientTestPath, $"{"客户端id"},{"时间"},{"发包总量"},{"时间间隔(s)"},{"总延时(ms)"},{"平均延时(ms)"},{"TCP丢包数量"},{"TCP丢包率"},{"TCP丢包序号"}\n", System.Text.Encoding.Default);

        SendClientTestData(_count, _millisec);
    }
    public void StartEnvTestDelay(int _count, int _millisec)
    {
        InitEnvTimeDelay();
        envTestPath = $@"env-({_count}c {_millisec / 1000f}i){DateTime.Now.ToString("yyy-MM-dd-HH-mm-ss")}.csv";
        if (File.Exists(envTestPath))
        {
            File.Delete(envTestPath);
        }
        File.AppendAllText(envTestPath, $"{"场地道具id"},{"场地道具name"},{"时间"},{"发包总量"},{"时间间隔(s)"},{"总延时(ms)"},{"平均延时(ms)"},{"丢包数量"},{"丢包率"},{"丢包序号"}\n", System.Text.Encoding.Default);

        SendEnvTestData(_count, _millisec);
    }
    public void StartEnvStickTest(int _count)
    {
        InitEnvTimeDelay();
        // The stick test takes only a packet count, so its file name and columns carry no
        // interval.
        envTestPath = $@"env_stick-({_count}c){DateTime.Now.ToString("yyy-MM-dd-HH-mm-ss")}.csv";
        if (File.Exists(envTestPath))
        {
            File.Delete(envTestPath);
        }
        File.AppendAllText(envTestPath, $"{"场地道具id"},{"场地道具name"},{"时间"},{"发包总量"},{"丢包数量"},{"丢包率"},{"丢包序号"}\n", System.Text.Encoding.Default);

        SendTestStartEnvStickAck(_count);
    }

    /// <summary>
    /// Only racing robots 1-11 and target robots 101-111 are started; the other slots of the
    /// 200-entry array stay idle.
    /// </summary>
    void SendTestData(int _count, int _millisec)
    {
        //比赛机器人
        for (int i = 1; i < 12; i++)
        {
            robotsDelay[i].StartSendPackage(_count, _millisec);
        }
        //打靶机器人
        for (int i = 101; i < 112; i++)
        {
            robotsDelay[i].StartSendPackage(_count, _millisec);
        }
    }
    void SendClientTestData(int _count, int _millisec)
    {
        for (int i = 0; i < clientsDelay.Length; i++)
        {
            clientsDelay[i].StartSendPackage(_count, _millisec);
        }
    }
    void SendEnvTestData(int _count, int _millisec)
    {
        for (int i = 0; i < envsDelay.Length; i++)
        {
            envsDelay[i].StartSendPackage(_count, _millisec);
        }
    }

    void OnTestTimeDelayDownAck(RecvProtoEvent ev)
    {
        TestTimeDelayDownData proto = ev.proto as TestTimeDelayDownData;
        // The sender's user id is used as the array index, so it must lie between 0 and 199.
        robotsDelay[ev.userid].RecvAck(proto);

    }
    void OnTestTimeDelayClientAck(RecvProtoEvent ev)
    {
        TestTimeDelayClientData proto = (TestTimeDelayClientData)ev.proto;
        // Ids above 46 are treated as the 51-56 block and shifted to slots 6-11, the rest as 41-46
        // mapped to 0-5; for example user 53 gives 53 - 51 + 6 = 8.
        int _id = (ev.userid > 46) ? ev.userid - 51 + 6 : ev.userid - 41;
        clientsDelay[_id].RecvAck(proto);
    }
    void OnTestTimeDelayEnvAck(RecvProtoEvent ev)
    {
        TestTimeDelayEnvData proto = (TestTimeDelayEnvData)ev.proto;
        int _id = 0;
        // Linear scan: _id counts the entries passed before the first one whose envId equals the
        // sender's user id.
        for (int i = 0; i < envsDelay.Length; i++)
        {
            if (envsDelay[i].envId == ev.userid)
                break;
            _id++;
        }
        envsDelay[_id].RecvAck(proto);
    }

    void OnTestTimeDelayDownRecord(RecvProtoEvent ev)
    {
        TestTimeDelayDownRecord proto = ev.proto as TestTimeDelayDownRecord;
        robotsDelay[ev.userid].RecvDownReport(proto);
    }
    void OnTestTimeDelayClientRecord(RecvProtoEvent ev)
    {
        TestTimeDelayClientRecord proto = (TestTimeDelayClientRecord)ev.proto;
        // Same id-to-slot mapping as in the client ack handler.
        int _id = (ev.userid > 46) ? ev.userid - 51 + 6 : ev.userid - 41;
        clientsDelay[_id].RecvClientReport(proto);
    }
    void OnTestTimeDelayEnvRecord(RecvProtoEvent ev)
    {
        TestTimeDelayEnvComplete proto = (TestTimeDelayEnvComplete)ev.proto;
        int _id = 0;
        for (int i = 0; i < envsDelay.Length; i++)
        {
            if (envsDelay[i].envId == ev.userid)
                break;
            _id++;
        }
        envsDelay[_id].RecvEnvReport(proto);
    }
    void OnTestEnvStickRecord(RecvProtoEvent ev)
    {
        TestEnvStickIndex proto = (TestEnvStickIndex)ev.proto;
        // Same linear lookup as for env acks, here feeding the stick-test report.
        int _id = 0;
        for (int i = 0; i < envsDelay.Length; i++)
        {
            if (envsDelay[i].envId == ev.userid)
                break;
            _id++;
        }
        envsDelay[_id].RecvEnvStickReport(proto);
    }

    #region UpTest
    /// <summary>
    /// Forwards the count and interval to the same 22 robot trackers the down test uses.
    /// </summary>
    public void SendTestStartUpAck(int _cout, int _inteval)
    {
        //比赛机器人
        for (int i = 1; i < 12; i++)
        {
            robotsDelay[i].SendTestStartUpAck(_cout, _inteval);
        }
        //打靶机器人
        for (int i = 101; i < 112; i++)
        {
            robotsDelay[i].SendTestStartUpAck(_cout, _inteval);
        }
    }
    /// <summary>
    /// Starts the stick test on every env tracker with only a packet count.
    /// </summary>
    public void SendTestStartEnvStickAck(int _cout)
    {
        for (int i = 0; i < envsDelay.Length; i++)
        {
            envsDelay[i].SendTestStartEnvStickAck(_cout);
        }
    }
    void OnTestTimeDelayUpData(RecvProtoEvent ev)
    {
        // Returns the received proto unchanged to the same user under the up-data ack ID.
        PostProto(ProtoDef.TestTimeDelayUpDataAck, ev.proto, ev.userid);
    }
    void OnTestTimeDelayUpRecord(RecvProtoEvent ev)
    {
        TestTimeDelayUpRecord proto = ev.proto as TestTimeDelayUpRecord;
        // Up reports are routed by user id like down reports, so the same 0-199 index range
        // applies.
        robotsDelay[ev.userid].RecvUpReport(proto);
    }
    #endregion
}
