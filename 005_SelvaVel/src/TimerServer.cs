/*
 * A process-wide timer service. A background task wakes about every 10 ms, locks the timer list,
 * and calls UpdateTime on each Timer with the current time. A Timer whose delay has elapsed runs
 * its callback on that background thread while the list lock is held, so a slow callback delays
 * all others. A timer that stops, by firing once, being killed or using up its loop count, sets
 * its start time to DateTime.MaxValue. RemoveInvalidTimerInfo uses that marker to drop finished
 * timers from the front of the list.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Threading.Tasks;

public delegate void TimerCallback();
public enum TimerStyle
{
    Loop,
    Once
}

public class Timer
{
    /// <summary>
    /// DateTime.MaxValue here marks a timer as stopped. TimerServer tests this value to find
    /// entries it can remove.
    /// </summary>
    DateTime mStartTime;
    int mCDMilli;
    TimerCallback mCallback;
    int mExecCnt;
    bool mDead;
    int mLoopCnt;
    TimerStyle mTimerStyle;

    public Timer()
    {
        mStartTime = DateTime.MaxValue;
        mCDMilli = 0;
        mCallback = null;
        mExecCnt = 0;
        mDead = false;
        mLoopCnt = 0;
        mTimerStyle = TimerStyle.Once;
    }

    public DateTime GetStartTime()
    {
        return mStartTime;
    }

    public int GetCDMilli()
    {
        return mCDMilli;
    }

    public int GetLoopCnt()
    {
        return mLoopCnt;
    }

    /// <summary>
    /// loop_cnt of -1 means a Loop timer repeats with no limit. SetData also restarts the countdown
    /// from DateTime.Now.
    /// </summary>
    public void SetData(int cd_milli, TimerCallback callback, TimerStyle style, int loop_cnt = -1)
    {
        mExecCnt = 0;
        mStartTime = DateTime.Now;
        mCDMilli = cd_milli;
        mCallback = callback;
        mTimerStyle = style;
        mLoopCnt = loop_cnt;
    }

    public void Kill()
    {
        mDead = true;
        mStartTime = DateTime.MaxValue;
    }

    public void UpdateTime(DateTime curTime)
    {
        if (mDead)
            return;

        // The limit is checked on the update after the last firing. For example, with loop_cnt 3
        // the callback runs three times and the timer is killed on the next poll.
        if ((mTimerStyle == TimerStyle.Loop) && (mLoopCnt != -1) && (mExecCnt == mLoopCnt))
        {
            Kill();
            return;
        }

        // Before SetData, the start time is MaxValue, so the elapsed value is negative and the
        // callback never runs.
        TimeSpan span = curTime - mStartTime;
        int milliSecondCnt = (int)span.TotalMilliseconds;
        if (milliSecondCnt >= mCDMilli)
        {
            mCallback();
            mExecCnt++;
            if (mTimerStyle == TimerStyle.Loop)
            {
                // The next period counts from DateTime.Now after the callback returns. With
                // cd_milli 100, firings are at least 100 ms plus the callback's run time apart.
                mStartTime = DateTime.Now;
            }
            else
            {
                Kill();
            }
        }
    }
}

/// <summary>
/// 定时器服务(只能添加线程安全类型的对象)
/// </summary>
public class TimerServer
{
    // 线程定义
    Task task;
    CancellationTokenSource ts;

    // 逻辑相关
    const int maxTimerCount = 5000;
    List<Timer> timerInfo = new List<Timer>(1000);                          // 定时器数目稳定在1000内，预分配
    public ConcurrentDictionary<TimerCallback, Timer> timerPool = new ConcurrentDictionary<TimerCallback, Timer>();

    /// <summary>
    /// Private, so Instance is the only way to create the service. Creating it starts the polling
    /// task at once.
    /// </summary>
    TimerServer()
    {
        ts = new CancellationTokenSource();
        task = Task.Factory.StartNew(ExecuteThread);
    }

    private static TimerServer instance = null;
    public static TimerServer Instance
    {
        get
        {
            if (instance == null)
                instance = new TimerServer();

            return instance;
        }
    }

    /// <summary>
    /// Returns null when 5000 timers are already listed. Callers must handle null before calling
    /// Kill.
    /// </summary>
    public Timer AddNoLoopTimer(int cd_milli, TimerCallback callback)
    {
        lock (timerInfo)
        {
            if (timerInfo.Count >= maxTimerCount)
            {
                DebugTip.Assert(false, "[TimerServer.AddTimer] Too many timers in timerinfo, something halt the exec!!!");
                return null;
            }

            Timer timer = new Timer();
            timer.SetData(cd_milli, callback, TimerStyle.Once);
            timerInfo.Add(timer);
            return timer;
        }
    }

    public Timer AddLoopTimer(int cd_milli, TimerCallback callback, int loop_cnt = -1)
    {
        lock (timerInfo)
        {
            if (timerInfo.Count >= maxTimerCount)
            {
                DebugTip.Assert(false, "[TimerServer.AddTimer] Too many timers in timerinfo, something halt the exec!!!");
                return null;
            }

            Timer timer = new Timer();
            timer.SetData(cd_milli, callback, TimerStyle.Loop, loop_cnt);
            timerInfo.Add(timer);
            return timer;
        }
    }

    static bool IsNotValidTimer(Timer info)
    {
        return info.GetStartTime() == DateTime.MaxValue;
    }

    /// <summary>
    /// Only removes a leading run of stopped timers. For [stopped, stopped, live, stopped], two are
    /// removed, and the last stays until every timer ahead of it has stopped.
    /// </summary>
    void RemoveInvalidTimerInfo()
    {
        int i = 0;
        if (timerInfo.Count == 0 || !IsNotValidTimer(timerInfo[i]))
            return;

        // 查找invalid定时器中最后一个无效定时器的的索引
        i = 1;
        while (i < timerInfo.Count)
        {
            if (!IsNotValidTimer(timerInfo[i]))
                break;

            ++i;
        }
        // 删除前面的又效定时器
        timerInfo.RemoveRange(0, i);
    }

    // 方案一
    void ExecuteThread()
    {
        while (!ts.Token.IsCancellationRequested)
        {
            lock (timerInfo)
            {
                for (int index = 0; index < timerInfo.Count; ++index)
                {
                    timerInfo[index].UpdateTime(DateTime.Now);
                }

                RemoveInvalidTimerInfo();
            }

            Thread.Sleep(10);
        }
    }

    /// <summary>
    /// Empties the list under the same lock the poll loop uses, so no UpdateTime call overlaps with
    /// the removal.
    /// </summary>
    public void Clear()
    {
        timerPool.Clear();
        lock (timerInfo)
        {
            timerInfo.Clear();
        }
    }
}
