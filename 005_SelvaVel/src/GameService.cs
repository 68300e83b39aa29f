/*
 * Runs a paced game loop: each pass calls the update loop once, then dispatches queued events
 * until the pass budget elapses, sleeping 1 ms when the queue is empty. An event with id 0 ends
 * the loop. The pass length becomes the static deltaTime, adjusted once by any pending
 * remedyDeltTimeMs.
 */
using SelvaVel;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Threading;
public class GameService : BaseService
{
    private GameManager m_gameMgr = null;
    //两次update时间间隔
    public static float deltaTime = 0;
    public static long remedyDeltTimeMs = 0; //修正间隔  + 增加时间，- 减少时间
    protected override void Awake()
    {
        base.Awake();
    }
    protected override void Start()
    {
        m_gameMgr = GameManager.Instance; //挂载模块，管理游戏逻辑
        base.Start();
    }
    public override void RunUpdateLoop()
    {
        BaseEvent ev = null;
        var sch = new Stopwatch();
        // Event-draining budget in ms for the current pass, starting at 20.
        int st = 20;
        while (true)
        {
            sch.Restart();
            m_updloop.Update();
            while (true)
            {
                if (sch.ElapsedMilliseconds >= st)
                    break;
                ev = m_evloop.GetEvent();
                if (ev == null)
                {
                    Thread.Sleep(1);
                    continue;
                }
                if (ev.id == 0)
                {
                    Shell.LogErrorOnConsole("ev.id == 0, 线程正常退出");
                    return;
                }

                m_evloop.SendEvent(ev);
            }
            int spend = (int)sch.ElapsedMilliseconds;
            if (spend >= st && spend <= st + 20)
            {
                // Pays back overrun, e.g. spend 23 against 20 gives next budget 17.
                st = st - spend + 20;
            }
            else if (spend > st + 20)
            {
                // Past 20 ms over, the overrun is dropped: deltaTime uses the budget and pacing
                // resets.
                spend = st;
                st = 20;
            }
            if (remedyDeltTimeMs > 0)
            {
                deltaTime = (spend + remedyDeltTimeMs) / 1000f;
                remedyDeltTimeMs = 0;
                continue;
            }
            if (remedyDeltTimeMs < 0)
            {
                // Clamps at zero, e.g. spend 20 with remedy -30 gives deltaTime 0.
                deltaTime = (spend + remedyDeltTimeMs < 0 ? 0:spend + remedyDeltTimeMs) / 1000f;
                remedyDeltTimeMs = 0;
                continue;
            }
            deltaTime = spend / 1000f;
        }
    }
}
