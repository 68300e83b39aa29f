/*
 * Reads the byte stream of one simulator TCP connection, decodes as many frames as the buffered
 * bytes allow and posts each decoded event to its service through the gate's event map. A login
 * request becomes a SimulatorLoginReqEvent that carries the channel. Unread bytes are moved to the
 * front of the buffer for the next read. When the connection closes, its session is removed and a
 * logout is posted to the Game service.
 */
using System;
using System.Diagnostics;
using DotNetty.Buffers;
using DotNetty.Common.Utilities;
using DotNetty.Transport.Channels;
/// <summary>
/// 处理客户端数据
/// </summary>
public class SimulatorTcpHandler : ChannelHandlerAdapter {
	GateManager gate = null;
	private IByteBuffer m_buffer = null;
	//请求Tcp实例
	public override void ChannelRegistered(IChannelHandlerContext context) //当新连接建立时的事件
	{
		this.gate = GateManager.Instance;
		// Creates one growable 10240-byte buffer per connection; it lives until ChannelInactive or
		// ExceptionCaught releases it.
		this.m_buffer = Unpooled.Buffer(10 * 1024);
	}

	// 接收到数据时触发  
	public override void ChannelRead(IChannelHandlerContext context, object message) {
		this.m_buffer.WriteBytes((IByteBuffer)message);

		RecvProtoEvent recvEv = null;
		// Keeps decoding until Decode returns null, so several frames that arrive in one read are
		// all posted.
		do {
			recvEv = ProtoSimulatorDecoder.Decode(this.m_buffer);
			if(recvEv != null) {
				// Id 0 is only logged, and is still posted using GetEventServiceID(0).
				if(recvEv.id == 0) {
					Shell.LogError_Game(LogType.Log_GameProc, 0, "收到模拟器0号协议");

				}
				if (recvEv.id == ProtoDef.SimulatorLoginReq) {
					SimulatorLoginReqEvent ev = new SimulatorLoginReqEvent(((SimulatorClientProto.SimulatorLoginReq)recvEv.proto).UserId);
					// The channel travels with the request so the login handler can bind it to the
					// session or close it on refusal.
					ev.channel = context.Channel;
					this.gate.PostEvent(this.gate.GetEventServiceID(EventDef.SimulatorLoginReq), ev);
				}
				else {
					this.gate.PostEvent(this.gate.GetEventServiceID(recvEv.id), recvEv);
				}
			}
		} while(recvEv != null);
		// Compaction: with ReaderIndex 100 and 20 readable bytes, those bytes move to positions
		// 0..19, and the indices become reader 0 and writer 20.
		if(this.m_buffer.ReadableBytes > 0 && this.m_buffer.ReaderIndex > 0) {
			for(int i = 0; i < this.m_buffer.ReadableBytes; i++) {
				m_buffer.Array[i] = m_buffer.Array[this.m_buffer.ArrayOffset + this.m_buffer.ReaderIndex + i];
			}
			int writeIndex = this.m_buffer.ReadableBytes;
			this.m_buffer.Clear();
			this.m_buffer.SetIndex(0, writeIndex);
		} else if(this.m_buffer.ReadableBytes == 0) {
			this.m_buffer.Clear();
		}
		// This handler does not pass the inbound message on, so it releases it after copying its
		// bytes.
		ReferenceCountUtil.Release(message);
	}
	//为客户端断开连接时触发。TCP服务器做出回应  
	public override void ChannelInactive(IChannelHandlerContext context) {
		if(this.m_buffer != null) {
			this.m_buffer.Release();
			this.m_buffer = null;
		}
		// -1 means the channel was never bound to a session, for example after a refused login, so
		// no logout is posted.
		int userid = this.gate.m_session.RemoveSessionByTcpChannel(context.Channel);
		if(userid != -1) {
			SimulatorLogoutNotifyEvent ev = new SimulatorLogoutNotifyEvent(userid);
			ev.simulatorUserID = userid;
			ev.status = (int)LoginStatus.Offline;
			GateManager.Instance.PostEvent(ServiceID.Game, ev);
			Shell.LogWarning_Debug(LogType.Log_Other, 0, "模拟器[{0}]离线", userid);
		}
		base.ChannelInactive(context);
	}
	//Exception事件里的处理  
	public override void ExceptionCaught(IChannelHandlerContext context, System.Exception exception) {
		// The buffer field is set to null so that ChannelInactive, which may run after the close,
		// does not release the buffer again.
		if(this.m_buffer != null) {
			m_buffer.Release();
			this.m_buffer = null;
		}
		Shell.LogError_Game(LogType.Log_GameProc, 0, "{0}\n{1}", exception.Message, exception.StackTrace);
		context.CloseAsync();
	}
}
