/*
 * Handles client login and heartbeat events on the gate. A login request tries to add a locked
 * session for the user, keyed by its UDP endpoint if present or by its channel otherwise. The
 * reply is a ClientLoginAck with result 0 on success or 1 on failure, sent over the matching
 * transport. On success the session is unlocked and a ClientLoginInitEvent is posted. On a failed
 * endpoint login the channel is closed after a delay. Start must run for either handler to be
 * registered.
 */
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using DotNetty.Buffers;
using DotNetty.Common.Utilities;
using DotNetty.Transport.Channels;
using DotNetty.Transport.Channels.Groups;

public class ClientLoginHandler : GateServiceObject
{
    GateManager m_gate;

    public ClientLoginHandler()
    {
        m_gate = GateManager.Instance;
    }

    public override void Start()
    {
        AddEvent(EventDef.ClientLoginReq, OnClientLoginReq);
        AddEvent(ProtoDef.ClientHeartBeat, OnClientHeartBeat);
    }

    /// <summary>
    /// 客户端心跳: 回一个心跳应答
    /// </summary>
    void OnClientHeartBeat(RecvProtoEvent ev)
    {
        ClientHeartBeatDataAck ack = new ClientHeartBeatDataAck();
        // The cast keeps only the low 8 bits of userid, so a userid of 300 is echoed as 44.
        ack.clientid = (byte)ev.userid;
        PostProto(ProtoDef.ClientHeartBeatAck, ack, ev.userid);
    }



    void OnClientLoginReq(ClientLoginReqEvent ev)
    {
        bool bSuc = false;
        if (ev.endpoint != null)
        {
            var endpoint = ev.endpoint as IPEndPoint;
            if (m_gate.m_session.AddLockedSession(ev.userid, endpoint, null)) bSuc = true;
            else bSuc = false;
        }
        else
        {
            //channel login logic
            if (m_gate.m_session.AddLockedSession(ev.userid, null, ev.channel)) bSuc = true;
            else bSuc = false;
        }

        SendProtoEvent ev2 = new SendProtoEvent(ProtoDef.LoginClientAck, ev.userid);
        ClientLoginAck proto2 = new ClientLoginAck();
        if (bSuc)
        {
            //上锁 成功
            proto2.result = 0;
            ev2.proto = proto2;
            if (ev.endpoint != null)
                m_gate.SendClientUdp_Force(ev.userid, ProtoClientEncoder.Encode(ev2));
            else
                m_gate.SendClientTcp_Force(ev.userid, ProtoClientEncoder.Encode(ev2));
        }
        else
        {
            proto2.result = 1;
            ev2.proto = proto2;

            if (ev.endpoint != null)
                m_gate.SendClientUdp_Force(ev.userid, ProtoClientEncoder.Encode(ev2));
            else
                m_gate.SendClientTcp_ForceWithChannel(ev.userid, ev.channel, ProtoClientEncoder.Encode(ev2));

        }

        if (bSuc)
        {
            // The session stays locked until the success ack has been sent.
            m_gate.m_session.UnlockSession(ev.userid);
            if (ev.endpoint != null)
                Shell.LogSuc_Game(LogType.Log_GameProc, 0, "client_login  userid : {0} IP:{1}", ev.userid, ((IPEndPoint)ev.endpoint).Address.ToString());
            else
                Shell.LogSuc_Game(LogType.Log_GameProc, 0, "client_login  userid : {0} ", ev.userid);

            ClientLoginInitEvent ev1 = new ClientLoginInitEvent(ev.userid);
            PostEvent(EventDef.ClientLoginInitEvent, ev1);
        }
        else
        {
            if (ev.endpoint != null)
            {
                // The 300 ms wait runs on its own Task so this handler does not block; the close
                // comes only after the failure ack above has been handed off.
                Task t = new Task(() =>
                {
                    Thread.Sleep(300);
                    if (ev.channel != null)
                        ev.channel.CloseAsync();
                
                });
                t.Start();
            }
        }
    }


}
