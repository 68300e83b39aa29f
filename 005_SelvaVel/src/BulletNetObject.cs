/*
 * A networked projectile: construction, through NetObject, gives it a fresh netId and registers
 * it. Destruction broadcasts a DestroyAck with its owner and netId to all simulators, then removes
 * the bullet from NetBulletManager's list before the base teardown.
 */
using SimulatorClientProto;
using System.Collections.Generic;
public class BulletNetObject : NetObject
{
    NetBulletManager m_netBulletMgr = NetBulletManager.Instance;
    public BulletNetObject()
    {
        rdata = new SvcBulletNetData();
        ObjectType = 1;
    }

    public SvcBulletNetData RtData
    {
        get
        {
            return (SvcBulletNetData)rdata;
        }
        set
        {
            rdata = value;
        }
    }

    public override void OnDestroy()
    {
        DestroyAck ack = new DestroyAck();
        ack.UserId = RtData.userId;
        ack.NetWorkId = netId;
        PostProto(ProtoDef.DestroyAck, ack, UserID.SIMULATOR_INDEX_ALL);
        m_netBulletMgr.bullets.Remove(this);
        base.OnDestroy();
    }
}
