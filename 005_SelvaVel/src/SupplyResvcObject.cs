/*
 * Simulates a supply station. Reload and release requests update its synced data, and each gets an
 * acceptance ack sent back to the station's user id. Every 0.2 s it posts a state report into the
 * Game service before syncing.
 */
using SimulatorClientProto;

public class SupplyResvcObject : ResvcObject
{
    private float reportTime=0;
    public SupplyResvcObject(int uid) : base(uid)
    {
        rdata = new SvcSupplyNetData();
        ObjectType = 4;

    }

    public SvcSupplyNetData RtData
    {
        get
        {
            return (SvcSupplyNetData)rdata;
        }
        set
        {
            rdata = value;
        }
    }


    public void OnSupplyReload(SupplyReloadReq proto)
    {
        RtData.reloadEnable = proto.reloadEnable;
        SupplyReloadAck ack = new SupplyReloadAck();
        // Requests are accepted without any check on their content.
        ack.isAccept = 1;
        PostProto(ProtoDef.SupplyReloadAck, ack, userid);
        Shell.LogSuc_Debug(LogType.Log_Other, 0, "Simu加弹机构[{0}]装载{1}，reloadEnable = {2}",userid,RtData.totalBoxNum,RtData.reloadEnable);
    }

    public void OnSupplyFreed(SupplyFreedReq proto)
    {
        RtData.freedBoxNum = proto.boxFreedNum;
        SupplyFreedAck ack = new SupplyFreedAck();
        ack.isAccept = 1;
        PostProto(ProtoDef.SupplyFreedAck, ack, userid);
        Shell.LogSuc_Debug(LogType.Log_Other, 0, "Simu加弹机构[{0}]释放{1}", userid, RtData.freedBoxNum);
    }

    public override void Update()
    {
        reportTime += GameService.deltaTime;
        // Subtracting 0.2 keeps the period steady across uneven frames.
        if (0.2f<=reportTime)
        {
            reportTime -= 0.2f;
            SupplyReport proto = new SupplyReport();
            // The report claims 100 ready boxes and state 1; only the freed count comes from the
            // data.
            proto.box_readyNum = 100;
            proto.box_freedNum = RtData.freedBoxNum;
            proto.state = 1;
            RecvProtoEvent recvEvent = new RecvProtoEvent(ProtoDef.SupplyStateReport, userid);
            recvEvent.proto = proto;
            PostEvent(ServiceID.Game, recvEvent);
        }
        base.Update();
    }
}
