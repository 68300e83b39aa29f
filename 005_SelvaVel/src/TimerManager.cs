/*
 * Timers driven by the frame delta time. Each Timer registers itself with the TimerManager
 * singleton in its constructor, and the manager's Update advances every registered timer once per
 * frame. A timer fires Tick when its accumulated time reaches the interval, then counts from zero
 * again. Once timers kill themselves after the first tick, which stops and unregisters them.
 * Nothing counts until Start is called.
 */
using System.Collections.Generic;

public delegate void TimerCallback();

public enum TimerStyle
{
    Loop,
    Once
}

/// <summary>
/// 定时器
/// </summary>
public class Timer
{
    public event TimerCallback Tick;

    private TimerStyle m_style;
    public bool Enabel { get; set; }
    /// <summary>
    /// The interval is given in milliseconds but stored in seconds to match deltaTime. For example,
    /// 250 is stored as 0.25, and reading it back truncates to an int.
    /// </summary>
    public int Interval
    {
        get { return (int)(m_interval * 1000); }
        set { m_interval = value / 1000.0f; }
    }
    private bool m_isStart;
    private float m_timing;
    private float m_interval;

    public void Start()
    {
        Enabel = true;
        m_isStart = true;
    }

    public void Update()
    {
        if (m_isStart && Enabel)
        {
            m_timing += GameService.deltaTime;

            // Time beyond the interval is discarded. Example: with a 0.1 s interval and 0.03 s
            // frames, the first tick comes at 0.12 s, then counting restarts from zero.
            if (m_timing >= m_interval)
            {
                m_timing = 0.0f;
                if (Tick != null)
                    Tick();
                if (m_style == TimerStyle.Once)
                {
                    Kill();
                }
            }
        }
    }

    /// <summary>
    /// 重新开始  timer
    /// </summary>
    public void ReStart()
    {
        // Resets elapsed time and re-enables, but does not set the started flag, so it only
        // resumes a timer that Start has already run on.
        m_timing = 0;
        Enabel = true;
    }

    public void Stop()
    {
        // Only pauses. The timer stays registered and keeps its elapsed time.
        Enabel = false;
    }

    /// <summary>
    /// 停止计时器
    /// </summary>
    public void Kill()
    {
        Enabel = false;
        // Removal also calls Stop, and after this the manager no longer updates the timer.
        TimerManager.Instance.Remove(this);
    }

    public Timer()
    {
        // With no arguments, a timer loops at 100 ms and has no callback until one is added to
        // Tick.
        Interval = 100;
        m_style = TimerStyle.Loop;
        TimerManager.Instance.Add(this);
    }

    public Timer(int interval)
    {
        Interval = interval;
        m_style = TimerStyle.Loop;
        TimerManager.Instance.Add(this);
    }

    public Timer(int interval, TimerStyle style)
    {
        m_style = style;
        Interval = interval;
        TimerManager.Instance.Add(this);
    }

    public Timer(int interval, TimerCallback callback)
    {
        Tick += callback;
        Interval = interval;
        m_style = TimerStyle.Loop;
        TimerManager.Instance.Add(this);
    }

    /// <summary>
    /// Creates a new instance of Timer.
    /// </summary>
    /// <param name="style">TimerStyle</param>
    /// <param name="callback">delegate</param>
    public Timer(TimerStyle style, TimerCallback callback)
    {
        Interval = 100;
        m_style = style;
        Tick += callback;
        TimerManager.Instance.Add(this);
    }

    /// <summary>
    /// Creates a new instance of Timer.
    /// </summary>
    /// <param name="interval">interval in ms</param>
    /// <param name="style">TimerStyle</param>
    /// <param name="callback">delegate</param>
    public Timer(int interval, TimerStyle style, TimerCallback callback)
    {
        m_style = style;
        Tick += callback;
        Interval = interval;
        TimerManager.Instance.Add(this);
    }
}


/// <summary>
/// 计时器管理类
/// </summary>
public class TimerManager:GameServiceObject
{
    private List<Timer> m_timers;
    private static TimerManager m_ins;
    public static TimerManager Instance
    {
        get
        {
            if (m_ins == null) m_ins = new TimerManager();
            return m_ins;
        }
    }

    private TimerManager()
    {
        m_timers = new List<Timer>();
    }

    public override void Update()
    {
        for (int i = 0; i < m_timers.Count; i++)
        {
            m_timers[i].Update();
        }
    }

    // Add 添加一个计时器
    public void Add(Timer timer)
    {
        m_timers.Add(timer);
    }

    // Remove 删除一个计时器
    public void Remove(Timer timer)
    {
        // Stopping before removal means that even if something else still holds the timer and
        // calls Update directly, the disabled timer will not count or fire.
        timer.Stop();
        m_timers.Remove(timer);
    }

    /// <summary>
    /// 移除所有timer
    /// </summary>
    public void Clear()
    {
        // Stops every timer, then empties the list, so none of them is updated again unless
        // re-added.
        if (m_timers == null)
            return;
        for (int i = 0; i < m_timers.Count; i++)
        {
            m_timers[i].Stop();
        }
        m_timers.Clear();
    }
}
