/*
 * Declares the payload classes that the server's services post to one another. Most derive
 * directly from BaseEvent and pass a fixed EventDef id, and the user id when given, to the base
 * constructor. The sender fills the public fields after construction. Login events follow a
 * handshake: a request, an init event once Gate holds the session, and a complete event telling
 * Gate to send the ACK. Record events carry one piece of match data toward storage, and the HTTP
 * events carry a URL, a request type and a protobuf message.
 */
using System;
using System.Collections.Generic;
using System.Net;
using DotNetty.Transport.Channels;

#region 登录与会话

/// <summary>
/// 客户端登录请求: TCP登录带channel, UDP登录带endpoint
/// </summary>
public class ClientLoginReqEvent : BaseEvent
{
    /// <summary>
    /// The constructor sets neither field; the sender assigns the one matching its transport after
    /// construction.
    /// </summary>
    public IChannel channel;
    public EndPoint endpoint;

    public ClientLoginReqEvent(int _userid) : base(EventDef.ClientLoginReq, _userid)
    {
    }
}

/// <summary>
/// 客户端登录成功
/// </summary>
public class ClientLoginInitEvent : BaseEvent
{
    public ClientLoginInitEvent(int _userid) : base(EventDef.ClientLoginInitEvent, _userid)
    {
    }
}

/// <summary>
/// 客户端连接状态变化(status 2: 断开)
/// </summary>
public class ClientStatusNotifyEvent : BaseEvent
{
    public int clientID;
    /// <summary>
    /// status 2 means disconnected; no other values are named here.
    /// </summary>
    public int status;

    public ClientStatusNotifyEvent(int _userid) : base(EventDef.ClientStatusNotify, _userid)
    {
    }
}

/// <summary>
/// 机器人或场地设备的登录请求
/// </summary>
public class RobotLoginReqEvent : BaseEvent
{
    public EndPoint endPoint;
    /// <summary>
    /// robotType is the type the device reports, and a mismatch is one of the failure cases covered
    /// by RobotLoginFailEvent.
    /// </summary>
    public int robotType;
    public uint robotIdentifier;
    public uint robotVersion;

    public RobotLoginReqEvent(int _userid) : base(EventDef.RobotLoginReq, _userid)
    {
    }
}

/// <summary>
/// Gate已锁定机器人会话, 交给Game服务创建机器人
/// </summary>
public class RobotLoginInitEvent : BaseEvent
{
    public int type;

    public RobotLoginInitEvent(int _userid) : base(EventDef.RobotLoginInit, _userid)
    {
    }
}

/// <summary>
/// 机器人登录失败(类型不符或会话被占)
/// </summary>
public class RobotLoginFailEvent : BaseEvent
{
    public int robotID;
    public uint cpuID;

    public RobotLoginFailEvent(int _userid) : base(EventDef.RobotLoginFail, _userid)
    {
    }
}

/// <summary>
/// Game服务已接受机器人, 通知Gate回复登录ACK
/// </summary>
public class RobotLoginCompleteEvent : BaseEvent
{
    public RobotLoginCompleteEvent(int _userid) : base(EventDef.RobotLoginComplete, _userid)
    {
    }
}

/// <summary>
/// 机器人上线
/// </summary>
public class RobotOnlineEvent : BaseEvent
{
    public RobotOnlineEvent(int _userid) : base(EventDef.RobotOnline, _userid)
    {
    }
}

/// <summary>
/// 机器人离线
/// </summary>
public class RobotOfflineEvent : BaseEvent
{
    public RobotOfflineEvent(int _userid) : base(EventDef.RobotOffline, _userid)
    {
    }
}

/// <summary>
/// Gate已锁定场地设备会话, 交给Game服务
/// </summary>
public class EnvLoginInitEvent : BaseEvent
{
    public int type;

    public EnvLoginInitEvent(int _userid) : base(EventDef.EnvLoginInit, _userid)
    {
    }
}

/// <summary>
/// Game服务已接受场地设备, 通知Gate回复登录ACK
/// </summary>
public class EnvLoginCompleteEvent : BaseEvent
{
    public EnvLoginCompleteEvent(int _userid) : base(EventDef.EnvLoginComplete, _userid)
    {
    }
}

/// <summary>
/// 场地设备上线
/// </summary>
public class EnvOnlineEvent : BaseEvent
{
    public EnvOnlineEvent(int _userid) : base(EventDef.EnvOnline, _userid)
    {
    }
}

/// <summary>
/// 场地设备心跳超时离线
/// </summary>
public class EnvOfflineEvent : BaseEvent
{
    public EnvOfflineEvent(int _userid) : base(EventDef.EnvOffline, _userid)
    {
    }
}

/// <summary>
/// 移除一条会话(Gate)
/// </summary>
public class RemoveSessionEvent : BaseEvent
{
    public RemoveSessionEvent(int _userid) : base(EventDef.RemoveSession, _userid)
    {
    }
}

/// <summary>
/// 踢掉机器人时移除它的会话(Gate)
/// </summary>
public class RemoveRobotSessionEvent : BaseEvent
{
    public RemoveRobotSessionEvent(int _userid) : base(EventDef.RemoveRobotSession, _userid)
    {
    }
}

/// <summary>
/// 收到对方的重发确认, recvEv是确认包
/// </summary>
public class RecvRetransmissionAckEvent : BaseEvent
{
    public RecvProtoEvent recvEv;

    /// <summary>
    /// userid is read from the wrapped packet inside the base call, so a null _recvEv throws
    /// NullReferenceException before recvEv is stored.
    /// </summary>
    public RecvRetransmissionAckEvent(RecvProtoEvent _recvEv) : base(EventDef.RecvRetransmissionAck, _recvEv.userid)
    {
        recvEv = _recvEv;
    }
}

/// <summary>
/// 收到要求确认的包, 由Gate回复确认, recvEv是收到的包
/// </summary>
public class SendRetransmissionAckEvent : BaseEvent
{
    public RecvProtoEvent recvEv;

    /// <summary>
    /// As with RecvRetransmissionAckEvent, the user id comes from _recvEv inside the base call, so
    /// the argument cannot be null.
    /// </summary>
    public SendRetransmissionAckEvent(RecvProtoEvent _recvEv) : base(EventDef.SendRetransmissionAck, _recvEv.userid)
    {
        recvEv = _recvEv;
    }
}

#endregion

#region 比赛流程

/// <summary>
/// 比赛阶段变化; 字段在 SHGame.NotifyGameProgressEvent 里
/// </summary>
public class NotifyGameProgressEvent : SHGame.NotifyGameProgressEvent
{
    /// <summary>
    /// This calls the base type's parameterless constructor implicitly, and everything the event
    /// carries is inherited from SHGame.NotifyGameProgressEvent.
    /// </summary>
    public NotifyGameProgressEvent()
    {
    }
}

/// <summary>
/// 技术暂停
/// </summary>
public class PauseGameEvent : BaseEvent
{
    /// <summary>
    /// It uses the BaseEvent overload that takes only the event id, so no user id is set.
    /// </summary>
    public PauseGameEvent() : base(EventDef.PauseGame)
    {
    }
}

/// <summary>
/// 技术暂停后继续
/// </summary>
public class ResumeGameEvent : BaseEvent
{
    public ResumeGameEvent() : base(EventDef.ResumeGame)
    {
    }
}

/// <summary>
/// 裁判直接判定胜负, teamId: 1 红胜, 2 蓝胜, 3 平局
/// </summary>
public class GameJudgeWinDirectEvent : BaseEvent
{
    /// <summary>
    /// teamId uses the same 1/2/3 numbering as Winner, so (Winner)teamId gives the result.
    /// </summary>
    public int teamId;

    public GameJudgeWinDirectEvent() : base(EventDef.JudgeWinDirect)
    {
    }
}

/// <summary>
/// 机器人死亡
/// </summary>
public class RobotDeathEvent : BaseEvent
{
    public RobotDeathEvent(int _userid) : base(EventDef.RobotDeath, _userid)
    {
    }
}

/// <summary>
/// 找到击杀者: 死亡者, 最初和最终击杀者, 助攻者
/// </summary>
public class RobotDeathKillerNotifyEvent : BaseEvent
{
    public int deathRtId;
    public int originMurderId;
    public int finalmurdererId;
    /// <summary>
    /// The constructor does not create the list, so assistId stays null until the sender assigns
    /// one.
    /// </summary>
    public List<int> assistId;

    public RobotDeathKillerNotifyEvent(int _userid) : base(EventDef.RobotMurdererNotify, _userid)
    {
    }
}

/// <summary>
/// 找到未致死伤害的攻击者
/// </summary>
public class RobotDmgAttrackerNotifyEvent : BaseEvent
{
    /// <summary>
    /// dmgData holds the damage being attributed; the id fields match RobotDeathKillerNotifyEvent
    /// but describe a hit that did not kill.
    /// </summary>
    public DamageSrcData dmgData;
    public int dmgRtId;
    public int originMurderId;
    public int finalmurdererId;
    public List<int> assistId;

    public RobotDmgAttrackerNotifyEvent(int _userid) : base(EventDef.RobotDmgNotify, _userid)
    {
    }
}

/// <summary>
/// 机器人升级
/// </summary>
public class RobotUpgradeEvent : BaseEvent
{
    public RobotUpgradeEvent(int _userid) : base(EventDef.RobotUpdradeNotify, _userid)
    {
    }
}

/// <summary>
/// 灯效开关, effectChoice 灯效, bAddOrRemove true 打开
/// </summary>
public class LightEffectEvent : BaseEvent
{
    public LightEffetEnum effectChoice;
    /// <summary>
    /// false removes the effect that effectChoice names.
    /// </summary>
    public bool bAddOrRemove;

    public LightEffectEvent(int _userid, LightEffetEnum _effectChoice, bool _bAddOrRemove) : base(EventDef.LightEffectCtr, _userid)
    {
        effectChoice = _effectChoice;
        bAddOrRemove = _bAddOrRemove;
    }
}

/// <summary>
/// 复活点占据, recoverType 复活类型, occupied 1 占据 2 强制刷新
/// </summary>
public class ResurgenceLocEvent : BaseEvent
{
    public byte recoverType;
    public byte occupied;
    /// <summary>
    /// robotID is a byte, so it holds ids up to 255, which covers the blue range 101..111.
    /// </summary>
    public byte robotID;

    public ResurgenceLocEvent() : base(EventDef.ResurgenceLoc)
    {
    }
}

/// <summary>
/// 队伍中有机器人死亡, 通知基地
/// </summary>
public class BaseStatRobotNotifyEnv : BaseEvent
{
    public int deathRobotID;
    public int baseStatRecvID;
    public bool bFirstDeathInTeam;

    public BaseStatRobotNotifyEnv() : base(EventDef.BaseStatRobotNotify)
    {
    }
}

#endregion

#region 能量机关

/// <summary>
/// 能量机关获得(runeType 1 大, 0 小)
/// </summary>
public class AttackAchievedEvent : BaseEvent
{
    public byte teamID;
    public int runeType;

    public AttackAchievedEvent() : base(EventDef.AttackBuffAchieved)
    {
    }
}

/// <summary>
/// 能量机关增益结束(runeType 1 大, 0 小)
/// </summary>
public class BigAttackUnAchievedEvent : BaseEvent
{
    /// <summary>
    /// This carries the same two fields as AttackAchievedEvent, so a handler can pair a rune buff's
    /// start and end by teamID and runeType.
    /// </summary>
    public byte teamID;
    public int runeType;

    public BigAttackUnAchievedEvent() : base(EventDef.BigAttackBuffUnAchieved)
    {
    }
}

/// <summary>
/// 能量机关激活点有人或为空
/// </summary>
public class EnergyRuneRFIDNotifyEvent : BaseEvent
{
    /// <summary>
    /// When bEmpty is false the point is occupied, and teamId names the team standing on it.
    /// </summary>
    public bool bEmpty;
    public int teamId;

    public EnergyRuneRFIDNotifyEvent() : base(EventDef.EnergyRuneRFIDNotify)
    {
    }
}

#endregion

#region 比赛记录

/// <summary>
/// 清空本局记录
/// </summary>
public class ClearRecordEvent : BaseEvent
{
    public ClearRecordEvent(int _userid) : base(EventDef.ClearRecordReq, _userid)
    {
    }
}

/// <summary>
/// 一局比赛的基本信息, 收到后记录结束并存库
/// </summary>
public class GameInfoDataReqEvent : BaseEvent
{
    /// <summary>
    /// Receiving this ends the record and stores it, so it should be posted after the game's other
    /// record events.
    /// </summary>
    public GameInfoData gameInfoData;

    public GameInfoDataReqEvent(int _userid) : base(EventDef.GameInfoDataReq, _userid)
    {
    }
}

/// <summary>
/// 比赛结果数据
/// </summary>
public class GameResultDataReqEvent : BaseEvent
{
    public GameResultData resultGameData;

    public GameResultDataReqEvent() : base(EventDef.GameResultDataToRecord)
    {
    }
}

/// <summary>
/// 机器人实体状态
/// </summary>
public class RobotStatusReqEvent : BaseEvent
{
    public RobotStatusData robotStatusData;

    public RobotStatusReqEvent(int _userid) : base(EventDef.RobotStatusReq, _userid)
    {
    }
}

/// <summary>
/// 发射记录
/// </summary>
public class AttackSrcDataReqEvent : BaseEvent
{
    public AttackSrcData attackSrcData;

    public AttackSrcDataReqEvent(int _userid) : base(EventDef.AttackSrcDataReq, _userid)
    {
    }
}

/// <summary>
/// 血量变化记录. 死亡用 RecordDeathEvent, 其他用 RecordAttackEvent; mainType 3 表示致死
/// </summary>
public class HPChangedRecordEvent : BaseEvent
{
    public long gameID;
    public int hpChangeID;
    public int hpchangeType;
    public int hpchange;
    public float hpChangeTime;
    public int dir;
    public int remainHP;
    public GPS gps;
    /// <summary>
    /// mainType stays at int's default 0 unless a subclass sets it; RecordDeathEvent sets it to 3.
    /// </summary>
    public int mainType;

    public HPChangedRecordEvent(int _userid) : base(EventDef.HPChangeRecord, _userid)
    {
    }
}

/// <summary>
/// 致死的血量变化
/// </summary>
public class RecordDeathEvent : HPChangedRecordEvent
{
    public RecordDeathEvent(int _userid) : base(_userid)
    {
        // This runs after the base constructor, so every RecordDeathEvent starts with mainType 3
        // without the sender setting it.
        mainType = 3;
    }
}

/// <summary>
/// 未致死的血量变化
/// </summary>
public class RecordAttackEvent : HPChangedRecordEvent
{
    /// <summary>
    /// It adds nothing, so mainType keeps its default 0, which marks a non-fatal change.
    /// </summary>
    public RecordAttackEvent(int _userid) : base(_userid)
    {
    }
}

/// <summary>
/// 查找攻击者完成, proto 是 CompleteAttackerReport
/// </summary>
public class FindAttackerCompleteEvent : BaseEvent
{
    /// <summary>
    /// proto is typed object, so the handler casts it to CompleteAttackerReport, and a wrong type
    /// only fails at that cast.
    /// </summary>
    public object proto;
    public byte deadId;

    public FindAttackerCompleteEvent() : base(EventDef.FindAttackerComplete)
    {
    }
}

/// <summary>
/// 查找击杀者完成, proto 是 CompleteKillerReport
/// </summary>
public class FindKillerCompleteEvent : BaseEvent
{
    /// <summary>
    /// As with FindAttackerCompleteEvent, proto has to be cast, here to CompleteKillerReport.
    /// </summary>
    public object proto;
    public byte deadId;

    public FindKillerCompleteEvent() : base(EventDef.FindKillerComplete)
    {
    }
}

/// <summary>
/// 死亡记录; 构造参数是记录操作类型(RecordAPIType), 处理函数不读
/// </summary>
public class RobotDeadReqEvent : BaseEvent
{
    public RobotRobotDeadInfo robotDeadInfoData;

    public RobotDeadReqEvent(int _type) : base(EventDef.RobotDeadToRecord)
    {
    }
}

/// <summary>
/// 击杀记录
/// </summary>
public class RobotKillInfoEvent : BaseEvent
{
    public KillInfo robotKillInfo;

    public RobotKillInfoEvent(int _userid) : base(EventDef.KillInfoToRecord, _userid)
    {
    }
}

/// <summary>
/// 增益记录; 构造参数是记录操作类型(RecordAPIType), 处理函数不读
/// </summary>
public class BuffToRecordEvent : BaseEvent
{
    public RecordBuffInfo recordBuffInfo;

    public BuffToRecordEvent(int _type) : base(EventDef.BuffToRecord)
    {
    }
}

/// <summary>
/// 升级记录; 构造参数是记录操作类型(RecordAPIType), 处理函数不读
/// </summary>
public class UpgradeInfoEvent : BaseEvent
{
    public UpgradeInfo upgradeInfo;

    public UpgradeInfoEvent(int _type) : base(EventDef.UpgradeToRecord)
    {
    }
}

/// <summary>
/// 警告记录
/// </summary>
public class WarningNotifyRecordEvent : BaseEvent
{
    public WarningNotifyRecord warningNotify;

    public WarningNotifyRecordEvent(int _userid) : base(EventDef.WarningRecordReq, _userid)
    {
    }
}

/// <summary>
/// 补给记录; 构造参数是记录类型(SupplyNotifyRecordType), 处理函数不读
/// </summary>
public class SupplyNotifyRecordEvent : BaseEvent
{
    public SupplyRecord supplydata;

    public SupplyNotifyRecordEvent(int _type) : base(EventDef.SupplyRecordReq)
    {
    }
}

/// <summary>
/// RFID刷卡时的位置记录
/// </summary>
public class UWBPosDataNotifyEvent : BaseEvent
{
    public UWBPosData uwbdata;

    public UWBPosDataNotifyEvent() : base(EventDef.UWBPosDataNotify)
    {
    }
}

/// <summary>
/// 请求双方受击统计
/// </summary>
public class RobotsHitValReqEvent : BaseEvent
{
    public RobotsHitValReqEvent() : base(EventDef.RobotsHitValReq)
    {
    }
}

/// <summary>
/// 双方受击统计; 构造参数是事件码(EvtCode), 作为事件id
/// </summary>
public class RobotsHitValAckEvent : BaseEvent
{
    public float RedHits;
    public float BlueHits;
    /// <summary>
    /// The constructor does not allocate this array, so it stays null until assigned.
    /// </summary>
    public float[] EachOneBeHitedVals;

    /// <summary>
    /// The event id is whatever code the caller passes, for example EvtCode.EVT_REC_ROBOTS_HISVAL
    /// (1900) cast to int. No user id is set.
    /// </summary>
    public RobotsHitValAckEvent(int _evtcode) : base(_evtcode)
    {
    }
}

/// <summary>
/// 一局的记录交给SQL服务存库; data 也可用 recordData 读
/// </summary>
public class SqlDataRecordEvent : BaseEvent
{
    public RecordData data;
    public DateTime RecordTime;
    public DateTime RecordEndTime;
    public bool isRecordSqlSuccess;
    public bool isSqlRetSuc;

    /// <summary>
    /// This is a read-only alias of data, so both names return the same RecordData reference.
    /// </summary>
    public RecordData recordData
    {
        get { return data; }
    }

    public SqlDataRecordEvent(int _userid) : base(EventDef.SqlDataRecord, _userid)
    {
    }
}

#endregion

#region HTTP(OB与赛事系统)

/// <summary>
/// 发给OB的HTTP请求, eventData 是 protobuf 消息
/// </summary>
public class OBEvent : BaseEvent
{
    /// <summary>
    /// eventData is typed object, so the handler has to cast it to the expected protobuf message.
    /// </summary>
    public object eventData;
    public string url;
    public int requestType;

    public OBEvent() : base(EventDef.OBEventPostReq)
    {
    }
}

/// <summary>
/// 赛事系统POST请求, eventData 是 protobuf 消息
/// </summary>
public class GameSystemPostEvent : BaseEvent
{
    public object eventData;
    public string url;
    public int requestType;

    /// <summary>
    /// It has the same fields as OBEvent, and the two requests are told apart only by their event
    /// id.
    /// </summary>
    public GameSystemPostEvent() : base(EventDef.GameSystermPostEventReq)
    {
    }
}

/// <summary>
/// 赛事系统GET请求
/// </summary>
public class GameSystemGetEvent : BaseEvent
{
    /// <summary>
    /// There is no eventData field: a GET carries only url and requestType.
    /// </summary>
    public string url;
    public int requestType;

    public GameSystemGetEvent() : base(EventDef.GameSystermGetEventReq)
    {
    }
}

/// <summary>
/// 赛程请求的结果
/// </summary>
public class ScheduleEvent : BaseEvent
{
    /// <summary>
    /// Check success before reading scheduleData.
    /// </summary>
    public bool success;
    public OB.GameScheduleResponse scheduleData;

    public ScheduleEvent() : base(EventDef.ScheduleRev)
    {
    }
}

/// <summary>
/// HTTP预热结束
/// </summary>
public class PreheatEndNotifyEvent : BaseEvent
{
    public PreheatEndNotifyEvent() : base(EventDef.PreheatEndNofity)
    {
    }
}

#endregion
