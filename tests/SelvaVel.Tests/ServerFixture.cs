using System.Threading;
using Xunit;

/// <summary>
/// Starts the match server once for all tests, the way it is run: Program.Main on its own thread,
/// with the Config shipped beside the server (copied into the test's output directory).
/// </summary>
public class ServerFixture
{
    public ServerFixture()
    {
        ServiceManager manager = ServiceManager.Instance;
        // The tests make robot frames with the server's encoder on their own threads; its sequence
        // numbers sit in a plain dictionary that the gate thread also fills, so every id is entered
        // before the server starts and neither thread adds to it later.
        for (int userid = 0; userid < 256; userid++)
            SeqNumManager.Instance.GetSeqNum(userid);
        new Thread(() => Program.Main(new string[0])) { IsBackground = true }.Start();
        // Ready once all service threads run, the gate listens with its login handlers and the game has entered its first stage.
        Assert.True(SpinWait.SpinUntil(() => manager.m_svcArr[ServiceID.NewGameSvr]?.m_thread != null && manager.m_svcArr[ServiceID.Gate].m_evloop.HasEvent(EventDef.ClientLoginReq)
            && manager.m_svcArr[ServiceID.Gate].m_evloop.HasEvent(EventDef.RobotLoginReq)
            && GateManager.Instance.m_udpRobot != null && GateManager.Instance.m_udpClient != null && DataManager.Instance.progress != 0, 30000));
    }
}

[CollectionDefinition("server")]
public class ServerCollection : ICollectionFixture<ServerFixture>
{
}
