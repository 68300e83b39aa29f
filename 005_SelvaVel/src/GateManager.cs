/*
 * Routes outgoing protocol messages from the event system to robots, environment devices, clients,
 * log and map monitors and simulators over DotNetty TCP channels and UDP sockets, and owns the
 * session table those sends look up. The lazily created singleton registers four event handlers in
 * its constructor. OnSendProto chooses an encoder and a send path from the message type and the
 * target userid, and group ids fan out to ranges of single ids. Reliable robot and environment UDP
 * packets are also handed to Retransmis, which resends them until acked. Start creates the login
 * handlers and, when enabled, the native NDI sender; OnDestroy closes the UDP channels and then
 * destroys that sender.
 */
using DotNetty.Buffers;
using DotNetty.Common.Internal;
using DotNetty.Transport.Channels;
using DotNetty.Transport.Channels.Sockets;
using System;
using System.Diagnostics;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

public class GateManager : GateServiceObject {

	public const int MAX_CHANNEL_NUM = 1000; //最大使用文件描述符数量

	public const int UDP_PORT_ROBOT = 62101; //监听UDP端口(接受从反射内存发过来的消息)
	public const int UDP_PORT_CLIENT = 62103; //监听UDP端口(接受client发过来的消息)
	public const int TCP_PORT_ROBOT = 15861; //监听TCP端口(供机器人连接，主要为登陆协议)
	public const int TCP_PORT_CLIENT = 15862; //监听TCP端口(供client连接，主要为登陆协议)
	public const int TCP_PORT_SIMULATOR = 15863; //监听TCP端口(供模拟器连接，主要为登陆协议)
	/// <summary>
	/// Created in Start rather than in the constructor, so these stay null until Start has run.
	/// </summary>
	public RobotLoginHandler robotLoginHandler;
	public ClientLoginHandler clientLoginHandler;
	public SimulatorLoginHandler simulatorLoginHandler;

	Retransmis m_retransmission;

	/// <summary>
	/// These native NDI entry points are called only when GlobeConfig.EnableNDISender is true: Init
	/// in Start, Data in SendClientProto and Destroy in OnDestroy, so Init precedes every Data
	/// call.
	/// </summary>
	[DllImport("NDIServerSendDll", EntryPoint = "RM_AR_Send_Server_Init")]
	public static extern void RM_AR_Send_Server_Init(string senderName, int sendBufferSize);

	[DllImport("NDIServerSendDll", EntryPoint = "RM_AR_Send_Server_Destroy")]
	public static extern void RM_AR_Send_Server_Destroy();

	[DllImport("NDIServerSendDll", EntryPoint = "RM_AR_Send_Server_Data")]
	public static extern void RM_AR_Send_Server_Data(int cmd_id, long timestamp, IntPtr serverData, int length);

	private static GateManager m_instance;
	/// <summary>
	/// Created on first access with no locking; because the constructor registers the event
	/// handlers, they become live as soon as any code touches Instance.
	/// </summary>
	public static GateManager Instance {
		get {
			if(m_instance == null) {
				m_instance = new GateManager();
			}
			return m_instance;
		}
	}

	private GateManager() {
		this.AddEvent(EventDef.Register_AddEvent_SvcID, new Action<Register_AddEvent_SvcID_Event>(this.OnRegister_AddEvent_SvcID));
		this.AddEvent(EventDef.SendProto, new Action<SendProtoEvent>(this.OnSendProto));
		this.AddEvent(EventDef.RemoveSession, new Action<RemoveSessionEvent>(this.OnRemoveSession));
		this.AddEvent(EventDef.SendRetransmissionAck, new Action<SendRetransmissionAckEvent>(this.OnSendRetransmissionAck));
	}

	/// <summary>
	/// Maps an event or proto id to the id of the service that handles it; filled by
	/// OnRegister_AddEvent_SvcID and read by GetEventServiceID, where 0 means not registered.
	/// </summary>
	public int[] m_evmapArr = new int[EventDef.MAX_EVENTID];
	public IPEndPoint EP_CLIENT_MULTICAST = new IPEndPoint(IPAddress.Parse("127.0.0.1"), 17642); //反射内存机器人和客户端组播通信目标端口
	/// <summary>
	/// IPAddress.Parse runs when the singleton is constructed, so an invalid
	/// GlobeConfig.RobotBroadcastIP makes the first Instance access throw.
	/// </summary>
	public IPEndPoint EP_ROBOT_BROADCAST = new IPEndPoint(IPAddress.Parse(GlobeConfig.RobotBroadcastIP), 60000); //反射内存机器人和客户端组播通信目标端口
	/// <summary>
	/// The session table shared with the login handlers, which add, unlock and remove entries
	/// through this field.
	/// </summary>
	public GateSession m_session = new GateSession();
	/// <summary>
	/// The UDP channels used for robot and client sends; the checked robot and client UDP paths
	/// skip sending while these are null.
	/// </summary>
	public IChannel m_udpRobot = null;
	public IChannel m_udpClient = null;
	public override void Start() {
		NetworkingInitHandler networkingHandler = new NetworkingInitHandler();
		networkingHandler.InitNetworking();

		this.robotLoginHandler = new RobotLoginHandler();
		this.clientLoginHandler = new ClientLoginHandler();
		this.simulatorLoginHandler = new SimulatorLoginHandler();

		m_retransmission = Retransmis.Instance;
		if (GlobeConfig.EnableNDISender) {
			RM_AR_Send_Server_Init(GlobeConfig.NDISenderName, 10);
		}
	}

	public override void Update() {
	}

	/// <summary>
	/// Waits synchronously for each UDP channel to finish closing before the native sender is
	/// destroyed.
	/// </summary>
	public override void OnDestroy() {
		if(this.m_udpRobot != null) {
			Task task = this.m_udpRobot.CloseAsync();
			task.Wait();
		}
		if(this.m_udpClient != null) {
			Task task = this.m_udpClient.CloseAsync();
			task.Wait();
		}
		if (GlobeConfig.EnableNDISender) {
			RM_AR_Send_Server_Destroy();
		}
	}

	/// <summary>
	/// Returns 0 both for an id outside the array, for example -1, and for an id that was never
	/// registered, so callers then post to service id 0.
	/// </summary>
	public int GetEventServiceID(int eventid) {
		if(eventid < 0 || eventid >= this.m_evmapArr.Length) {
			return 0;
		}
		return this.m_evmapArr[eventid];
	}

	/// <summary>
	/// Ignores a null event and a zero protoid or svcid. A later registration for the same protoid
	/// overwrites the earlier one, and a protoid outside 0..MAX_EVENTID-1 throws
	/// IndexOutOfRangeException.
	/// </summary>
	private void OnRegister_AddEvent_SvcID(Register_AddEvent_SvcID_Event ev) {
		if(ev == null || ev.protoid == 0 || ev.svcid == 0) {
			return;
		}
		this.m_evmapArr[ev.protoid] = ev.svcid;
	}

	/// <summary>
	/// The order of the tests decides the route. Any Protobuf message goes to simulators whatever
	/// its userid. Robot ids use half-open ranges, while log and map ids use inclusive ranges.
	/// Single map ids ServerMap1..ServerMap3 go through SendLogProto, and every userid that matches
	/// no test goes to SendClientProto.
	/// </summary>
	private void OnSendProto(SendProtoEvent ev) {
		if(ev == null) {
			return;
		}
		if(ev.proto is Google.Protobuf.IMessage) { //模拟器
			this.SendSimulatorProto(ev);
		}
		else if((ev.userid >= ProtoDef.RED_ROBOTS_FIRST && ev.userid < ProtoDef.RED_ROBOTS_END) ||
		   (ev.userid >= ProtoDef.BLUE_ROBOTS_FIRST && ev.userid < ProtoDef.BLUE_ROBOTS_END) ||
		   ev.userid == UserID.ROBOTS_ALL || ev.userid == UserID.ROBOTS_RED_ALL || ev.userid == UserID.ROBOTS_BLUE_ALL) { //机器人
			this.SendRobotProto(ev);
		}
		else if ((ev.userid >= UserID.ENV_NONE && ev.userid < UserID.ENV_END) || ev.userid == UserID.ENVS_ALL || ev.userid == UserID.RedSupplyScreen || ev.userid == UserID.BlueSupplyScreen) {
			SendEnvProto(ev);
		}
		else if((ev.userid >= UserID.ServerLog1 && ev.userid <= UserID.ServerLog6) || (ev.userid >= UserID.ServerMap1 && ev.userid <= UserID.ServerMap3)) { //调度器alser监控器(调试Log)
			this.SendLogProto(ev);
		} else if(ev.userid == UserID.ServerLog) {
			this.SendLogProtoAll(ev);
		} else if(ev.userid == UserID.ServerMap) {
			this.SendMapProtoAll(ev);
		} else { //客户端
			this.SendClientProto(ev);
		}
	}

	/// <summary>
	/// Encodes an ACK for the received event and returns it over robot UDP to the sender's userid,
	/// so it is dropped when that session is locked or has no endpoint.
	/// </summary>
	private void OnSendRetransmissionAck(SendRetransmissionAckEvent ev) {
		if(ev == null) {
			return;
		}
		IByteBuffer pack = ProtoV1Encoder.ACKEncode(ev.recvEv);
		this.SendRobotUdp(ev.recvEv.userid, pack);
	}

	/// <summary>
	/// The message is encoded once, and each target is sent buf.Copy(), so every write owns its own
	/// buffer.
	/// </summary>
	public void SendClientProto(SendProtoEvent ev) {
		IByteBuffer buf = ProtoClientEncoder.Encode(ev);
		// For userid 179, with the NDI sender enabled, the proto is marshalled as a struct of the
		// type ProtoDef gives for protoid and passed to the native sender. No TCP send happens on
		// this path.
		if (GlobeConfig.EnableNDISender && ev.userid == 179) {
			Type type = ProtoDef.GetType(ev.protoid);
			IntPtr intPtrStruct = Marshal.AllocHGlobal(Marshal.SizeOf(type));
			Marshal.StructureToPtr(ev.proto, intPtrStruct, false);
			long timestamp;
			DateTime dt = DateTime.Now;
			dt = dt.ToUniversalTime();
			// 621355968000000000 is the .NET tick count of 1970-01-01 UTC, so the timestamp is in
			// 100-nanosecond units since the Unix epoch.
			timestamp = dt.Ticks - 621355968000000000;
			RM_AR_Send_Server_Data(ev.protoid, timestamp, intPtrStruct,Marshal.SizeOf(type));
			// The unmanaged block exists only for the duration of RM_AR_Send_Server_Data.
			Marshal.FreeHGlobal(intPtrStruct);
		} else { 
			// ServerUI fans out to the main UI, the site light, ServerUI1..6 and ServerEnvUI1..6.
			// Unlike the single-target branch this one does not return, so the chain that starts
			// at the 195 test is still checked with the same userid.
			if (ev.userid == UserID.ServerUI) {
				this.SendClientTcp(UserID.ServerUI, buf.Copy());
				this.SendClientTcp(UserID.SITELIGHT_CLIENT, buf.Copy());
				for (int i = UserID.ServerUI1; i <= UserID.ServerUI6; i++) {
					this.SendClientTcp(i, buf.Copy());
				}
				for (int i = UserID.ServerEnvUI1; i <= UserID.ServerEnvUI6; i++) {
					this.SendClientTcp(i, buf.Copy());
				}
			}
			else if (ev.userid < UserID.GROUPID) {
				this.SendClientTcp(ev.userid, buf.Copy());
				return;
			}

			// userid 195 reaches every listed UI, player, observer, recorder, AR, judge, challenge
			// and screen video client. ScreenVideoClient1 and ScreenVideoClient12 are sent first,
			// and 2..11 follow in a loop.
			if (ev.userid == 195) {
				this.SendClientTcp(UserID.ServerUI, buf.Copy());
				this.SendClientTcp(UserID.SITELIGHT_CLIENT, buf.Copy());
				for (int i = UserID.ServerEnvUI1; i <= UserID.ServerEnvUI6; i++) {
					this.SendClientTcp(i, buf.Copy());
				}
				for (int i = UserID.ServerUI1; i <= UserID.ServerUI6; i++) {
					this.SendClientTcp(i, buf.Copy());
				}
				for (int i = UserID.CLIENT_RED1; i <= UserID.CLIENT_RED6; i++) {
					this.SendClientTcp(i, buf.Copy());
				}
				for (int i = UserID.CLIENT_BLUE1; i <= UserID.CLIENT_BLUE6; i++) {
					this.SendClientTcp(i, buf.Copy());
				}
				for (int i = UserID.OB0; i <= UserID.OB1; i++) {
					this.SendClientTcp(i, buf.Copy());
				}
				for (int i = UserID.VIDEO_RECORD_CLIENT1; i <= UserID.VIDEO_RECORD_CLIENT5; i++) {
					this.SendClientTcp(i, buf.Copy());
				}
				for (int i = UserID.AR_BLOOD_CLIENT1; i <= UserID.AR_BLOOD_CLIENT9; i++) {
					this.SendClientTcp(i, buf.Copy());
				}
				this.SendClientTcp(UserID.VIDEOJUDGE_CLIENT, buf.Copy());
				this.SendClientTcp(UserID.ChallengeClient_Red, buf.Copy());
				this.SendClientTcp(UserID.ChallengeClient_Blue, buf.Copy());
				this.SendClientTcp(UserID.ScreenVideoClient1, buf.Copy());
				this.SendClientTcp(UserID.ScreenVideoClient12, buf.Copy());
				for (int i = UserID.ScreenVideoClient2; i <= UserID.ScreenVideoClient11; i++) {
					this.SendClientTcp(i, buf.Copy());
				}
			}
			else if(ev.userid == UserID.PLAYER_CLIENTS_ALL) {
				for(int i = UserID.CLIENT_RED1; i <= UserID.CLIENT_RED6; i++) {
					SendClientTcp(i, buf.Copy());
				}
				for(int i = UserID.CLIENT_BLUE1; i <= UserID.CLIENT_BLUE6; i++) {
					SendClientTcp(i, buf.Copy());
				}
			}
			else if(ev.userid == UserID.PLAYER_CLIENTS_RED_ALL) {
				for(int i = UserID.CLIENT_RED1; i <= UserID.CLIENT_RED6; i++) {
					SendClientTcp(i, buf.Copy());
				}
			}
			else if(ev.userid == UserID.PLAYER_CLIENTS_BLUE_ALL) {
				for(int i = UserID.CLIENT_BLUE1; i <= UserID.CLIENT_BLUE6; i++) {
					SendClientTcp(i, buf.Copy());
				}
			} else if(ev.userid == UserID.SERVERUI_ALL) {
				this.SendClientTcp(UserID.ServerUI, buf.Copy());
				this.SendClientTcp(UserID.SITELIGHT_CLIENT, buf.Copy());
				for (int i = UserID.ServerUI1; i <= UserID.ServerUI6; i++) {
					this.SendClientTcp(i, buf.Copy());
				}
			} 
			else if(ev.userid == UserID.RMAR_ALL) {
				for (int i = UserID.AR_BLOOD_CLIENT1; i <= UserID.AR_BLOOD_CLIENT9; i++) {
					this.SendClientTcp(i, buf.Copy());
				}
			}
		}
	}

	/// <summary>
	/// V1 encoding, which yields a sequence number through seq, is used only for reliable messages
	/// in BasketballRoboCup. Otherwise the message is encoded as V3 and bUDPReliable is cleared on
	/// the event, so TrySaveReliableUDPProto stores nothing.
	/// </summary>
	private void SendEnvProto(SendProtoEvent ev) {
		ushort seq = 0;
		IByteBuffer sendBuf = null;
		if (ev.bUDPReliable && DataManager.Instance.GameStyle==GameStyle.BasketballRoboCup) {
			sendBuf = ProtoV1Encoder.Encode(ev, ref seq);
		} else {
			sendBuf = ProtoV3Encoder.Encode(ev);
			ev.bUDPReliable = false;
		}
		if (ev.userid < UserID.GROUPID) {
			SendRobotUdp(ev.userid, sendBuf.Copy());
			// A second copy goes to the retransmit store, because the first copy is owned by the
			// UDP write.
			TrySaveReliableUDPProto(ev.bUDPReliable, ev.userid, ev.protoid, seq, sendBuf.Copy());
		}else if(ev.userid == UserID.ENVS_ALL) {
			// Sends to ENV_NONE+1 up to but not including ENV_END, all with the same seq.
			// Retransmit keys combine userid and seq, so each target still gets a distinct key.
			for (int i = UserID.ENV_NONE + 1; i < UserID.ENV_END; i++) {
				SendRobotUdp(i, sendBuf.Copy());
				TrySaveReliableUDPProto(ev.bUDPReliable, i, ev.protoid, seq, sendBuf.Copy());
			}
		}
	}

	/// <summary>
	/// Same encoding and storage rules as SendEnvProto. ROBOTS_ALL covers the red range and then
	/// the blue range, each half-open.
	/// </summary>
	public void SendRobotProto(SendProtoEvent ev) {
		ushort seq=0;
		IByteBuffer sendBuf = null;
		if(ev.bUDPReliable && DataManager.Instance.GameStyle==GameStyle.BasketballRoboCup) {
			sendBuf = ProtoV1Encoder.Encode(ev, ref seq);
		} else {
			sendBuf = ProtoV3Encoder.Encode(ev);
			ev.bUDPReliable = false;
		}
		if(ev.userid < UserID.GROUPID) {
			SendRobotUdp(ev.userid, sendBuf.Copy());
			TrySaveReliableUDPProto(ev.bUDPReliable, ev.userid, ev.protoid, seq, sendBuf.Copy());
		} else if(ev.userid == UserID.ROBOTS_ALL) {
			for(int i = ProtoDef.RED_ROBOTS_FIRST; i < ProtoDef.RED_ROBOTS_END; i++) {
				SendRobotUdp(i, sendBuf.Copy());
				TrySaveReliableUDPProto(ev.bUDPReliable, i, ev.protoid, seq, sendBuf.Copy());
			}
			for (int i = ProtoDef.BLUE_ROBOTS_FIRST; i < ProtoDef.BLUE_ROBOTS_END; i++) {
				SendRobotUdp(i, sendBuf.Copy());
				TrySaveReliableUDPProto(ev.bUDPReliable, i, ev.protoid, seq, sendBuf.Copy());
			}
		} else if(ev.userid == UserID.ROBOTS_RED_ALL) {
			for (int i = ProtoDef.RED_ROBOTS_FIRST; i < ProtoDef.RED_ROBOTS_END; i++) {
				SendRobotUdp(i, sendBuf.Copy());
				TrySaveReliableUDPProto(ev.bUDPReliable, i, ev.protoid, seq, sendBuf.Copy());
			}
		} else if(ev.userid == UserID.ROBOTS_BLUE_ALL) {
			for (int i = ProtoDef.BLUE_ROBOTS_FIRST; i < ProtoDef.BLUE_ROBOTS_END; i++) {
				SendRobotUdp(i, sendBuf.Copy());
				TrySaveReliableUDPProto(ev.bUDPReliable, i, ev.protoid, seq, sendBuf.Copy());
			}
		}
	}

	/// <summary>
	/// Repeats the checks of SendRobotUdp, so a packet is stored only when it was actually written.
	/// Only then does bUDPReliable decide whether it is kept for resending.
	/// </summary>
	void TrySaveReliableUDPProto(bool bUDPReliable, int targetUid, int cmdid, ushort seq, IByteBuffer data) {
		if (targetUid >= UserID.GROUPID) {
			return;
		}
		if (m_udpRobot == null) return;
		SessionItem session = m_session.GetSession(targetUid);
		if (session == null || session.locked == true || session.udpEndPoint == null) {
			return;
		}
		if (!bUDPReliable) {
			return;
		}
		Retransmis.Instance.Save(targetUid, seq, cmdid, data);
	}

	/// <summary>
	/// Sends to ServerLog1 through ServerLog1+4 by explicit offsets and then to ServerLog6, each
	/// over client UDP.
	/// </summary>
	public void SendLogProtoAll(SendProtoEvent ev) {
		IByteBuffer buf = ProtoClientEncoder.Encode(ev);
		SendClientUdp(UserID.ServerLog1, buf.Copy());
		SendClientUdp(UserID.ServerLog1 + 1, buf.Copy());
		SendClientUdp(UserID.ServerLog1 + 2, buf.Copy());
		SendClientUdp(UserID.ServerLog1 + 3, buf.Copy());
		SendClientUdp(UserID.ServerLog1 + 4, buf.Copy());
		SendClientUdp(UserID.ServerLog6, buf.Copy());
	}

	public void SendLogProto(SendProtoEvent ev) {
		IByteBuffer buf = null;
		buf = ProtoClientEncoder.Encode(ev);
		this.SendClientUdp(ev.userid, buf.Copy());
	}

	public void SendMapProto(SendProtoEvent ev) {
		IByteBuffer buf = null;
		buf = ProtoClientEncoder.Encode(ev); 
		this.SendClientUdp(ev.userid, buf.Copy());
	}

	/// <summary>
	/// Sends to ServerMap1, ServerMap1+1 and ServerMap3.
	/// </summary>
	public void SendMapProtoAll(SendProtoEvent ev) {
		IByteBuffer buf = null;
		buf = ProtoClientEncoder.Encode(ev);
		this.SendClientUdp(UserID.ServerMap1, buf.Copy());
		this.SendClientUdp(UserID.ServerMap1 + 1, buf.Copy());
		this.SendClientUdp(UserID.ServerMap3, buf.Copy());
	}
	/// <summary>
	/// 发送client协议(带加锁判断)
	/// </summary>
	/// <param name="_userid"></param>
	/// <param name="sendBuffer"></param>
	public void SendClientTcp(int _userid, IByteBuffer sendBuffer) {
		if(_userid >= UserID.GROUPID) {
			return;
		}
		SessionItem session = this.m_session.GetSession(_userid);
		if(session == null) {
			return;
		}
		if(session.locked == true) {
			return;
		}
		if(session.tcpChannel == null) {
			return;
		}
		int repeatCount = 1;
		if(_userid==UserID.ServerUI) {
			try {
				send_count += repeatCount;
				// For ServerUI sends, counts the writes and adds up buffer capacity in bytes, not
				// the readable length.
				send_totals += sendBuffer.Capacity* repeatCount;
			} catch(Exception e) {
				Debug.WriteLine("eee = " + e.ToString());
				return;
			}

		}

			// With repeatCount = 1 this loop runs zero times, so the buffer is written and flushed
			// exactly once.
			for (uint i = 0; i < repeatCount-1; i++) {
				session.tcpChannel.WriteAsync(sendBuffer);
			}
			session.tcpChannel.WriteAndFlushAsync(sendBuffer);

	}
	/// <summary>
	/// Static counters, so they are shared across all instances.
	/// </summary>
	static long send_count = 0;
	static long send_totals=0;
	/// <summary>
	/// 发送client协议(带加锁判断)
	/// </summary>
	/// <param name="_userid"></param>
	/// <param name="sendBuffer"></param>
	public void SendClientUdp(int _userid, IByteBuffer sendBuffer) {
		if(_userid >= UserID.GROUPID) {
			return;
		}
		if(m_udpClient == null) return;
		SessionItem session = this.m_session.GetSession(_userid);
		if(session == null || session.locked == true) {
			return;
		}
		if(session.udpEndPoint == null) {
			return;
		}
		DatagramPacket packet = new DatagramPacket(sendBuffer, session.udpEndPoint);
		m_udpClient.WriteAndFlushAsync(packet);
	}
	/// <summary>
	/// 发送client协议(无加锁判断)
	/// </summary>
	/// <param name="_userid"></param>
	/// <param name="sendBuffer"></param>
	public void SendClientTcp_Force(int _userid, IByteBuffer sendBuffer) {
		if(_userid >= UserID.GROUPID) {
			return;
		}
		SessionItem session = this.m_session.GetSession(_userid);
		if(session == null) {
			return;
		}
		if(session.tcpChannel == null) {
			return;
		}
		session.tcpChannel.WriteAndFlushAsync(sendBuffer);
	}

	/// <summary>
	/// The _userid argument is not used; the buffer goes straight to the given channel.
	/// </summary>
	public void SendClientTcp_ForceWithChannel(int _userid, IChannel channel, IByteBuffer sendBuffer) {
		channel.WriteAndFlushAsync(sendBuffer);
	}

	public void SendClientTcp_Force(IChannel tcpChannel, IByteBuffer sendBuffer) {
		tcpChannel.WriteAndFlushAsync(sendBuffer);
	}

	/// <summary>
	/// 发送client协议(无加锁判断)
	/// </summary>
	/// <param name="_userid"></param>
	/// <param name="sendBuffer"></param>
	public void SendClientUdp_Force(int _userid, IByteBuffer sendBuffer) {
		if(_userid >= UserID.GROUPID) {
			return;
		}
		SessionItem session = this.m_session.GetSession(_userid);
		if(session == null) {
			return;
		}
		if(session.udpEndPoint == null) {
			return;
		}
		DatagramPacket packet = new DatagramPacket(sendBuffer, session.udpEndPoint);
		m_udpClient.WriteAndFlushAsync(packet);
	}
	/// <summary>
	/// 发送client组播UDP协议(无加锁判断)
	/// </summary>
	public void SendClientUdpMulticast(IByteBuffer sendBuffer) {
		DatagramPacket packet = new DatagramPacket(sendBuffer, EP_CLIENT_MULTICAST);
		m_udpClient.WriteAndFlushAsync(packet);
	}
	/// <summary>
	/// 发送模拟器协议: 122发给所有模拟器, 121发给除发送者(simulator_selfid)以外的模拟器
	/// </summary>
	public void SendSimulatorProto(SendProtoEvent ev) {
		IByteBuffer buf = ProtoSimulatorEncoder.Encode(ev);
		if (ev.userid != UserID.SIMULATOR_INDEX_ALL && ev.userid != UserID.SIMULATOR_INDEX_OTHER_ALL) {
			this.SendSimulatorTcp(ev.userid, buf);
			return;
		}
		for (int i = UserID.SIMULATOR_INDEX_RED1; i <= UserID.SIMULATOR_INDEX_BLUE10; i++) {
			if (ev.userid == UserID.SIMULATOR_INDEX_OTHER_ALL && i == ev.simulator_selfid) {
				continue;
			}
			this.SendSimulatorTcp(i, buf.Copy());
		}
	}

	/// <summary>
	/// 发送模拟器协议(加锁)
	/// </summary>
	/// <param name="_userid"></param>
	/// <param name="sendBuffer"></param>
	public void SendSimulatorTcp(int _userid, IByteBuffer sendBuffer) {
		if(_userid >= UserID.GROUPID) {
			return;
		}
		SessionItem session = this.m_session.GetSession(_userid);
		if(session == null) {
			return;
		}
		if(session.locked == true) {
			return;
		}
		if(session.tcpChannel == null) {
			return;
		}
		session.tcpChannel.WriteAndFlushAsync(sendBuffer);
	}

	/// <summary>
	/// 发送模拟器协议(无加锁判断)
	/// </summary>
	/// <param name="_userid"></param>
	/// <param name="sendBuffer"></param>
	public void SendSimulatorTcp_Force(int _userid, IByteBuffer sendBuffer) {
		if(_userid >= UserID.GROUPID) {
			return;
		}
		SessionItem session = this.m_session.GetSession(_userid);
		if(session == null) {
			return;
		}
		if(session.tcpChannel == null) {
			return;
		}
		session.tcpChannel.WriteAndFlushAsync(sendBuffer);
	}

	/// <summary>
	/// 发送机器协议(加锁)
	/// </summary>
	/// <param name="_userid"></param>
	/// <param name="sendBuffer"></param>
	public void SendRobotTcp(int _userid, IByteBuffer sendBuffer) {
		if(_userid >= UserID.GROUPID) {
			return;
		}
		SessionItem session = this.m_session.GetSession(_userid);
		if(session == null) {
			return;
		}
		if(session.locked == true) {
			return;
		}
		if(session.tcpChannel == null) {
			return;
		}
		session.tcpChannel.WriteAndFlushAsync(sendBuffer);
	}

	/// <summary>
	/// 发送机器人协议(加锁)
	/// </summary>
	/// <param name="_userid"></param>
	/// <param name="sendBuffer"></param>
	public void SendRobotUdp(int _userid, IByteBuffer sendBuffer) {
		if(_userid >= UserID.GROUPID) {
			return;
		}
		if(m_udpRobot == null) return;
		SessionItem session = this.m_session.GetSession(_userid);
		if(session == null || session.locked == true) {
			return;
		}
		if(session.udpEndPoint == null) {
			return;
		}
		DatagramPacket packet = new DatagramPacket(sendBuffer, session.udpEndPoint);
		m_udpRobot.WriteAndFlushAsync(packet);
	}
    /// <summary>
    /// 发送机器协议(无加锁判断)
    /// </summary>
    /// <param name="_userid"></param>
    /// <param name="sendBuffer"></param>
    public void SendRobotTcp_Force(int _userid, IByteBuffer sendBuffer) {
		if(_userid >= UserID.GROUPID) {
			return;
		}
		SessionItem session = this.m_session.GetSession(_userid);
		if(session == null) {
			return;
		}
		if(session.tcpChannel == null) {
			return;
		}
		session.tcpChannel.WriteAndFlushAsync(sendBuffer);
	}


	/// <summary>
	/// 发送机器,程序人协议(无加锁判断)
	/// </summary>
	/// <param name="_userid"></param>
	/// <param name="sendBuffer"></param>
	public void SendRobotUdp_Force(int _userid, IByteBuffer sendBuffer) {
		if(_userid >= UserID.GROUPID) {
			return;
		}
		SessionItem session = this.m_session.GetSession(_userid);
		if(session == null) {
			return;
		}
		if(session.udpEndPoint == null) {
			return;
		}
		DatagramPacket packet = new DatagramPacket(sendBuffer, session.udpEndPoint);
		m_udpRobot.WriteAndFlushAsync(packet);
	}

	/// <summary>
	/// 发送机器人协议(无加锁判断)
	/// </summary>
	public void SendRobotUdp_Force_ByEndPoint(int _userid, IByteBuffer sendBuffer, EndPoint endpoint) {
		if(_userid >= UserID.GROUPID) {
			return;
		}
		DatagramPacket packet = new DatagramPacket(sendBuffer, endpoint);
		m_udpRobot.WriteAndFlushAsync(packet);
	}

	/// <summary>
	/// Sends to EP_ROBOT_BROADCAST over the robot UDP socket without a session check.
	/// </summary>
	public void SendRobotUdpBroadcast(IByteBuffer sendBuffer) {
		DatagramPacket packet = new DatagramPacket(sendBuffer, EP_ROBOT_BROADCAST);
		m_udpRobot.WriteAndFlushAsync(packet);
	}

	/// <summary>
	/// Delegates to GateSession.RemoveSession, which ignores group ids.
	/// </summary>
	private void OnRemoveSession(RemoveSessionEvent ev) {
		this.m_session.RemoveSession(ev.userid);
	}
}
