/*
 * A networked robot whose object type is supplied by its creator. Update keeps a one-second
 * wrapping timer before the inherited sync, and OnDestroy broadcasts a DestroyAck, then removes
 * the robot from NetRobotManager's list.
 */
using SimulatorClientProto;
using System.Collections.Generic;
public class RobotNetObject : NetObject
{
    public float time = 0;
    NetRobotManager m_netRobotMgr = NetRobotManager.Instance;
    public RobotNetObject(int _robotType)
    {
        rdata = new SvcRobotNetData();
        ObjectType = _robotType;
    }

    public SvcRobotNetData RtData
    {
        get
        {
            return (SvcRobotNetData)rdata;
        }
        set
        {
            rdata = value;
        }
    }

    public override void Update()
    {
        time += GameService.deltaTime;
        // Subtracting wraps the timer; for example, 1.02 becomes 0.02.
        if (time >= 1)
        {
            time -= 1;
        }
        base.Update();
    }

    public override void OnDestroy()
    {
        DestroyAck ack = new DestroyAck();
        ack.UserId = RtData.userId;
        ack.NetWorkId = netId;
        PostProto(ProtoDef.DestroyAck, ack, UserID.SIMULATOR_INDEX_ALL);
        m_netRobotMgr.robots.Remove(this);
        base.OnDestroy();
    }
}
