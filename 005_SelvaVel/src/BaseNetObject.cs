/*
 * Root of every networked object: it takes the NetObjectManager singleton at construction, and
 * each Update serializes rdata and broadcasts the JSON as a SyncProto to all simulators.
 * Subclasses assign netId, ObjectType and rdata, and OnDestroy unregisters the object by netId.
 */
using SimulatorClientProto;
using Newtonsoft.Json;

/// <summary>
/// 基础网络对象 所有的网络对象基于该类
/// </summary>
public class BaseNetObject : GameServiceObject
{

    public int netId;    //网络对象标识 通信依据

    public int ObjectType;      //网络对象类型 侧重点表征对象行为 枚举
    public NetObjectManager m_noMgr;     //网络对象管理器

    // 用于向下转型的根数据对象
    public ReflectData rdata = null;

    public BaseNetObject()
    {
        m_noMgr = NetObjectManager.Instance;
    }

    public override void OnDestroy()
    {
        m_noMgr.RemoveNetObject(netId);
        base.OnDestroy();
    }

    public override void Update()
    {
        if (rdata != null)
        {
            var tmp = rdata.Serialize();
            // Serialize returns null when no field is due, so a frame with nothing to send posts
            // nothing.
            if (tmp != null)
            {
                SyncProto syncProto = new SyncProto();
                syncProto.NetWorkId = netId;
                syncProto.JsonContent = tmp;
                syncProto.RouteType = 1;
                PostProto(ProtoDef.SyncProto, syncProto, UserID.SIMULATOR_INDEX_ALL);
            }
        }
    }

    public virtual void OnRemoteEvent(RemoteEvent re)
    {
    }
}
