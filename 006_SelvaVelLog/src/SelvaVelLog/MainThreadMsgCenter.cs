/*
 * Queues events from any thread and runs their handlers later, on whichever thread calls
 * RunInMainThread. MainThreadMsgCenter only exposes one shared MainThreadLoop. That loop keeps a
 * handler list per event id and a queue of pending events, both guarded by one lock.
 */
using System;
using System.Collections.Generic;

namespace SelvaVelLog
{
    /// <summary>
    /// 网络线程收到的事件在这里排队, 由界面线程(Dispatcher空闲时)调用m_loop.RunInMainThread()执行
    /// </summary>
    public class MainThreadMsgCenter
    {
        private static readonly MainThreadMsgCenter m_instance = new MainThreadMsgCenter();

        public static MainThreadMsgCenter Instance
        {
            get { return m_instance; }
        }

        public MainThreadLoop m_loop = new MainThreadLoop();
    }

    /// <summary>
    /// 事件ID -> 回调; PostEvent可在任何线程调用, 回调只在调用RunInMainThread或SendEvent的线程上执行
    /// </summary>
    public class MainThreadLoop
    {
        private object m_lock = new object();
        private Queue<BaseEvent> m_events = new Queue<BaseEvent>();
        private Dictionary<int, List<Delegate>> m_handlers = new Dictionary<int, List<Delegate>>();

        public void AddEvent(int id, Delegate del)
        {
            lock (m_lock)
            {
                List<Delegate> list;
                if (!m_handlers.TryGetValue(id, out list))
                {
                    list = new List<Delegate>();
                    m_handlers[id] = list;
                }
                list.Add(del);
            }
        }

        public void RemoveEvent(int id, Delegate del)
        {
            lock (m_lock)
            {
                List<Delegate> list;
                if (m_handlers.TryGetValue(id, out list))
                    list.Remove(del);
            }
        }

        public void PostEvent(BaseEvent ev)
        {
            lock (m_lock)
            {
                m_events.Enqueue(ev);
            }
        }

        public void SendEvent(BaseEvent ev)
        {
            Delegate[] dels;
            lock (m_lock)
            {
                List<Delegate> list;
                if (!m_handlers.TryGetValue(ev.id, out list))
                    return;
                // Handlers are copied under the lock and invoked outside it. A handler that adds
                // or removes handlers therefore does not change this dispatch, and the lock is not
                // held while handlers run. An id with no list is ignored.
                dels = list.ToArray();
            }
            foreach (Delegate del in dels)
            {
                try
                {
                    del.DynamicInvoke(ev);
                }
                catch (Exception e)
                {
                    // DynamicInvoke wraps a handler's exception in TargetInvocationException, so
                    // the inner message is the one logged. The remaining handlers still run.
                    Shell.LogError(string.Format("event {0} : {1}", ev.id, (e.InnerException ?? e).Message));
                }
            }
        }

        public void RunInMainThread()
        {
            BaseEvent[] events;
            lock (m_lock)
            {
                if (m_events.Count == 0)
                    return;
                // The queue is copied and cleared in one step, so events posted while these
                // handlers run wait for the next call.
                events = m_events.ToArray();
                m_events.Clear();
            }
            foreach (BaseEvent ev in events)
                SendEvent(ev);
        }
    }
}
