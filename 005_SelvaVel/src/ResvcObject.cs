/*
 * Base for the arena's fixed resource objects. It keeps the owning user id, takes a netId derived
 * from that id from NetObjectManager, and registers itself. Each Update broadcasts the serialized
 * rdata as a SyncProto without calling base.Update.
 */
using SimulatorClientProto;
public class ResvcObject : BaseNetObject
{
    public int userid;
    public ResvcObject(int uid)
    {
        userid = uid;
        netId = m_noMgr.GetNextRescvId(uid);
        m_noMgr.AddNetObject(this);
    }

    public override void OnDestroy()
    {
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
                syncProto.RouteType = 1;
                PostProto(ProtoDef.SyncProto, syncProto, UserID.SIMULATOR_INDEX_ALL);
            }
        }
    }
}
