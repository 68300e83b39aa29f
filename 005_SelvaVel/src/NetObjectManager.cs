/*
 * A singleton game service that routes simulator protocol messages and events. Its constructor
 * registers all handlers. Start then caches the robot, bullet and arena device managers those
 * handlers use, so Start must run before any message is handled. It tracks a master client user
 * id: the first simulator to log in becomes master, another is chosen when the master logs out,
 * and each change is broadcast. A dictionary keyed by network id holds the registered net objects,
 * which sync and destroy requests look up. The class also hands out sequential network ids and a
 * fixed receiver id per user id.
 */
using System;
using System.Collections.Generic;

public class NetObjectManager : GameServiceObject
{
    private static NetObjectManager m_instance;

    Dictionary<int, BaseNetObject> m_dic;
    /// <summary>
    /// Next network id to hand out. It starts at 51 and is reset to 1 by GetNextNetId once it
    /// reaches zero or below.
    /// </summary>
    int m_netid;

    NetRobotManager m_netRobotMgr;
    NetBulletManager m_netBulletMgr;
    ResrcArenaManager m_ArenaDevMgr;

    public static NetObjectManager Instance
    {
        get
        {
            // Lazy creation on first access, which also runs the constructor's event registration.
            if (m_instance == null) m_instance = new NetObjectManager();
            return m_instance;
        }
    }

    /// <summary>
    /// -1 means no master client is set.
    /// </summary>
    int m_masterClientUid = -1;

    public NetObjectManager()
        : base()
    {
        m_dic = new Dictionary<int, BaseNetObject>();
        m_netid = 51;

        AddEvent(ProtoDef.NotifyNetObjectsPoolReq, OnNotifyObjectsPoolReq);
        AddEvent(ProtoDef.InstantiationReq, OnInstantiationReq);
        AddEvent(ProtoDef.DestroyReq, OnDestroyReq);
        AddEvent(ProtoDef.SyncProto, OnSyncProto);
        AddEvent(ProtoDef.SimulatorRpc, OnSimulatorRpc);
        AddEvent(ProtoDef.SerializeProto, OnSerializeProto);
        AddEvent(ProtoDef.RemoteEvent, OnRemoteEvent);

        AddEvent(EventDef.SimulatorLoginInit, OnSimulatorLoginInit);
        AddEvent(EventDef.SimulatorLogoutNotify, OnSimulatorLogoutNotify);
        AddEvent(EventDef.SimutatorEnergySendProtoNotigy, OnSimuDeviceNotify);

        AddEvent(EventDef.NotifyGameProgress, OnNotifyGameState);
    }

    public override void Start()
    {
        m_netRobotMgr = NetRobotManager.Instance;
        m_netBulletMgr = NetBulletManager.Instance;
        m_ArenaDevMgr = ResrcArenaManager.Instance;
    }

    /// <summary>
    /// 协议响应集合
    /// </summary>
    private void OnSimulatorLogoutNotify(SimulatorLogoutNotifyEvent ev)
    {
        Shell.LogSuc_Game(LogType.Log_Other, 0, "模拟器[{0}]离线通知收到", ev.userid);
        // The robot and bullet cleanup runs before the master check, so the robots list read below
        // is taken after that cleanup.
        m_netRobotMgr.DestroyRobotByUserId(ev.userid);
        m_netBulletMgr.DestroyBulletByUserId(ev.userid);

        // Only a departing master triggers reassignment. With no robots left the id returns to -1;
        // otherwise the user id of the first robot in the list becomes master. The result is
        // broadcast in both cases.
        if (ev.userid == m_masterClientUid)
        {
            if (m_netRobotMgr.robots.Count == 0)
            {
                m_masterClientUid = -1;
            }
            else
            {
                m_masterClientUid = m_netRobotMgr.robots[0].RtData.userId;
            }
            BoradcastMaterClientUid();
        }
    }

    private void OnSimulatorLoginInit(SimulatorLoginInitEvent ev)
    {
        Shell.LogSuc_Game(LogType.Log_Other, 0, "模拟器[{0}]开始初始化", ev.userid);

        // The first simulator to initialize becomes master. Later logins keep the existing master
        // but still trigger the broadcast, so every simulator learns the current master.
        if (m_masterClientUid == -1)
        {
            m_masterClientUid = ev.userid;
        }
        BoradcastMaterClientUid();
    }

    private void BoradcastMaterClientUid()
    {
        SimulatorClientProto.MasterClientValidateAck ack = new SimulatorClientProto.MasterClientValidateAck();
        ack.UserId = m_masterClientUid;

        SendProtoEvent ev = new SendProtoEvent(ProtoDef.MasterClientValidateAck, 122);
        ev.proto = ack;
        PostProto(ev);

        Shell.LogSuc_Debug(LogType.Log_Other, 0, "通知所有模拟器端,MasterClient[{0}]", ack.UserId);
    }

    private void OnSimuDeviceNotify(SimuDeviceNotifyEvent ev)
    {
        // Passes the proto id, payload and user id on to the arena device manager unchanged.
        m_ArenaDevMgr.ProtoDispatch(ev.protoId, ev.proto, ev.userid);
    }


    private void OnNotifyGameState(NotifyGameProgressEvent ev)
    {
        // Arena device data is reset on the FREE, PREPARE, BATTLE and BATTLE_VALIDATE phases. Any
        // other progress value, such as FREEZE, leaves it untouched.
        if (ev.progress == GameProgressType.FREE ||
            ev.progress == GameProgressType.PREPARE ||
            ev.progress == GameProgressType.BATTLE ||
            ev.progress == GameProgressType.BATTLE_VALIDATE)
        {
            m_ArenaDevMgr.InitData();
        }
    }

    /// <summary>
    /// Answers a pool request with one NetworkObject entry per robot, followed by one per bullet.
    /// Each entry carries the user id, network id, object type, parent id and data bundle string.
    /// The reply goes only to the requesting user id.
    /// </summary>
    private void OnNotifyObjectsPoolReq(RecvProtoEvent ev)
    {
        SimulatorClientProto.NotifyNetObjectsPoolAck reqBody = new SimulatorClientProto.NotifyNetObjectsPoolAck();
        int selfUid = ((SimulatorClientProto.NotifyNetObjectsPoolReq)ev.proto).UserId;
        foreach (var robot in m_netRobotMgr.robots)
        {
            string str = robot.RtData.GetDataBunlde();
            SimulatorClientProto.NetworkObject netObj = new SimulatorClientProto.NetworkObject();
            netObj.UserId = robot.RtData.userId;
            netObj.NetWorkId = robot.netId;
            netObj.ObjectType = robot.ObjectType;
            netObj.ParentId = robot.RtData.parentId;
            netObj.JsonContent = str;
            reqBody.NetworkObjects.Add(netObj);
        }

        foreach (var bullet in m_netBulletMgr.bullets)
        {
            string str = bullet.RtData.GetDataBunlde();
            SimulatorClientProto.NetworkObject netObj = new SimulatorClientProto.NetworkObject();
            netObj.UserId = bullet.RtData.userId;
            netObj.NetWorkId = bullet.netId;
            netObj.ObjectType = bullet.ObjectType;
            netObj.ParentId = bullet.RtData.parentId;
            netObj.JsonContent = str;
            reqBody.NetworkObjects.Add(netObj);
        }

        SendProtoEvent sendEv = new SendProtoEvent(ProtoDef.NotifyNetObjectsPoolAck, selfUid);
        sendEv.proto = reqBody;
        PostProto(sendEv);
        Shell.LogSuc_Debug(LogType.Log_Other, 0, "同步网络对象池给模拟器端[{0}]", selfUid);
    }

    private void OnSimulatorRpc(RecvProtoEvent ev)
    {
        var proto = ev.proto as SimulatorClientProto.SimulatorRpc;
        // Relays the received RPC unchanged to the all-simulators target.
        PostProto(ProtoDef.SimulatorRpc, proto, UserID.SIMULATOR_INDEX_ALL);
    }

    private void OnSerializeProto(RecvProtoEvent ev)
    {
        SendProtoEvent tmpSend = new SendProtoEvent(ProtoDef.SerializeProto, 121);
        tmpSend.proto = ev.proto;
        // The originating simulator's id travels in simulator_selfid while the payload is
        // forwarded to the Gate service.
        tmpSend.simulator_selfid = ((SimulatorClientProto.SerializeProto)ev.proto).UserId;
        PostEvent(ServiceID.Gate, tmpSend);
    }

    private void OnRemoteEvent(RecvProtoEvent ev)
    {
        var proto = ev.proto as SimulatorClientProto.RemoteEvent;
        // The user id picks the arena device that receives the event. 22 and 23 go to the two rune
        // entries, and 10 and 110 go to the two base entries. Any other id is only logged.
        switch (proto.UserId)
        {
            case 22:
                m_ArenaDevMgr.runeArr[0].OnRemoteEvent(proto);
                break;

            case 23:
                m_ArenaDevMgr.runeArr[1].OnRemoteEvent(proto);
                break;

            case 10:
                m_ArenaDevMgr.baseArr[0].OnRemoteEvent(proto);
                break;

            case 110:
                m_ArenaDevMgr.baseArr[1].OnRemoteEvent(proto);
                break;

            default:
                Shell.LogError_Debug(LogType.Log_Other, 0, "模拟器收到RemoteEvent, 其Uid[{0}]未定义", proto.UserId);
                break;
        }
    }

    private void OnInstantiationReq(RecvProtoEvent ev)
    {
        var proto = ev.proto as SimulatorClientProto.InstantiationReq;
        // Robot and sentinel types both go to the robot manager, and bullets go to the bullet
        // manager. Any other object type is ignored without a log entry.
        if (proto.ObjectType == (int)NetObjectTypeDef.NetObjType_Robot)
        {
            m_netRobotMgr.InstantiateRobot(proto);
        }
        else if (proto.ObjectType == (int)NetObjectTypeDef.NetObjType_Sentinel)
        {
            m_netRobotMgr.InstantiateRobot(proto);
        }
        else if (proto.ObjectType == (int)NetObjectTypeDef.NetObjType_Bullet)
        {
            m_netBulletMgr.InstantiateBullet(proto);
        }
    }

    private void OnSyncProto(RecvProtoEvent proto)
    {
        var reqBody = proto.proto as SimulatorClientProto.SyncProto;
        // Only locally routed sync messages are handled, and others are dropped.
        if (reqBody.RouteType == (int)RouteTypeDef.ROUTE_LOCALMODULES) // 处理模拟器发来的同步
        {
            // A registered object's data is updated from the JSON content; an unknown network id
            // is skipped silently.
            if (m_dic.ContainsKey(reqBody.NetWorkId))
            {
                m_dic[reqBody.NetWorkId].rdata.Deserialize(reqBody.JsonContent);
            }

            // The message is forwarded to the Gate service whether or not the network id was
            // registered.
            SendProtoEvent tmpSend = new SendProtoEvent(ProtoDef.SyncProto, 121);
            tmpSend.proto = reqBody;
            tmpSend.simulator_selfid = reqBody.UserId;
            PostEvent(ServiceID.Gate, tmpSend);
        }
    }

    private void OnDestroyReq(RecvProtoEvent ev)
    {
        var proto = ev.proto as SimulatorClientProto.DestroyReq;
        // An unknown id is logged and the request ignored, rather than throwing.
        if (!m_dic.ContainsKey(proto.NetWorkId))
        {
            Shell.LogErrorOnConsole("网络对象池未找到[{0}]号网络对象，无法Destroy.", proto.NetWorkId);
            return;
        }
        var gObj = m_dic[proto.NetWorkId];
        Destroy(gObj);
        Shell.LogInfo_Debug(LogType.Log_Other, 0, "网络对象[{0}]已销毁", proto.NetWorkId);
    }

    /// <summary>
    /// 上层接口
    /// </summary>
    public int GetNextNetId()
    {
        // Returns the current id, then increments it. Example: the first call returns 51 and the
        // next returns 52. After int.MaxValue is returned, the unchecked increment gives a
        // negative value, which the next call resets to 1, so 0 and negative ids are never
        // returned.
        if (m_netid <= 0) m_netid = 1;

        return m_netid++;
    }

    /// <summary>
    /// 根据机器人id获取 SenderID
    /// </summary>
    public int GetNextRescvId(int userId)
    {
        // Maps a fixed set of user ids to receiver ids 1 through 11, for example 22 to 1 and 110
        // to 10. Any unlisted id is logged and yields 0.
        switch (userId)
        {
            case 22:
                return 1;
            case 23:
                return 2;
            case 32:
                return 3;
            case 33:
                return 4;
            case 34:
                return 5;
            case 35:
                return 6;
            case 24:
                return 7;
            case 25:
                return 8;
            case 10:
                return 9;
            case 110:
                return 10;
            case 21:
                return 11;
            default:
                break;
        }

        Shell.LogError_Debug(LogType.Log_Other, 0, "GetNextRescvId Error! [{0}]", userId);
        return 0;
    }

    public BaseNetObject GetNetObject(int netId)
    {
        // Indexes the dictionary directly, so an unregistered id throws KeyNotFoundException
        // instead of returning null.
        return m_dic[netId];
    }

    public void AddNetObject(BaseNetObject netobj)
    {
        try
        {
            // Dictionary.Add throws on a duplicate network id. The exception is printed and the
            // existing entry is kept.
            m_dic.Add(netobj.netId, netobj);
        }
        catch (Exception ex)
        {
            Utility.PrintException(ex);
        }
    }

    public void RemoveNetObject(int netid)
    {
        // Removing an id that is not registered does nothing.
        if (m_dic.ContainsKey(netid))
        {
            m_dic.Remove(netid);
        }
    }

    public override void Update()
    {
    }

    /// <summary>
    /// 尝试向模拟器端请求
    /// </summary>
    public static void TryNotifySimulatorDev(int protoid, object proto, int userid)
    {
        // Does nothing when GameStyle is 0. Otherwise it posts an event to the Game service
        // through the third entry of the service array, carrying the proto id, payload and user id
        // that OnSimuDeviceNotify reads.
        if (DataManager.Instance.GameStyle == 0)
            return;
        SimuDeviceNotifyEvent ev = new SimuDeviceNotifyEvent(protoid, proto, userid);
        ServiceManager.Instance.m_svcArr[2].PostEvent(ServiceID.Game, ev);
    }
}
