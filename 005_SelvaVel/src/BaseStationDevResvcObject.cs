/*
 * Simulates a base station tied to a robot record. It logs that robot in, and retries every 2 s
 * while the robot is missing or disconnected. Once the robot is connected, it posts base-station
 * and robot-status heartbeats into the Game service every 0.1 s as RecvProtoEvents. Each frame it
 * also mirrors the robot's HP ratio into the synced data. Control commands set baseStatus, which
 * the heartbeat translates, and armor-hit remote events are forwarded as hit requests.
 */
using SimulatorClientProto;

public class BaseStationDevResvcObject : ResvcObject
{
    //单位 s
    public float heartTickTime = 0;
    public float reconnectTime = 0;

    // bot状态切换，在线置为true 离线置为false
    public bool curOnline = false;

    public BaseStationDevResvcObject(int uid) : base(uid)
    {
        rdata = new SvcBaseStationNetData();
        ObjectType = 5;

    }

    public SvcBaseStationNetData RtData
    {
        get
        {
            return (SvcBaseStationNetData)rdata;
        }
        set
        {
            rdata = value;
        }
    }

    public override void Start()
    {
        base.Start();
        // Starts in status 2, which the heartbeat reports as base_status 0.
        RtData.baseStatus = 2;
        if (RobotManager.Instance.robots[userid] != null)
        {
            if (!RobotManager.Instance.robots[userid].m_rdata.m_robotStateMachine.CONNCETSTATE)
            {
                BaseRobotLogin();
            }
        }
    }
    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void Update()
    {
        base.Update();
        {
            if (RobotManager.Instance.robots[userid] == null || !RobotManager.Instance.robots[userid].m_rdata.m_robotStateMachine.CONNCETSTATE)
            {
                reconnectTime += GameService.deltaTime;
                // The timer is reset to 0 rather than reduced, so at most one login is sent per 2
                // s of disconnection.
                if (reconnectTime >= 2)
                {
                    BaseRobotLogin();
                    reconnectTime = 0;
                }
            }
            else
            {
                heartTickTime += GameService.deltaTime;
                // Subtracting 0.1 keeps the cadence: with 0.03 s frames the heartbeat fires at
                // 0.12 and carries 0.02 into the next period.
                if (heartTickTime >= 0.1f)
                {
                    heartTickTime -= 0.1f;
                    BaseStationHeartTick();
                    BaseRobotHeartTick();
                }
            }
        }
        // fixHp must be positive before dividing; for example, curhp 300 of fixHp 600 gives 0.5,
        // and every other case gives 0.
        if (RobotManager.Instance.robots[userid] != null && RobotManager.Instance.robots[userid].m_rdata != null && RobotManager.Instance.robots[userid].m_rdata.fixHp > 0)
        {
            RtData.baseHpPercent = RobotManager.Instance.robots[userid].m_rdata.curhp / (float)RobotManager.Instance.robots[userid].m_rdata.fixHp;
        }
        else
        {
            RtData.baseHpPercent = 0f;
        }
    }

    public void BaseStationCtrl(baseShellControl ev)
    {
        RtData.baseStatus = ev.base_shell_control;
    }

    public void BaseStationHeartTick()
    {
        baseShellStatus proto = new baseShellStatus();
        // Status 2 maps to 0 and status 1 maps to 3; any other status leaves base_status at its
        // default.
        if (RtData.baseStatus == 2)
        {
            proto.base_status = 0;
        }
        else if (RtData.baseStatus == 1)
        {
            proto.base_status = 3;
        }
        RecvProtoEvent recvEvent = new RecvProtoEvent(ProtoDef.BaseRobotDevReq, userid);
        recvEvent.proto = proto;
        PostEvent(ServiceID.Game, recvEvent);
    }

    public void BaseRobotLogin()
    {
        RobotLoginInitEvent evt = new RobotLoginInitEvent(userid);
        evt.type = 128;
        PostEvent(ServiceID.Game, evt);
    }

    public void BaseRobotHeartTick()
    {
        pkg_robot_status_t proto = new pkg_robot_status_t();
        proto.status = new robot_status_t();
        proto.status.status = new system_status_t();
        proto.status.powerBuffer = 60f;
        RecvProtoEvent recvEvent = new RecvProtoEvent(ProtoDef.RobotStatusReq, userid);
        recvEvent.proto = proto;
        PostEvent(ServiceID.Game, recvEvent);
    }


    public override void OnRemoteEvent(RemoteEvent re)
    {
        if (re.EventId == RemoteEventDef.RE_BaseStataionArmorHit)
        {
            Shell.LogWarning_Game(LogType.Log_Other, 0, "基地[{0}]收到RemoteEvent[{1}] -- 打击事件", userid, re.EventId);
            RecvProtoEvent recvEvent = new RecvProtoEvent(ProtoDef.OnHitReq, userid);
            // The remote event's parameter bytes are decoded as an on_hit_event_t; other event ids
            // are ignored.
            recvEvent.proto = ProtoManager.BytesToStruct(re.Paras.ToByteArray(), 0, typeof(on_hit_event_t));
            PostEvent(ServiceID.Game, recvEvent);
        }
    }
}
