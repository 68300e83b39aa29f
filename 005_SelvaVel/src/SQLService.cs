/*
 * Runs the database service thread. MySqlManager's singleton is taken at Start and destroyed when
 * the service closes. RunUpdateLoop alternates one update pass with roughly 20 ms of event
 * handling until an event with id 0 arrives.
 */
using System.Diagnostics;
using System.Threading;

/// <summary>
/// 数据库服务: 在自己的线程里把比赛记录写进MySQL (MySqlManager)
/// </summary>
public class SQLService : BaseService
{
    private MySqlManager m_sqlMgr = null;

    protected override void Start()
    {
        m_sqlMgr = MySqlManager.Instance;
        base.Start();
    }

    public override void OnCloseService()
    {
        ServiceObject.Destroy(m_sqlMgr);
    }

    public override void RunUpdateLoop()
    {
        BaseEvent ev = null;
        Stopwatch sw = new Stopwatch();
        int period = 20;
        while (true)
        {
            sw.Restart();
            m_updloop.Update();

            // Events are drained until the period runs out. An empty queue costs a 1 ms sleep, so
            // an idle cycle still lasts about 20 ms.
            while (sw.ElapsedMilliseconds < period)
            {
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
        }
    }
}
