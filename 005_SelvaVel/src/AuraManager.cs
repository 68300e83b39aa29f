/// <summary>
/// Keeps at most one live aura per team and rune size in four slot fields that the manager and the
/// aura classes both write. An Add call fills an empty slot with a new aura. When the aura's Start
/// runs, it fetches the shared manager and reads its duration from BuffConfig. Its Update sums
/// frame time until the subclass override clears that same slot and destroys the aura. The manager
/// also empties every slot at certain match phases and when it is destroyed.
/// </summary>
public class AuraManager:GameServiceObject
{
	public RedBigRuneAura RedBigRuneAuraInst;
	public RedSmallRuneAura RedSmallRuneAuraInst;

	public BlueBigRuneAura BlueBigRuneAura;
	public BlueSmallRuneAura BlueSmallRuneAura;
	
	static AuraManager m_instance;
	/// <summary>
	/// Created on first access; the private constructor makes this the only way to get the manager,
	/// and each aura's Start reads it.
	/// </summary>
	public static AuraManager Instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new AuraManager();
			}
			return m_instance;
		}
	}
	private AuraManager()
	{

	}
	public override void Start()
	{
		AddEvent(EventDef.NotifyGameProgress, OnNotifyGameProgress);
	}

	public override void OnDestroy()
	{
		RemoveEvent(EventDef.NotifyGameProgress, OnNotifyGameProgress);
		ClearAura();
	}

	void OnNotifyGameProgress(NotifyGameProgressEvent ev)
	{
		// Each listed phase, from self-test through match end, removes all auras; any other
		// progress value leaves running auras untouched.
		if (ev.progress == GameProgress.StartSelfTest ||
			ev.progress == GameProgress.WaitForStart ||
			ev.progress == GameProgress.AdjustState ||
			ev.progress == GameProgress.Countdown ||
			ev.progress == GameProgress.MatchStarted ||
			ev.progress == GameProgress.MatchEnded)
		{
			ClearAura();
		}
	}

	/// <summary>
	/// Each slot is destroyed and then set to null, so the matching Add method can create a fresh
	/// aura afterwards.
	/// </summary>
	void ClearAura()
	{
		ServiceObject.Destroy(RedBigRuneAuraInst);
		RedBigRuneAuraInst = null;

		ServiceObject.Destroy(RedSmallRuneAuraInst);
		RedSmallRuneAuraInst = null;

		ServiceObject.Destroy(BlueBigRuneAura);
		BlueBigRuneAura = null;

		ServiceObject.Destroy(BlueSmallRuneAura);
		BlueSmallRuneAura = null;
	}


	/// <summary>
	/// Does nothing while a red big-rune aura is alive, so a repeat call neither stacks a second
	/// aura nor restarts the running one's timer; the other three Add methods follow the same rule.
	/// </summary>
	public void AddRedBigRuneAura()
	{
		if (RedBigRuneAuraInst != null)
			return;
		RedBigRuneAuraInst = new RedBigRuneAura();
	}

	public void AddBlueBigRuneAura()
	{
		if (BlueBigRuneAura != null)
			return;
		BlueBigRuneAura = new BlueBigRuneAura();
	}

	public void AddRedSmallRuneAura()
	{
		if (RedSmallRuneAuraInst != null)
			return;
		RedSmallRuneAuraInst = new RedSmallRuneAura();
	}

	public void AddBlueSmallRuneAura()
	{
		if (BlueSmallRuneAura != null)
			return;
		BlueSmallRuneAura = new BlueSmallRuneAura();
	}
}
public abstract class BaseAura : GameServiceObject
{
    public enum AuraType
    {
        SmallRune = 1,
        BigRune = 2
    }
    public enum AuraTeamType
    {
        RedTeam = 1,
        BlueTeam = 2,
    }
    public AuraManager m_auraMgr;
    public AuraType type;
    public AuraTeamType belongTo;
    /// <summary>
    /// Seconds the aura lasts, filled by FitRemainTime in Start; a value of zero or less turns
    /// expiry off, leaving the aura until ClearAura removes it.
    /// </summary>
    public float remainTime;
    float m_passtime;
    public float PassTime
    {
        get
        {
            return m_passtime;
        }
    }
    public BaseAura(AuraType _type, AuraTeamType _teamtype) : base()
    {
        type = _type;
        belongTo = _teamtype;
    }
    public override void Start()
    {
        m_auraMgr = AuraManager.Instance;
        FitRemainTime();
    }

    public override void Update()
    {
        if (remainTime <= 0) return;

        m_passtime += GameService.deltaTime;
        // Elapsed time is summed from frame deltas, so with remainTime 30 and 0.02 s frames the
        // aura expires on the frame where the total first reaches 30, about 1500 frames in.
        if (m_passtime >= remainTime)
        {
            DestroySelfCompletely();
        }
    }


    void FitRemainTime()
    {
        if (type == AuraType.BigRune)
        {
            remainTime = BuffConfig.GetBuffItemByKey("大能量正符").remainTime;
        }
        else if (type == AuraType.SmallRune)
        {
            // Small runes use the alternate config entry only when GameMode is 2; mode 1 and every
            // other mode share the default small-rune entry.
            if (DataManager.Instance.GameMode == 1)
            {
                remainTime = BuffConfig.GetBuffItemByKey("小能量正符").remainTime;
            }
            else if (DataManager.Instance.GameMode == 2)
            {
                remainTime = BuffConfig.GetBuffItemByKey("ICRA小能量正符").remainTime;
            }
            else
            {
                remainTime = BuffConfig.GetBuffItemByKey("小能量正符").remainTime;
            }
        }
    }

    /// <summary>
    /// Subclasses override this to clear their own manager slot; the base version only logs, so a
    /// new aura subclass that does not override it is never destroyed on expiry.
    /// </summary>
    public virtual void DestroySelfCompletely()
    {
        Shell.LogError_Game(LogType.Log_GameProc, 0, "调用ERROR");
    }
}

public class RedBigRuneAura : BaseAura
{
    public RedBigRuneAura() : base(AuraType.BigRune, AuraTeamType.RedTeam)
    {
    }
    public override void DestroySelfCompletely()
    {
        // The slot is cleared before destruction, so the manager no longer holds this aura and a
        // later AddRedBigRuneAura can create a new one.
        m_auraMgr.RedBigRuneAuraInst = null;
        Destroy(this);
    }
}

public class RedSmallRuneAura : BaseAura
{
    public RedSmallRuneAura() : base(AuraType.SmallRune, AuraTeamType.RedTeam)
    {
    }
    public override void DestroySelfCompletely()
    {
        m_auraMgr.RedSmallRuneAuraInst = null;
        Destroy(this);
    }
}
public class BlueBigRuneAura : BaseAura
{
    public BlueBigRuneAura() : base(AuraType.BigRune, AuraTeamType.BlueTeam)
    {
    }
    public override void DestroySelfCompletely()
    {
        m_auraMgr.BlueBigRuneAura = null;
        Destroy(this);
    }
}

public class BlueSmallRuneAura : BaseAura
{
    public BlueSmallRuneAura() : base(AuraType.SmallRune, AuraTeamType.BlueTeam)
    {
    }
    public override void DestroySelfCompletely()
    {
        m_auraMgr.BlueSmallRuneAura = null;
        Destroy(this);
    }
}
