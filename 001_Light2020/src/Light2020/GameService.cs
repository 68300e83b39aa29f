/*
 * Runs the game thread's fixed 20 ms frame. Each pass updates the loop, dispatches queued events
 * until the queue is empty or the frame budget is spent, sleeps for whatever time is left, and
 * records the frame length in deltaTime. An event with eventId 0 ends the loop.
 */
using System.Diagnostics;
using System.Threading;

namespace Light2020
{
    public class GameService  : BaseService
    {
        private GameManager m_gameMgr;
        public const int FrameTime = 20;
        public static float deltaTime = 0;
        Stopwatch m_stopWatch = new Stopwatch();

        public GameService() : base(ServiceID.Game)
        {

        }
        public override void Init()
        {
            m_gameMgr = GameManager.Instance;
        }

        public override void RunUpdateLoop()
        {
            BaseEvent evt = null;
            while (true)
            {
                m_stopWatch.Restart();
                m_updloop.Update();

                while((evt = EventLoop.GetEvent()) != null)
                {
                    if (evt.eventId == 0)
                        return;
                    EventLoop.SendEvent(evt);
                    // Checked after dispatch, so one queued event is still handled even when the
                    // update alone took the whole frame.
                    if(m_stopWatch.Elapsed.TotalMilliseconds >= FrameTime)
                    {
                        break;
                    }
                        
                }
                
                double elapsed = m_stopWatch.Elapsed.TotalMilliseconds;
                if(elapsed < FrameTime)
                {
                    System.Threading.Thread.Sleep(FrameTime - (int)elapsed);
                }
                // Measured after the sleep: work of 7.4 ms sleeps 20 - 7 = 13 ms, giving about
                // 0.0204 s.
                deltaTime = (float)(m_stopWatch.Elapsed.TotalMilliseconds / 1000);
            }
        }
    }
}
