/*
 * Runs the service thread as a loop of 20 ms frames. Each frame calls the update loop once, then
 * dispatches queued events until the frame's time is used up, sleeping 1 ms whenever the queue is
 * empty. The frame's duration is stored in the static deltaTime. An event with id 0 ends the loop.
 */
using System.Diagnostics;
using System.Threading;

internal class OBService : BaseService
{
  private OBServiceManager m_obsMgr = null;
  public static float deltaTime = 0;

  protected override void Awake()
  {
    base.Awake();
  }
  protected override void Start()
  {
    m_obsMgr = OBServiceManager.Instance;
    base.Start();
  }
  public override void OnCloseService()
  {
    ServiceObject.Destroy(m_obsMgr);
  }
  public override void RunUpdateLoop()
  {
    BaseEvent ev = null;
    Stopwatch sw = new Stopwatch();
    int frameTime = 20;
    int tick = frameTime;
    while (true)
    {
      sw.Restart();

      m_updloop.Update();

      while (sw.ElapsedMilliseconds < tick)
      {
        ev = m_evloop.GetEvent();
        if (ev == null)
        {
          Thread.Sleep(1);
          continue;
        }

        if (ev.id == 0) // 收到退出消息
        {
          Shell.LogErrorOnConsole("ev.id == 0, 线程正常退出");
          return;
        }

        m_evloop.SendEvent(ev);
      }
      int elapsed = (int)sw.ElapsedMilliseconds;
      // The inner loop exits only once elapsed reaches tick. An overrun of up to one frame
      // shortens the next tick: tick 20 and elapsed 23 give a next tick of 17 and a deltaTime of
      // 0.023. A longer overrun, e.g. 45, resets tick to 20 and reports 20 ms.
      if (elapsed >= tick && elapsed <= tick + frameTime)
        tick = tick - elapsed + frameTime;
      else if (elapsed > tick + frameTime)
      {
        elapsed = tick;
        tick = frameTime;
      }
      deltaTime = elapsed / 1000f;
    }
  }
}
