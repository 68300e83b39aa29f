/*
 * Base for objects spawned at runtime, such as bullets and robots. The constructor draws a new
 * netId from NetObjectManager and registers the object. Update repeats the SyncProto broadcast
 * without calling base.Update, so one frame posts at most one sync.
 */
using SimulatorClientProto;

public class NetObject : BaseNetObject
{
    public NetObject()
    {
        netId = m_noMgr.GetNextNetId();
        m_noMgr.AddNetObject(this);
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
            if (tmp != null)
            {
                SyncProto syncProto = new SyncProto();
                syncProto.NetWorkId = netId;
                syncProto.JsonContent = tmp;
                syncProto.RouteType  = 1;
                PostProto(ProtoDef.SyncProto, syncProto, UserID.SIMULATOR_INDEX_ALL);
            }
        }
    }
}
