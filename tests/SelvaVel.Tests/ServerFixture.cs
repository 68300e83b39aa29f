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
        new Thread(() => Program.Main(new string[0])) { IsBackground = true }.Start();
        SpinWait.SpinUntil(() => manager.m_svcArr[ServiceID.Game] != null && manager.m_svcArr[ServiceID.NewGameSvr]?.m_thread != null, 30000);
        Assert.NotNull(manager.m_svcArr[ServiceID.NewGameSvr]?.m_thread);
    }
}

[CollectionDefinition("server")]
public class ServerCollection : ICollectionFixture<ServerFixture>
{
}
