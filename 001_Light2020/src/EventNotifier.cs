/*
 * Scopes handler registrations to one service. AddEvent registers on that service's EventLoop and
 * records the id and delegate in m_events, so Clear can later remove exactly the handlers this
 * notifier added. The loop is looked up in ServiceManager.Instance.m_svcArr on every call. If the
 * id is out of range or the slot is empty, adding, removing and sending do nothing. Posting goes
 * through BaseService.Deliver, so the event also reaches other services that listen for its id.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 事件通知器: 处理函数注册在服务svcId上, 在该服务的线程里收到事件
/// </summary>
public class EventNotifier : INotifier
{
    private int m_svcId;
    private List<DelegateRef> m_events = new List<DelegateRef>();

    public EventNotifier(int svcId)
    {
        m_svcId = svcId;
    }

    /// <summary>
    /// The cast is unchecked. Values above int.MaxValue become negative, so Loop returns null for
    /// them.
    /// </summary>
    public EventNotifier(uint svcId) : this((int)svcId)
    {
    }

    private EventLoop Loop
    {
        get
        {
            BaseService[] svcArr = ServiceManager.Instance.m_svcArr;
            if (m_svcId < 0 || m_svcId >= svcArr.Length || svcArr[m_svcId] == null)
                return null;
            return svcArr[m_svcId].EventLoop;
        }
    }

    public void AddEvent(int id, Delegate del)
    {
        EventLoop loop = Loop;
        if (loop == null)
            return;
        lock (m_events)
            m_events.Add(new DelegateRef(id, del));
        loop.AddEvent(id, del);
    }

    public void RemoveEvent(int id, Delegate del)
    {
        EventLoop loop = Loop;
        if (loop == null)
            return;
        lock (m_events)
            m_events.RemoveAll(dr => dr.id == id && dr.del.Equals(del));
        loop.RemoveEvent(id, del);
    }

    /// <summary>
    /// 投递到本通知器的服务(以及注册了该事件的其他服务)
    /// </summary>
    public void PostEvent(BaseEvent ev)
    {
        BaseService.Deliver(m_svcId, ev);
    }

    public void PostEvent(int svcId, BaseEvent ev)
    {
        BaseService.Deliver(svcId, ev);
    }

    public void PostEvent(uint svcId, BaseEvent ev)
    {
        BaseService.Deliver((int)svcId, ev);
    }

    /// <summary>
    /// 立即在当前线程调用本服务的处理函数
    /// </summary>
    public void SendEvent(BaseEvent ev)
    {
        EventLoop loop = Loop;
        if (loop != null)
            loop.SendEvent(ev);
    }

    /// <summary>
    /// 注销本通知器注册的所有处理函数
    /// </summary>
    public void Clear()
    {
        EventLoop loop = Loop;
        lock (m_events)
        {
            if (loop != null)
            {
                foreach (DelegateRef dr in m_events)
                    loop.RemoveEvent(dr.id, dr.del);
            }
            m_events.Clear();
        }
    }
}
