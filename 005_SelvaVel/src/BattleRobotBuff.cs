/// <summary>
/// 机器人BUFF基类: 由BuffFactory按BuffConfig里的buffKey创建, 放进Robot.buffSlots.
/// 存在RemainTime秒后自动移除, RemainTime为负表示一直存在, 直到被主动移除
/// </summary>
public class BattleRobotBuff : GameServiceObject
{
    /// <summary>
    /// 持有此BUFF的机器人和它的数据
    /// </summary>
    public Robot m_robot;
    public RobotData m_rdata;

    /// <summary>
    /// 配置表中的key和id
    /// </summary>
    public string buffKey;
    public int buffid;

    /// <summary>
    /// 存在时间(秒), 负数为永久
    /// </summary>
    public float RemainTime;

    /// <summary>
    /// 剩余时间(秒), 同步给客户端显示
    /// </summary>
    public float CDTime;

    /// <summary>
    /// 子类自用的计时(周期, 倒计时等)
    /// </summary>
    protected float m_time;

    /// <summary>
    /// 已存在的时间
    /// </summary>
    private float m_curTime;

    public BattleRobotBuff(Robot robot)
    {
        m_robot = robot;
        m_rdata = robot.m_rdata;
    }

    /// <summary>
    /// 已存在的时间; 设置时子类的计时一起重置, 如CurTime = 0重新开始计时
    /// </summary>
    public float CurTime
    {
        get { return m_curTime; }
        set
        {
            m_curTime = value;
            m_time = value;
        }
    }

    /// <summary>
    /// 重新开始计时
    /// </summary>
    public void ResetTime()
    {
        CurTime = 0;
        CDTime = RemainTime;
    }

    public override void Start()
    {
        if (m_robot.buffMaskModule != null)
            m_robot.buffMaskModule.AddBuffMask(buffKey);
        Shell.LogInfo_Game(LogType.Log_Robot, m_rdata.userid, "Robot{0}获得{1}", m_rdata.userid, buffKey);
    }

    public override void Update()
    {
        m_curTime += GameService.deltaTime;
        if (RemainTime < 0)
            return;

        CDTime = RemainTime - m_curTime;
        if (m_curTime > RemainTime)
        {
            m_robot.RemoveBuff(this);
        }
    }

    public override void OnDestroy()
    {
        if (m_robot.buffMaskModule != null)
            m_robot.buffMaskModule.RemoveBuffMask(buffKey);
        Shell.LogInfo_Game(LogType.Log_Robot, m_rdata.userid, "Robot{0}失去{1}", m_rdata.userid, buffKey);
    }

    /// <summary>
    /// 受击时写入本BUFF对伤害的影响(免伤、易伤、攻击无效); 基类不影响伤害
    /// </summary>
    public virtual void CalculateDamage(CalcDamageVisitor visitor)
    {
    }

    /// <summary>
    /// 吸收伤害类BUFF(如InventedShieldBuff)使用: 返回吸收后的伤害; 基类原样返回
    /// </summary>
    public virtual float CalculateDamage(float _damageVal, int _hitType)
    {
        return _damageVal;
    }
}
