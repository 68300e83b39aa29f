/*
 * Gives each field device a base that runs two timers off GameService.deltaTime on every Update: a
 * periodic sync that calls the overridable OnSyncEnv, and an optional acknowledgement wait held in
 * a single EnvAckTimeouter. A subclass posts a command, calls CreateAckWaiter with the ack type it
 * expects, and calls CheckAck when an ack arrives. If the wait expires first, Update logs the
 * timeout and drops the waiter. Text for the server UI is sent as UTF-8 in fixed 256-byte buffers,
 * each with a separate length field.
 */
using System;
using System.Text;

/// <summary>
//ACK应答对象
/// </summary>
public class EnvAckTimeouter {
    public int wType;        //等待应答类型
    public string label;     //应答失败显示的Label
    public string order;     //应答失败超时重发命令
    float m_waitingTime;     //等待时间
    /// <summary>
    /// Seconds accumulated since construction from per-frame deltaTime; it is never reset, so each
    /// new wait needs a new object.
    /// </summary>
    float m_waitingTiming;   //计时

    public EnvAckTimeouter(int _waitType, string _label, float _timeout) {
        label = _label;
        wType = _waitType;
        m_waitingTiming = 0;
        m_waitingTime = _timeout;
    }

    public EnvAckTimeouter(int _waitType, string _label, string _order, float _timeout) {
        label = _label;
        order = _order;
        wType = _waitType;
        m_waitingTiming = 0;
        m_waitingTime = _timeout;
    }

    public void Update() {
        m_waitingTiming += GameService.deltaTime;
    }

    /// <summary>
    /// The comparison is inclusive: with a 5 s timeout and 1 s frames, the fifth Update brings the
    /// count to 5 and the wait counts as timed out.
    /// </summary>
    public bool IsTimeout() {
        return (m_waitingTiming >= m_waitingTime);
    }
}


/// <summary>
/// 环境基类
/// </summary>
public class BaseEnv : GameServiceObject {
    public int envId;               //环境ID
    public int envUserid;           //UserID
    public string envLabel;

    public int connection;          //连接状态

    float m_syncTime;               //同步周期
    float m_deltaSyncTiming;       //差值计时同步

    //引用公共对象
    public EnvManager envMgr;
    public DataManager dataMgr;

    public EnvAckTimeouter ackWaiter;    //应答监听对象
    /// <summary>
    /// Chosen per subclass through the constructor; the plain constructor uses NoAction.
    /// </summary>
    private EnvActTimeoutAction outAction;    //超时动作类型

    public BaseEnv(int _evnid, int _envUserid, string _envLabel) {
        envId = _evnid;
        envLabel = _envLabel;
        envUserid = _envUserid;
        outAction = EnvActTimeoutAction.NoAction;
    }

    public BaseEnv(int _evnid, int _envUserid, string _envLabel, EnvActTimeoutAction ackAction) {
        envId = _evnid;
        envLabel = _envLabel;
        envUserid = _envUserid;
        outAction = ackAction;
    }

    /// <summary>
    /// 虚拟方法:游戏开始前初始化
    /// </summary>
    public override void Start() {
        // The sync period is set here, so DeltaSyncTiming compares against 0.5 s only after Start
        // has run.
        m_syncTime = 0.5f;          //同步任务默认0.5s
        envMgr = EnvManager.Instance;
        dataMgr = DataManager.Instance;
    }

    /// <summary>
    /// 更新方法
    /// </summary>
    public override void Update() {
        DeltaSyncTiming();
        DeltaWaitingAck();
    }

    public void SetEnvConnection(int _connection) {
        connection = _connection;
    }

    //差值同步计时
    private void DeltaSyncTiming() {
        // The counter is reset to zero rather than reduced by the period, so any overshoot is
        // dropped. With 0.2 s frames the sum goes 0.2, 0.4, 0.6, and sync fires every third frame,
        // that is every 0.6 s.
        m_deltaSyncTiming += GameService.deltaTime;
        if (m_deltaSyncTiming > m_syncTime) {
            m_deltaSyncTiming = 0;
            OnSyncEnv();		//同步环境回调
        }
    }

    //差值ACK计时
    private void DeltaWaitingAck() {
        if (ackWaiter == null) return;
        ackWaiter.Update();
        // On expiry AckTimeout only logs and clears the waiter; sending the stored order again is
        // the separate SendReorder call.
        if (ackWaiter.IsTimeout()) AckTimeout();
    }

    public void SendMessageToServerUI(string msg, params object[] args) {
        SendMessageToServerUI(string.Format(msg, args));
    }

    public void SendMessageToServerUI(string msg) {
        byte[] ms = Encoding.UTF8.GetBytes(msg);
        ServerUIMessage message = new ServerUIMessage();
        message.msg = new byte[256];
        // The length is the UTF-8 byte count, not the character count: a Chinese character takes 3
        // bytes, so a 2-character label gives 6. The rest of the 256-byte buffer stays zero.
        message.len = ms.Length;
        Array.Copy(ms, message.msg, ms.Length);
        PostProto(ProtoDef.MessageToServerUI, message, UserID.ServerUI);
    }

    public void ResendOrderToServerUI(string label, string order) {
        ConfirmResendOrder message = new ConfirmResendOrder();
        byte[] ms = Encoding.UTF8.GetBytes(label);
        // order is null when the waiter was created without one; it is then sent as empty.
        byte[] oder = Encoding.UTF8.GetBytes(order ?? string.Empty);
        message.msg = new byte[256];
        message.order = new byte[256];
        Array.Copy(ms, message.msg, ms.Length);
        Array.Copy(oder, message.order, oder.Length);
        message.msglen = ms.Length;
        message.orderlen = oder.Length;

        PostProto(ProtoDef.ConfirmResendOrder, message, UserID.ServerUI);
    }


    /// <summary>
    /// 创建重发对象:切换为等待确认
    /// </summary>
    public void CreateAckWaiter(int _waitType, string _label, float _timeout) {
        // A timeout of -1 means no ack is awaited, and an offline device (connection 0) gets no
        // waiter. Otherwise any existing waiter is replaced, so only the latest command is
        // tracked.
        if (_timeout == -1 || connection == 0) return;
        ackWaiter = new EnvAckTimeouter(_waitType, _label, _timeout);
    }

    public void CreateAckWaiter(int _waitType, string _label, string _order, float _timeout) {
        if (_timeout == -1 || connection == 0) return;
        ackWaiter = new EnvAckTimeouter(_waitType, _label, _order, _timeout);
    }

    public void CreateAckWaiter(int _waitType, string _label, string _order, float _timeout, params object[] args) {
        // The label is formatted before the -1 and offline checks, so the format string and args
        // are evaluated even when no waiter ends up being created.
        string label = string.Format(_label, args);
        CreateAckWaiter(_waitType, label, _order, _timeout);
    }

    public void CheckAck(int _ackType) {
        // An ack of another type leaves the current wait running.
        if (ackWaiter != null && ackWaiter.wType == _ackType) DestoryAckWaiter();
    }

    /// <summary>
    /// 销毁对象
    /// </summary>
    public void DestoryAckWaiter() {
        ackWaiter = null;
        Shell.LogSuc_Debug(LogType.Log_Other,envUserid, "[{0}]销毁超时对象", envLabel);
    }



    public bool IsAckTimeout() {
        if (ackWaiter == null) return false;
        return ackWaiter.IsTimeout();
    }

    public void SendReorder() {
        if (ackWaiter == null) return;
        // The label and order are read from the waiter before it is cleared, and clearing stops
        // any further timeout for it.
        ResendOrderToServerUI(ackWaiter.label, ackWaiter.order);
        ackWaiter = null;
    }

    public void AckTimeout() {
        if (ackWaiter == null) return;
        Shell.LogError_Debug(LogType.Log_Other,envUserid, "[{0}]触发超时 Label:{1}", envLabel,ackWaiter.label);
        ackWaiter = null;
    }

    /// <summary>
    /// 自定义差值同步任务
    /// </summary>
    public virtual void OnSyncEnv() {

    }

}
