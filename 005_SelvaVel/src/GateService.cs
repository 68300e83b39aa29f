/*
 * Runs the gate thread as a loop of roughly 20 ms frames. Each frame ticks the update loop, then
 * drains the event queue until the frame time is used up, sleeping 1 ms whenever the queue is
 * empty. An event with id 0 ends the thread, and the measured frame length is published in
 * deltaTime in seconds.
 */
using System.Diagnostics;
using DotNetty.Transport.Channels;
using System.Threading;

#region Gate服务器，负责处理同客户端及还他服务器的网路通信
public class GateService : BaseService
{
    GateManager m_gateMgr = null;

    protected override void Awake()
    {
        base.Awake();
       
    }

    /// <summary>
    /// 服务器初始化
    /// </summary>
    public override void Init()
    {
        m_gateMgr = GateManager.Instance;
        base.Init();
    }

    /// <summary>
    /// 服务器启动
    /// </summary>
    protected override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// 在服务器关闭后进行的操作
    /// </summary>
    public override void OnCloseService()
    {
        ServiceObject.Destroy(m_gateMgr);
    }

    /// <summary>
    /// 主update循环
    /// </summary>
    public override void RunUpdateLoop()
    {
        Stopwatch sw = new Stopwatch();
        BaseEvent req = null;

        int period = 20;

        while (true)
        {
            sw.Restart();
            m_updloop.Update();

            while (sw.ElapsedMilliseconds < period)
            {
                req = m_evloop.GetEvent();
                if (req == null)
                {
                    Thread.Sleep(1);
                    continue;
                }

                if (req.id == 0)
                {
                    Shell.LogErrorOnConsole("ev.id == 0, 线程正常退出");
                    return;
                }

                m_evloop.SendEvent(req);
            }

            // Example: a 23 ms frame against period 20 sets the next period to 17, which pays back
            // the drift. An overrun of more than 20 ms reports the old period and resets it to 20.
            int currTime = (int)sw.ElapsedMilliseconds;
            if(currTime >= period && currTime <= period + 20)
            {
                period = period - currTime + 20;
            }
            else if(currTime > period + 20)
            {
                //满载
                currTime = period;
                period = 20;
            }
            deltaTime = (float)currTime / 1000f;
        }
    }

    public static float deltaTime = 0;
}

#endregion
