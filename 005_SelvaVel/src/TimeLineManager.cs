/*
 * Runs registered delegates at set times in milliseconds, measured against the game's elapsed time
 * in seconds. Handlers are stored per time key, and a sorted copy of the keys lets Update move an
 * index forward and fire each key once the elapsed time has passed it. A battle progress event
 * starts the timer. Any other progress stops it and wipes every handler, so handlers have to be
 * registered again after each stop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

public class TimeLineManager : GameServiceObject
{
    /// <summary>
    /// Time in milliseconds mapped to a combined multicast delegate for that time.
    /// </summary>
    Dictionary<int, Delegate> timedic = new Dictionary<int, Delegate>();
    List<int> time_list = new List<int>();

    private static TimeLineManager m_instance = null;
    public static TimeLineManager Instance            
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new TimeLineManager();
            }
            return m_instance;
        }
    }
    public TimeLineManager()
    {
    }
    public override void Start()
    {
        AddEvent<NotifyGameProgressEvent>(EventDef.NotifyGameProgress, OnNotifyGameProgress);

    }
    void OnNotifyGameProgress(NotifyGameProgressEvent ev)
    {
        if(ev.progress == GameProgressType.BATTLE)
        {
             StartTimer(DataManager.Instance.passTime);
        }
        else
        {
            StopTimer();
        }
    }
    public void RegisterHandle(int time, Delegate d)
    {
        // While running, times already passed are refused: at curtime 12.5 s (12500 ms), a time of
        // 12000 is logged and dropped.
        if (isrunning && time < curtime * 1000)
        {
            Shell.LogError_Game(LogType.Log_GameProc, 0, "时间轴注册失败 时间点为{0}", time);
            return;
        }
        if (timedic.ContainsKey(time))
            timedic[time] = Delegate.Combine(timedic[time], d);
        else
            timedic[time] = d;
        // The dictionary is rebuilt in key order, and time_list is a fresh snapshot that Update
        // walks by index.
        timedic = timedic.OrderBy(o => o.Key).ToDictionary(o => o.Key, p => p.Value);
        time_list = timedic.Keys.ToList();
    }

    public void RemoveHandle(int time, Delegate d)
    {
        if (timedic.ContainsKey(time))
            if (timedic[time] != null)
                timedic[time] = Delegate.Remove(timedic[time], d);
    }
    public void RemoveAllHandle(int time)
    {
        if (timedic.ContainsKey(time) && timedic[time] != null)
            timedic[time] = null;
    }
    public void Clear()
    {
        timedic.Clear();
        time_list.Clear();
    }
    public void InovkeHandle(int time)
    {
        if (timedic[time] != null)
            timedic[time].DynamicInvoke();
    }
    bool isrunning = false;
    float curtime = 0;
    int index = 0;
    public void StartTimer(float t)
    {
        isrunning = true;
        curtime = t;
        // The index restarts at 0, so on the first Update every key below the current elapsed time
        // fires in order.
        index = 0;
    }
    public void StopTimer()
    {
        // Stopping also drops every registered handler, not just the timer state.
        this.Clear();
        isrunning = false;
        curtime = 0f;
        index = 0;
    }

    public override void Update()
    {
        if (!isrunning) return;
        if (time_list.Count == 0) return;
        // Every key has fired; nothing more happens until StartTimer resets the index.
        if (index == time_list.Count) return;
        curtime = DataManager.Instance.passTime;
        // The comparison is strict: key 5000 fires only once the elapsed time is past 5.0 s, and
        // several keys can fire in one frame.
        while (curtime * 1000 > time_list[index])
        {
            InovkeHandle(time_list[index]);
            index++;
            if (index == time_list.Count) break;
        }
    }
}
