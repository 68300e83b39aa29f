using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

/// <summary>
/// Holds the UI's main-thread message loop. The network thread posts to it; the scripts register on it.
/// </summary>
public class ThreadPool
{
    public static MessageLoop MainLoop = new MessageLoop();
}

/// <summary>
/// Events are queued from any thread and handed out on the main thread, once per frame, to every
/// handler registered for their id. A handler takes the event as its one argument, typed as the
/// event's class (GameProgressNotify, RecvProtoEvent, ConnectEvent ...).
/// </summary>
public class MessageLoop
{
    Dictionary<int, List<Delegate>> m_handlers = new Dictionary<int, List<Delegate>>();
    ConcurrentQueue<BaseEvent> m_queue = new ConcurrentQueue<BaseEvent>();

    public void RegisterMessage(int id, Delegate handler)
    {
        if (!m_handlers.ContainsKey(id))
            m_handlers[id] = new List<Delegate>();
        m_handlers[id].Add(handler);
    }

    /// <summary>
    /// May be called from any thread.
    /// </summary>
    public void PostMessage(BaseEvent ev)
    {
        m_queue.Enqueue(ev);
    }

    /// <summary>
    /// Called once per frame on the main thread. Events posted by a handler wait for the next frame.
    /// </summary>
    public void RunInMainThread()
    {
        int count = m_queue.Count;
        BaseEvent ev;
        while (count-- > 0 && m_queue.TryDequeue(out ev))
        {
            List<Delegate> list;
            if (!m_handlers.TryGetValue(ev.id, out list))
                continue;
            foreach (Delegate handler in list.ToArray())
            {
                try
                {
                    handler.DynamicInvoke(ev);
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.Log(e.InnerException ?? e);
                }
            }
        }
    }
}
