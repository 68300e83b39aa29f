/*
 * Provides the per-service object model. A ServiceObject registers with its service's UpdateLoop
 * on construction, then gets Start once and Update on every pass of that loop. It records each
 * event handler it adds so Destroy can unregister them all. UpdateLoop keeps objects in a
 * ServiceObjectContainer whose slots are reused after removal, and each object's InnerID is its
 * slot index. Messages leave through BaseService.Deliver, and protocol packets are always
 * addressed to the Gate service.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 代理引用，容器使用
/// </summary>
public class DelegateRef
{
    public int id;
    public Delegate del;

    public DelegateRef(int _id, Delegate _del)
    {
        id = _id;
        del = _del;
    }
}

/// <summary>
/// 服务对象: 挂在一个服务的UpdateLoop上, 在该服务的线程里Start, Update, 并接收该服务的事件
/// </summary>
public class ServiceObject
{
    /// <summary>
    /// Slot index assigned by UpdateLoop.RegisterGameObject; RemoveGameObject frees exactly this
    /// slot.
    /// </summary>
    public int InnerID;
    public bool m_started;
    public bool m_enable = true;
    public bool m_destroyed;

    private BaseService m_service;
    private List<DelegateRef> m_events = new List<DelegateRef>();

    /// <summary>
    /// 两次update的时间间隔(秒)
    /// </summary>
    public static float deltaTime
    {
        get { return GameService.deltaTime; }
    }

    /// <summary>
    /// svcid: 对象所属服务的ServiceID; 没有这个服务时对象不被更新, 也收不到事件
    /// </summary>
    public ServiceObject(uint svcid)
    {
        // An id past the end of the array, or an empty slot, leaves m_service null. The object is
        // then never registered, and AddEvent, RemoveEvent and SendEvent do nothing.
        BaseService[] svcArr = ServiceManager.Instance.m_svcArr;
        if (svcid < svcArr.Length)
            m_service = svcArr[svcid];
        if (m_service != null)
            m_service.m_updloop.RegisterGameObject(this);
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnDestroy()
    {
    }

    /// <summary>
    /// 销毁对象: 不再Update, 注销它的事件处理函数
    /// </summary>
    public static void Destroy(ServiceObject obj)
    {
        if (obj == null || obj.m_destroyed)
            return;
        // Set first so that a second Destroy returns early. m_events is only filled when m_service
        // exists, so the loop below is empty for objects without a service.
        obj.m_destroyed = true;
        foreach (DelegateRef dr in obj.m_events)
            obj.m_service.m_evloop.RemoveEvent(dr.id, dr.del);
        obj.m_events.Clear();
        obj.OnDestroy();
        // Freeing the slot lets a later registration reuse this index.
        if (obj.m_service != null)
            obj.m_service.m_updloop.RemoveGameObject(obj);
    }

    public static void SetActive(ServiceObject obj, bool active)
    {
        if (obj != null)
            obj.m_enable = active;
    }

    /// <summary>
    /// 交给注册了该事件的服务去处理
    /// </summary>
    public static void ProcessEvent(BaseEvent ev)
    {
        BaseService.Deliver(0, ev);
    }

    public void AddEvent(int id, Delegate del)
    {
        if (m_service == null)
            return;
        m_events.Add(new DelegateRef(id, del));
        m_service.AddEvent(id, del);
    }

    public void AddEvent<T>(int id, Action<T> handler) where T : BaseEvent
    {
        AddEvent(id, (Delegate)handler);
    }

    /// <summary>
    /// 委托按目标对象和方法比较
    /// </summary>
    public void RemoveEvent(int id, Delegate del)
    {
        if (m_service == null)
            return;
        // Every matching entry is dropped from the local record, so Destroy will not try to remove
        // it again.
        m_events.RemoveAll(dr => dr.id == id && dr.del.Equals(del));
        m_service.m_evloop.RemoveEvent(id, del);
    }

    public void PostEvent(int svcid, BaseEvent ev)
    {
        BaseService.Deliver(svcid, ev);
    }

    public void PostEvent(uint svcid, BaseEvent ev)
    {
        BaseService.Deliver((int)svcid, ev);
    }

    /// <summary>
    /// 立即在本服务的线程里调用处理函数
    /// </summary>
    public void SendEvent(BaseEvent ev)
    {
        if (m_service != null)
            m_service.SendEvent(ev);
    }

    public void PostProto(SendProtoEvent ev)
    {
        BaseService.Deliver(ServiceID.Gate, ev);
    }

    public void PostProto(int protoid, object proto, int userid)
    {
        SendProtoEvent ev = new SendProtoEvent(protoid, userid);
        ev.proto = proto;
        PostProto(ev);
    }

    /// <summary>
    /// 发给机器人或场地设备, 对方应答前由Gate重发; bUDPReliable为false时只发一次
    /// </summary>
    public void PostUDPReliableProto(int protoid, object proto, int userid, bool bUDPReliable = true)
    {
        SendProtoEvent ev = new SendProtoEvent(protoid, userid);
        ev.proto = proto;
        ev.bUDPReliable = bUDPReliable;
        PostProto(ev);
    }

    public void PostUDPReliableProto(SendProtoEvent ev)
    {
        ev.bUDPReliable = true;
        PostProto(ev);
    }
}

/// <summary>
/// 服务对象容器: 按加入的先后遍历, 可在遍历中添加; 移除的位置留给以后加入的对象
/// </summary>
public class ServiceObjectContainer
{
    private List<ServiceObject> m_objs = new List<ServiceObject>();
    private Stack<int> m_free = new Stack<int>();

    public int Add(ServiceObject obj)
    {
        if (m_free.Count > 0)
        {
            // Freed slots are reused last-in first-out. With A, B and C at 0-2, removing 1 and
            // then adding D puts D at 1.
            int index = m_free.Pop();
            m_objs[index] = obj;
            return index;
        }
        m_objs.Add(obj);
        return m_objs.Count - 1;
    }

    public void RemoveAt(int index)
    {
        m_objs[index] = null;
        m_free.Push(index);
    }

    public ServiceObject GetGameObject(int id)
    {
        return m_objs[id];
    }

    public IEnumerable<ServiceObject> GetIterator()
    {
        // Count is read on each step, so objects appended during iteration are visited in the same
        // pass. An object placed into a freed slot the cursor has already passed waits for the
        // next pass, and freed slots are skipped as null.
        for (int i = 0; i < m_objs.Count; i++)
        {
            if (m_objs[i] != null)
                yield return m_objs[i];
        }
    }
}

/// 服务对象，逻辑通过服务去call
public class UpdateLoop
{
    private ServiceObjectContainer m_list = new ServiceObjectContainer();

    public ServiceObject GetObject(int objId)
    {
        return m_list.GetGameObject(objId);
    }

    public int RegisterGameObject(ServiceObject obj)
    {
        // The slot index is written into the object so that RemoveGameObject can find it later.
        lock (m_list)
            obj.InnerID = m_list.Add(obj);
        return obj.InnerID;
    }

    public void RemoveGameObject(ServiceObject obj)
    {
        lock (m_list)
            m_list.RemoveAt(obj.InnerID);
    }

    //主循环，循环调用各种对象，服务装配
    public void Update()
    {
        IEnumerable<ServiceObject> objs = m_list.GetIterator();
        foreach (ServiceObject gameObj in objs)
        {
            // Start runs once, in the same pass just before the object's first Update, even for
            // disabled objects. Disabled or destroyed objects then skip Update.
            if (!gameObj.m_started)
            {
                gameObj.Start();
                gameObj.m_started = true;
            }

            if (!gameObj.m_destroyed && gameObj.m_enable)
            {
                gameObj.Update();
            }
        }
    }
}
