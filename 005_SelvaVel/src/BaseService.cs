/*
 * Gives each service its own thread and event loop. Other threads post events into a service's
 * lock-free queue through Deliver. GetEvent removes queued events one at a time, and SendEvent
 * calls the handlers registered for an event's id. Registering a handler through
 * BaseService.AddEvent also sends Gate a Register_AddEvent_SvcID_Event naming the id and this
 * service. Deliver posts directly when svcid indexes a live entry in ServiceManager's array;
 * otherwise it fans out to every service holding a handler for that id.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using LockFreeQueue;

/// <summary>
/// 服务对象挂在哪个服务上, 值就是该服务在ServiceManager.m_svcArr里的ServiceID
/// </summary>
public enum ServiceType
{
    /// <summary>
    /// Service_Game shares GameObject's value, so the two names compare equal and cannot both
    /// appear as case labels.
    /// </summary>
    GateObject = ServiceID.Gate,
    GameObject = ServiceID.Game,
    SQLObject = ServiceID.SQL,
    LogionObject = ServiceID.Login,
    ChatObject = ServiceID.Chat,
    DataSyncObject = ServiceID.DataSync,
    OBServeObject = ServiceID.OBSystem,

    Service_Game = ServiceID.Game,
}

/// <summary>
/// 服务的事件循环: 别的线程投递的事件进队列, 服务线程取出后交给注册的处理函数
/// </summary>
public class EventLoop
{
    public LockFreeQueue<BaseEvent> queEvent = new LockFreeQueue<BaseEvent>();
    /// <summary>
    /// Every access to this dictionary locks on the dictionary itself.
    /// </summary>
    private Dictionary<int, List<Delegate>> m_handlers = new Dictionary<int, List<Delegate>>();

    public void PostEvent(BaseEvent ev)
    {
        queEvent.Enqueue(ev);
    }

    /// <summary>
    /// 队列为空时返回null
    /// </summary>
    public BaseEvent GetEvent()
    {
        return queEvent.Dequeue();
    }

    public void AddEvent(int id, Delegate del)
    {
        lock (m_handlers)
        {
            if (!m_handlers.ContainsKey(id))
                m_handlers[id] = new List<Delegate>();
            // Adding the same delegate twice makes it run twice per event; RemoveEvent removes one
            // occurrence at a time.
            m_handlers[id].Add(del);
        }
    }

    public void RemoveEvent(int id, Delegate del)
    {
        lock (m_handlers)
        {
            // An emptied list stays in the dictionary, which is why HasEvent also checks Count.
            if (m_handlers.ContainsKey(id))
                m_handlers[id].Remove(del);
        }
    }

    public bool HasEvent(int id)
    {
        lock (m_handlers)
        {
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
            if (!m_handlers.ContainsKey(ev.id))
                return;
            // Handlers are copied under the lock and invoked outside it, so a handler can add or
            // remove handlers without deadlocking or disturbing this loop.
            dels = m_handlers[ev.id].ToArray();
        }
        foreach (Delegate del in dels)
        {
            try
            {
                // DynamicInvoke checks the argument against the handler's parameter type at run
                // time. A handler declared for another event class throws here, and the error is
                // logged.
                del.DynamicInvoke(ev);
            }
            catch (Exception e)
            {
                // A handler's own exception arrives wrapped in TargetInvocationException, so the
                // inner exception is logged to show the real cause.
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Shell.LogErrorOnConsole("事件[{0}]处理异常: {1}", ev.id, inner);
            }
        }
    }
}

/// <summary>
/// 服务基类, 每个服务一个线程: WorkProc依次调用Awake, Start, RunUpdateLoop
/// </summary>
public class BaseService
{
    public int SvcID;
    public string SvcName;
    public System.Threading.Thread m_thread;
    public EventLoop m_evloop = new EventLoop();
    public UpdateLoop m_updloop = new UpdateLoop();

    public virtual void Init()
    {
    }

    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
    }

    public virtual void RunUpdateLoop()
    {
    }

    public virtual void OnCloseService()
    {
    }

    /// <summary>
    /// 服务线程入口
    /// </summary>
    public void WorkProc()
    {
        // OnCloseService runs only after RunUpdateLoop returns. An exception in any step ends the
        // thread before reaching it.
        Awake();
        Start();
        RunUpdateLoop();
        OnCloseService();
    }

    /// <summary>
    /// 在本服务注册事件处理函数, 并告诉Gate这个id的包要转给本服务
    /// </summary>
    public void AddEvent(int id, Delegate del)
    {
        // The registration reaches Gate as a queued event, so Gate learns about the id only when
        // it processes that event.
        m_evloop.AddEvent(id, del);
        Deliver(ServiceID.Gate, new Register_AddEvent_SvcID_Event(id, SvcID));
    }

    public void PostEvent(int svcid, BaseEvent ev)
    {
        Deliver(svcid, ev);
    }

    public void SendEvent(BaseEvent ev)
    {
        m_evloop.SendEvent(ev);
    }

    public void PostProto(SendProtoEvent ev)
    {
        Deliver(ServiceID.Gate, ev);
    }

    /// <summary>
    /// 把事件投递到服务svcid的队列; svcid不是一个服务时(广播、模块号、0等), 投递给注册了该事件的每个服务
    /// </summary>
    public static void Deliver(int svcid, BaseEvent ev)
    {
        if (ev == null)
            return;
        BaseService[] svcArr = ServiceManager.Instance.m_svcArr;
        // For example, ServiceID.Gate indexes a live service and is posted to directly. A svcid of
        // 0, a negative value, one past the end, or a null slot falls through to the broadcast.
        if (svcid > 0 && svcid < svcArr.Length && svcArr[svcid] != null)
        {
            svcArr[svcid].m_evloop.PostEvent(ev);
            return;
        }
        // Only services that already handle ev.id receive a broadcast event; if none does, the
        // event is dropped.
        foreach (BaseService svc in svcArr)
        {
            if (svc != null && svc.m_evloop.HasEvent(ev.id))
                svc.m_evloop.PostEvent(ev);
        }
    }
}
