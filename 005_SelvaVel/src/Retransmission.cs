/*
 * Holds reliable UDP packets until they are acknowledged or their retries run out. Save wraps each
 * packet in a RetransmitUnit, stores it in an IndexObjectContainer and indexes it in seqDic under
 * the key "userid_seq". Update resends a unit through GateManager.SendRobotUdp once a second has
 * passed, and an ACK event removes the unit and releases its buffer. SeqNumManager keeps a
 * separate per-device counter.
 */
using DotNetty.Buffers;
using System;
using System.Collections.Generic;

//require data need no lost [200hz]
public class Retransmis : GateServiceObject {

	private static Retransmis m_instance;
	public static Retransmis Instance {
		get {
			if(m_instance == null) {
				m_instance = new Retransmis();
			}
			return m_instance;
		}
	}

	private ushort seq;
	private object m_seqLock;
	const float m_overtimeLimit = 1f; //超时时间(秒)
	const int m_overtryCount = 3; //尝试次数
	IndexObjectContainer RetransmitsContainer;
	Dictionary<string, int> seqDic;

	private Retransmis() {
		m_seqLock = new object();
		RetransmitsContainer = new IndexObjectContainer();
		seqDic = new Dictionary<string, int>();
		this.AddEvent(EventDef.RecvRetransmissionAck, new Action<RecvRetransmissionAckEvent>(this.OnRetransmissionAck));
	}

	/// <summary>
	/// The acked sequence number arrives as the received proto; it is converted to ushort and
	/// combined with the sender's userid to find the pending unit.
	/// </summary>
	private void OnRetransmissionAck(RecvRetransmissionAckEvent ev) {
		var v1 = ev.recvEv.header as ProtoV1Header;
		ushort srcSeq = Convert.ToUInt16(ev.recvEv.proto);
		InnerRemoveAt(srcSeq, ev.recvEv.userid);
	}

	/// <summary>
	/// seq is a ushort, so after 65535 the counter wraps to 0.
	/// </summary>
	public ushort GetSeqNum() {
		lock(m_seqLock) {
			return seq++;
		}
	}

	//将有可能需要重传的包保存，一直轮询到收到ACK或超出尝试次数，轮询时会按间隔时间重传
	public void Save(int targetUid, ushort seq, int cmdid, IByteBuffer sendpack) {
		RetransmitUnit unt = new RetransmitUnit();
		unt.curStamp = DateTime.Now;
		unt.targetUserId = targetUid;
		unt.curSeq = seq;
		unt.protoId = cmdid;
		unt.sendPack = sendpack;
		InnerPush(unt);
	}

	//从数据表里，检查超时重传
	public override void Update() {
		IEnumerable<IIndexData> iter = RetransmitsContainer.GetIterator();
		foreach(RetransmitUnit unit in iter) {
			if(unit.retryCount >= m_overtryCount) {
				this.InnerRemove(unit);
				continue;
			}
			float time = (float)(DateTime.Now - unit.curStamp).TotalSeconds;
			if(time >= m_overtimeLimit) {
				GateManager.Instance.SendRobotUdp(unit.targetUserId, unit.sendPack.Copy());
				unit.retryCount++;
				unit.curStamp = DateTime.Now;
			}
		}
	}

	/// <summary>
	/// seqDic.Add throws ArgumentException if the same userid and seq are saved again while the
	/// first is still pending.
	/// </summary>
	void InnerPush(RetransmitUnit unit) {
		int idx = RetransmitsContainer.Add(unit);
		string key = string.Format("{0}_{1}", unit.targetUserId, unit.curSeq);
		seqDic.Add(key, idx);
	}

	void InnerRemove(RetransmitUnit unit) {
		RetransmitsContainer.RemoveAt(unit.InnerIndex);
		unit.sendPack.Release();
		string key = string.Format("{0}_{1}", unit.targetUserId, unit.curSeq);
		seqDic.Remove(key);
	}

	/// <summary>
	/// Keys that are not found, such as late or repeated ACKs, are ignored.
	/// </summary>
	void InnerRemoveAt(ushort srcSeq, int srcUid) {
		string key = string.Format("{0}_{1}", srcUid, srcSeq);
		if(!seqDic.ContainsKey(key)) {
			return;
		}
		int idx = seqDic[key];
		var unit = RetransmitsContainer.GetGameObject(idx) as RetransmitUnit;
		RetransmitsContainer.RemoveAt(idx);
		unit.sendPack.Release();
		seqDic.Remove(key);
	}

}

/// <summary>
/// 用于存储重传的数据的结构
/// </summary>
public class RetransmitUnit : IIndexData {
	int innerIndex;
	public DateTime curStamp;
	public int retryCount;
	public int targetUserId;
	public int protoId;
	public ushort curSeq;
	public IByteBuffer sendPack;

	public int InnerIndex {
		get {
			return innerIndex;
		}
		set {
			innerIndex = value;
		}
	}
}

/// <summary>
/// 每个设备的序号管理
/// </summary>
class SeqNumManager {
	private static SeqNumManager m_instance;
	public static SeqNumManager Instance {
		get {
			if(m_instance == null) {
				m_instance = new SeqNumManager();
			}
			return m_instance;
		}
	}

	Dictionary<int, ushort> DeviceSeqNum = new Dictionary<int, ushort>();

	public SeqNumManager() {
	}

	/// <summary>
	/// The first call for a userid returns 1. Every later call increments the stored value, which
	/// wraps from 65535 to 0.
	/// </summary>
	public ushort GetSeqNum(int userid) {
		if(DeviceSeqNum.ContainsKey(userid)) {
			DeviceSeqNum[userid]++;
		} else {
			DeviceSeqNum.Add(userid, 1);
		}
		return DeviceSeqNum[userid];
	}

	/// <summary>
	/// Returns the last number issued for the userid, or 0 if none has been issued.
	/// </summary>
	public ushort PrintSeqNum(int userid) {
		if(DeviceSeqNum.ContainsKey(userid)) {
			return DeviceSeqNum[userid];
		} else {
			return 0;
		}
	}
}
