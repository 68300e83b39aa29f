/*
 * Checks that an event posted to the Game service from a thread-pool task is handled on that
 * service's own thread. A probe object records which thread ran its handler and then sets a
 * ManualResetEventSlim.
 */
using System.Threading;
using System.Threading.Tasks;
using Xunit;

[Collection("server")]
public class EventDeliveryTests
{
    const int ProbeEventId = EventDef.MAX_EVENTID - 1;

    class Probe : GameServiceObject
    {
        public Thread handledOn;
        public ManualResetEventSlim handled = new ManualResetEventSlim();

        public Probe()
        {
            AddEvent(ProbeEventId, (BaseEvent ev) => { handledOn = Thread.CurrentThread; handled.Set(); });
        }
    }

    [Fact]
    public void EventPostedFromAnotherThreadRunsOnTheServiceThread()
    {
        Probe probe = new Probe();

        // Wait only ensures PostEvent has returned. The handler runs later on the service thread,
        // which is why the handled event is waited on below.
        Task.Run(() => probe.PostEvent(ServiceID.Game, new BaseEvent(ProbeEventId))).Wait();

        Assert.True(probe.handled.Wait(5000));
        Assert.Same(ServiceManager.GetService(ServiceID.Game).m_thread, probe.handledOn);
    }
}
