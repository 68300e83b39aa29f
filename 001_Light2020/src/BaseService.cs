/*
 * Routes events between services. Deliver walks ServiceManager.Instance.m_svcArr and queues an
 * event on the addressed service's EventLoop and on every other service whose loop has a handler
 * for that event id. A loop's queue is drained by whichever thread calls GetEvent or
 * RunInMainThread, and SendEvent runs the handlers on that thread. Handler lists are guarded by a
 * lock on the dictionary; the queue is concurrent and needs no lock. BaseService pairs one
 * EventLoop with one UpdateLoop, and WorkProc, the thread entry, only calls the overridable
 * RunUpdateLoop.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

/// <summary>
/// 服务的事件循环: 别的线程投递的事件进队列, 服务线程取出后交给本服务注册的处理函数
/// </summary>
public class EventLoop
{
    private ConcurrentQueue<BaseEvent> m_queue = new ConcurrentQueue<BaseEvent>();
    /// <summary>
    /// Handlers are kept per event id. A delegate added twice is stored twice and runs twice per
    /// event; RemoveEvent drops only the first matching entry.
    /// </summary>
    private Dictionary<int, List<Delegate>> m_handlers = new Dictionary<int, List<Delegate>>();

    public void PostEvent(BaseEvent ev)
    {
        m_queue.Enqueue(ev);
    }

    /// <summary>
    /// 队列为空时返回null
    /// </summary>
    public BaseEvent GetEvent()
    {
        BaseEvent ev;
        return m_queue.TryDequeue(out ev) ? ev : null;
    }

    public void AddEvent(int id, Delegate del)
    {
        lock (m_handlers)
        {
            if (!m_handlers.ContainsKey(id))
                m_handlers[id] = new List<Delegate>();
            m_handlers[id].Add(del);
        }
    }

    public void RemoveEvent(int id, Delegate del)
    {
        lock (m_handlers)
        {
            if (m_handlers.ContainsKey(id))
                m_handlers[id].Remove(del);
        }
    }

    public bool HasEvent(int id)
    {
        lock (m_handlers)
        {
            // An id whose handlers were all removed keeps an empty list. The count check makes
            // HasEvent false for it, so Deliver stops queuing that event on this service.
            return m_handlers.ContainsKey(id) && m_handlers[id].Count > 0;
        }
    }

    /// <summary>
    /// 在当前线程立即调用该事件的所有处理函数; 一个处理函数出错只记日志, 不影响其他处理函数和服务线程
    /// </summary>
    public void SendEvent(BaseEvent ev)
    {
        Delegate[] dels;
        lock (m_handlers)
        {
            if (!m_handlers.ContainsKey(ev.eventId))
                return;
            // The list is copied under the lock and invoked outside it. A handler can then add or
            // remove handlers without disturbing this loop and without holding the lock.
            dels = m_handlers[ev.eventId].ToArray();
        }
        foreach (Delegate del in dels)
        {
            try
            {
                del.DynamicInvoke(ev);
            }
            catch (Exception e)
            {
                // DynamicInvoke wraps a handler's exception in TargetInvocationException, so it is
                // unwrapped to log the handler's own error.
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Shell.LogError("事件[{0}]处理异常: {1}", ev.eventId, inner);
            }
        }
    }

    /// <summary>
    /// 在调用线程(UI线程)处理队列里的全部事件, 给没有自己线程的服务用
    /// </summary>
    public void RunInMainThread()
    {
        BaseEvent ev;
        while ((ev = GetEvent()) != null)
            SendEvent(ev);
    }
}

/// <summary>
/// 服务基类: 一个事件循环和一个UpdateLoop; 有线程的服务在WorkProc里跑RunUpdateLoop
/// </summary>
public class BaseService
{
    public int SvcID;
    public string SvcName;
    public Thread m_thread;
    public EventLoop m_eventLoop = new EventLoop();
    public UpdateLoop m_updloop = new UpdateLoop();

    public BaseService(int svcid)
    {
        SvcID = svcid;
    }

    public EventLoop EventLoop
    {
        get { return m_eventLoop; }
    }

    public virtual void Init()
    {
    }

    public virtual void RunUpdateLoop()
    {
    }

    /// <summary>
    /// 服务线程入口
    /// </summary>
    public void WorkProc()
    {
        RunUpdateLoop();
    }

    public void PostEvent(int svcid, BaseEvent ev)
    {
        Deliver(svcid, ev);
    }

    /// <summary>
    /// 把事件投递到服务svcid的队列, 也投递给注册了该事件的其他服务: 处理函数注册在哪个服务, 就在哪个服务的线程里收到
    /// </summary>
    public static void Deliver(int svcid, BaseEvent ev)
    {
        if (ev == null)
            return;
        foreach (BaseService svc in ServiceManager.Instance.m_svcArr)
        {
            // A service that is both the target and a listener is still queued only once. Empty
            // slots are skipped.
            if (svc != null && (svc.SvcID == svcid || svc.m_eventLoop.HasEvent(ev.eventId)))
                svc.m_eventLoop.PostEvent(ev);
        }
    }
}
