/*
 * Adapts INotifier to the single main-thread loop. It records each handler it adds so that Clear
 * removes only its own registrations and leaves other code's handlers in place.
 */
using System;
using System.Collections.Generic;

namespace SelvaVelLog
{
    /// <summary>
    /// 在界面线程的事件循环(MainThreadMsgCenter)上注册回调、发事件; 只有一个循环, svcId不用
    /// </summary>
    public class Notifier : INotifier
    {
        private MainThreadLoop m_loop = MainThreadMsgCenter.Instance.m_loop;
        private List<KeyValuePair<int, Delegate>> m_added = new List<KeyValuePair<int, Delegate>>();

        public void AddEvent(int id, Delegate dle)
        {
            m_loop.AddEvent(id, dle);
            m_added.Add(new KeyValuePair<int, Delegate>(id, dle));
        }

        public void RemoveEvent(int evtId, Delegate del)
        {
            m_loop.RemoveEvent(evtId, del);
            // Drops the matching record, so Clear will not remove this handler again.
            m_added.Remove(new KeyValuePair<int, Delegate>(evtId, del));
        }

        public void PostEvent(BaseEvent evt)
        {
            m_loop.PostEvent(evt);
        }

        public void PostEvent(int svcId, BaseEvent evt)
        {
            // svcId is ignored, and every event goes to the same queue.
            m_loop.PostEvent(evt);
        }

        public void SendEvent(BaseEvent ev)
        {
            // Runs the handlers at once on the calling thread, unlike PostEvent, which waits for
            // RunInMainThread.
            m_loop.SendEvent(ev);
        }

        /// <summary>
        /// 去掉这个Notifier注册的所有回调
        /// </summary>
        public void Clear()
        {
            foreach (KeyValuePair<int, Delegate> item in m_added)
                m_loop.RemoveEvent(item.Key, item.Value);
            m_added.Clear();
        }
    }
}
