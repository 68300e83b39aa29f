/*
 * Each object attaches itself in its constructor to the UpdateLoop of the service at that index in
 * ServiceManager.Instance.m_svcArr, and keeps the returned index as InnerID. An index out of range
 * or an empty slot leaves the object unregistered. Destroy detaches an object only once, guarded
 * by m_destroyed. The container stores objects by slot. Removing an object nulls its slot and
 * pushes the index on a free stack. Add reuses the most recently freed index before growing the
 * list, so the indexes of the remaining objects never shift.
 */
using System.Collections.Generic;

/// <summary>
/// 服务对象: 挂在一个服务的UpdateLoop上, 在该服务的线程里Start, Update
/// </summary>
public class ServiceObject
{
    public int InnerID;
    public bool m_started;
    public bool m_enable = true;
    public bool m_destroyed;

    private BaseService m_service;

    /// <summary>
    /// svcId: 对象所属服务的ServiceID; 没有这个服务时对象不被更新
    /// </summary>
    public ServiceObject(int svcId)
    {
        BaseService[] svcArr = ServiceManager.Instance.m_svcArr;
        if (svcId >= 0 && svcId < svcArr.Length)
            m_service = svcArr[svcId];
        if (m_service != null)
            InnerID = m_service.m_updloop.RegisterGameObject(this);
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// 销毁对象: 不再Update; obj为null时什么也不做
    /// </summary>
    public static void Destroy(ServiceObject obj)
    {
        if (obj == null || obj.m_destroyed)
            return;
        obj.m_destroyed = true;
        if (obj.m_service != null)
            obj.m_service.m_updloop.RemoveGameObject(obj);
    }

    /// <summary>
    /// 发送协议包, 交给Gate服务
    /// </summary>
    public void PostProto(int protoid, object proto)
    {
        SendProtoEvent ev = new SendProtoEvent(protoid);
        ev.proto = proto;
        BaseService.Deliver(ServiceID.Gate, ev);
    }
}

/// <summary>
/// 服务对象容器: 按加入的先后遍历, 遍历中加入的对象本轮也会遍历到; 移除的位置留给以后加入的对象
/// </summary>
public class ServiceObjectContainer
{
    private List<ServiceObject> m_objs = new List<ServiceObject>();
    private Stack<int> m_free = new Stack<int>();

    public int Add(ServiceObject obj)
    {
        if (m_free.Count > 0)
        {
            // For example, after removing index 2 and then 5, the next Add reuses 5 and the one
            // after reuses 2.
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
        for (int i = 0; i < m_objs.Count; i++)
        {
            if (m_objs[i] != null)
                yield return m_objs[i];
        }
    }
}
