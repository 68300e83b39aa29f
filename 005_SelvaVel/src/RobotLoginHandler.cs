/*
 * Handles the login handshake for robots and site devices that arrive through the gate. A login
 * request is split by robot type, and each kind must obtain a locked session for its endpoint;
 * robots must also match the expected type for their id. On success an init event is posted to the
 * Game service; on failure a RobotLoginAck with a nonzero result is sent back at once. When the
 * login-complete event later arrives, the result-0 ack is sent, the session is unlocked and an
 * online event is posted. In GameStyle 0 replies are V1-encoded UDP packets; the other style uses
 * the V3 encoder wherever it sends at all.
 */
using DotNetty.Transport.Channels.Sockets;
using static System.Math;
using System.Net;

public class RobotLoginHandler : GateServiceObject
{
    private GateManager m_gate = null;
    public RobotLoginHandler()
    {
        m_gate = GateManager.Instance;
    }

    public override void Start()
    {
        // Events with these ids reach the handlers below only after these registrations have run.
        AddEvent(EventDef.RobotLoginReq, OnRobotLoginReq);
        AddEvent(EventDef.RobotLoginComplete, OnRobotLoginComplete);
        AddEvent(EventDef.EnvLoginComplete, OnEnvLoginComplete);
        AddEvent(EventDef.RemoveRobotSession, OnRemoveRobotSession);
    }

    /// <summary>
    /// 处理车辆登录请求
    /// </summary>
    /// <param name="ev">事件</param>
    private void OnRobotLoginReq(RobotLoginReqEvent ev)
    {
        if (IsRobot(ev.robotType))
        {
            ProRobotLoginReq(ev);
        }
        else
        {
            // Device id 22 also logs in id 23 with the same endpoint object, type, identifier and
            // version, so one request creates two login attempts. Each attempt runs ProEnvLoginReq
            // separately and can succeed or fail on its own.
            if (ev.userid == 22)
            {
                ProEnvLoginReq(ev);
                RobotLoginReqEvent firstEvent = new RobotLoginReqEvent(23);
                firstEvent.endPoint = ev.endPoint;
                firstEvent.robotType = ev.robotType;
                firstEvent.robotIdentifier = ev.robotIdentifier;
                firstEvent.robotVersion = ev.robotVersion;
                ProEnvLoginReq(firstEvent);
            }
            else
            {
                ProEnvLoginReq(ev);
            }
        }
    }

    private void ProRobotLoginReq(RobotLoginReqEvent ev)
    {
        int hPort;

        // A matching identifier together with a matching upper 16 bits of robotVersion marks a
        // simulator, whose reply port is taken from the lower 16 bits. For example, a version
        // whose low half is 60005 gives an hPort of 60005. Real robots always get port 60000.
        if (ev.robotIdentifier == 826366246u && ev.robotVersion >> 16 == 12609u)
        {
            // 是模拟器
            hPort = (int)ev.robotVersion & 0x0000ffff;
            Shell.LogWarning_Game(LogType.Log_Other, 0, "模拟器战车[Robot{0}]请求登录!", ev.userid);
        }
        else
        {
            // 是真实车
            hPort = 60000;

            Shell.LogWarning_Game(LogType.Log_Robot, 0,
                "真实战车[Robot{0}]请求登录! IP为{1}", ev.userid, ((IPEndPoint)ev.endPoint).Address.ToString()); 
        }

        // The cast reuses the event's endpoint object, so setting Port here also changes
        // ev.endPoint; the session is then requested with this adjusted endpoint.
        IPEndPoint endPoint = (IPEndPoint)ev.endPoint;
        endPoint.Port = hPort;

        // The id must be in StandardRobotTypeTab with exactly the requested robot type. Because &&
        // short-circuits, AddLockedSession is tried only when that check passes, and a false
        // result from it also leads to the failure branch.
        if (RobotLoginConfig.StandardRobotTypeTab.ContainsKey(ev.userid) && ev.robotType == RobotLoginConfig.StandardRobotTypeTab[ev.userid] &&
            m_gate.m_session.AddLockedSession(ev.userid, endPoint))
        {
            RobotLoginInitEvent e = new RobotLoginInitEvent(ev.userid);
            e.type = ev.robotType;
            PostEvent(ServiceID.Game, e);
        }
        else
        {
            RobotLoginAck robotLoginAck = new RobotLoginAck();
            robotLoginAck.result = 1;
            SendProtoEvent sendProtoEvent = new SendProtoEvent(ProtoDef.RobotLoginAck, ev.userid);
            sendProtoEvent.proto = robotLoginAck;

            ushort sendIndex = 0;

            // In UDP style the failure ack is addressed to the adjusted request endpoint rather
            // than looked up by user id.
            if (DataManager.Instance.GameStyle == 0)
            {
                m_gate.SendRobotUdp_Force_ByEndPoint(ev.userid, ProtoV1Encoder.Encode(sendProtoEvent, ref sendIndex), endPoint);
            }
            else
            {
                m_gate.SendRobotTcp_Force(ev.userid, ProtoV3Encoder.Encode(sendProtoEvent));
            }

            // The Game service is told of the failure, along with the robot id and the identifier
            // sent in the request.
            RobotLoginFailEvent e1 = new RobotLoginFailEvent(ev.userid);
            e1.robotID = ev.userid;
            e1.cpuID = ev.robotIdentifier;
            this.PostEvent(ServiceID.Game, e1);
            Shell.LogError_Game(LogType.Log_Other, ev.userid, "robot login failed userid : {0}", ev.userid);
        }
    }

    private void ProEnvLoginReq(RobotLoginReqEvent ev)
    {
        int hPort = 60000;

        byte userType = 0, userId = 0;
        // Splits the combined user id into a type byte and an id byte; only the id byte is used,
        // and only in the log text.
        UserIDConvertor.GetRobotTypeAndID(ev.userid, ref userType, ref userId);
        string Value2 = string.Format("场地设备 {0}{1}请求登录 IP为{2}", Utility.GetEnvNameByType(ev.robotType), 
            userId, ((IPEndPoint)ev.endPoint).Address.ToString());

        Shell.LogWarning_Game(LogType.Log_Env, ev.userid, Value2);

        IPEndPoint endPoint = (IPEndPoint)ev.endPoint;
        endPoint.Port = hPort;

        // If the session cannot be added, the existing session for this id is fetched and the two
        // addresses are compared. A retry from the same IP gets result 4, and a different IP gets
        // 1. Only the address is compared, because the port has already been forced to 60000.
        if (m_gate.m_session.AddLockedSession(ev.userid, endPoint))
        {
            EnvLoginInitEvent e = new EnvLoginInitEvent(ev.userid);
            e.type = ev.robotType;
            PostEvent(ServiceID.Game, e);
        }
        else
        {
            RobotLoginAck robotLoginAck = new RobotLoginAck();
            IPEndPoint endPoint2 = (IPEndPoint)m_gate.m_session.GetSession(ev.userid).udpEndPoint;
            Shell.LogError_Game(LogType.Log_Other, ev.userid, "login ip : {0}   current_ip:{1}", endPoint.Address.ToString(), 
                endPoint2.Address.ToString());
            if (endPoint2.Address.ToString() == endPoint.Address.ToString())
                robotLoginAck.result = 4;
            else
                robotLoginAck.result = 1;

            SendProtoEvent sendProtoEvent = new SendProtoEvent(ProtoDef.RobotLoginAck, ev.userid);
            sendProtoEvent.proto = robotLoginAck;

            ushort sendIndex = 0;

            if (DataManager.Instance.GameStyle == 0)
            {
                // Unlike the robot failure path, this ack is sent by user id rather than to the
                // request endpoint.
                m_gate.SendRobotUdp_Force(ev.userid, ProtoV1Encoder.Encode(sendProtoEvent, ref sendIndex));
            }
            else
            {
                m_gate.SendRobotTcp_Force(ev.userid, ProtoV3Encoder.Encode(sendProtoEvent));
            }

            Shell.LogError_Game(LogType.Log_Other, ev.userid, "env login failed userid : {0}{1}", Utility.GetEnvNameByType(ev.robotType),
                ev.userid);
        }
    }

    /// <summary>
    /// Types 1 to 8 and type 128 count as robots: 5 and 128 return true, while 0 and 9 take the
    /// site-device path.
    /// </summary>
    private bool IsRobot(int robotType)
    {
        if (robotType >= 1 && robotType <= 8)
            return true;
        else if (robotType == 128)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Sends the success ack with result 0, then unlocks the session and announces the robot
    /// online. In both styles the packet goes through SendRobotUdp_Force; only the encoder differs.
    /// </summary>
    private void OnRobotLoginComplete(RobotLoginCompleteEvent ev)
    {
        RobotLoginAck robotLoginAck = new RobotLoginAck();
        robotLoginAck.result = 0;
        SendProtoEvent sendProtoEvent = new SendProtoEvent(ProtoDef.RobotLoginAck, ev.userid);
        sendProtoEvent.proto = robotLoginAck;

        ushort sendIndex = 0;

        if (DataManager.Instance.GameStyle == 0)
        {
            m_gate.SendRobotUdp_Force(ev.userid, ProtoV1Encoder.Encode(sendProtoEvent, ref sendIndex));
        }
        else
        {
            m_gate.SendRobotUdp_Force(ev.userid, ProtoV3Encoder.Encode(sendProtoEvent));
        }

        Shell.LogSuc_Game(LogType.Log_Other, 0, "{0} Login Completed Send Ack", ev.userid);
        m_gate.m_session.UnlockSession(ev.userid);

        RobotOnlineEvent e = new RobotOnlineEvent(ev.userid);
        this.PostEvent(ServiceID.Game, e);
    }

    private void OnEnvLoginComplete(EnvLoginCompleteEvent ev)
    {
        RobotLoginAck robotLoginAck = new RobotLoginAck();
        robotLoginAck.result = 0;
        SendProtoEvent sendProtoEvent = new SendProtoEvent(ProtoDef.RobotLoginAck, ev.userid);
        sendProtoEvent.proto = robotLoginAck;

        ushort sendIndex = 0;

        // Only GameStyle 0 sends anything here: first an EnvConnectACK, then the login ack, both
        // V1-encoded and sharing the same sendIndex variable by ref. In the other style the
        // session is still unlocked and the online event is still posted.
        if (DataManager.Instance.GameStyle == 0)
        {
            SendProtoEvent sendProtoEvent1 = new SendProtoEvent(ProtoDef.EnvConnectACK, ev.userid);
            sendProtoEvent1.proto = 1;
            m_gate.SendRobotUdp_Force(ev.userid,
                ProtoV1Encoder.Encode(sendProtoEvent1, ref sendIndex));
            Shell.LogSuc_Game(LogType.Log_Robot, ev.userid, "发送建立连接包");

            m_gate.SendRobotUdp_Force(ev.userid, ProtoV1Encoder.Encode(sendProtoEvent, ref sendIndex));
            Shell.LogSuc_Game(LogType.Log_Robot, ev.userid, "发送登录ACK:{0}", robotLoginAck.result);
        }

        m_gate.m_session.UnlockSession(ev.userid);

        EnvOnlineEvent onlineEvent = new EnvOnlineEvent(ev.userid);
        this.PostEvent(ServiceID.Game, onlineEvent);
    }

    private void OnRemoveRobotSession(RemoveRobotSessionEvent ev)
    {
        // Drops the session for ev.userid when a RemoveRobotSession event arrives.
        m_gate.m_session.RemoveSession(ev.userid);
    }

}
