/*
 * Each update, compares game time accumulated from GameService.deltaTime with a Stopwatch. When
 * they differ by more than 200 ms, it writes the signed gap to GameService.remedyDeltTimeMs. Both
 * clocks restart together on the listed game progress changes.
 */
using System;
using System.Diagnostics;

public class TimeRemedyComponent : GameServiceObject
{
    private Stopwatch curWatchTime;

    private float curTime;

    public const long FixDeviationMs = 200; // ms

    public override void Start()
    {
        curWatchTime = Stopwatch.StartNew();
        AddEvent(EventDef.NotifyGameProgress, OnNotifyGameProgress);
    }

    private void OnNotifyGameProgress(NotifyGameProgressEvent ev)
    {
        if (ev.progress == GameProgressType.FREE ||
            ev.progress == GameProgressType.FREEZE ||
            ev.progress == GameProgressType.PREPARE ||
            ev.progress == GameProgressType.BATTLE ||
            ev.progress == GameProgressType.BATTLE_VALIDATE)
        {
            InitCompTime();
        }
    }

    long tmp;
    public override void Update()
    {
        curTime += GameService.deltaTime;
        tmp = curWatchTime.ElapsedMilliseconds;
        RemedyDeltTime((long)(curTime * 1000), tmp);
    }


    /// <summary>
    /// 调整driver端里的现实时间，补掉偏差
    /// </summary>
    void RemedyDeltTime(long curAccumuTime, long curRealTime)
    {
        long tmpTime = Math.Abs(curAccumuTime - curRealTime);
        // Example: 10000 ms accumulated against 10300 ms real gives 300, so remedyDeltTimeMs
        // becomes 300; the reverse case sets -300. A gap of 200 ms or less leaves the previous
        // value in place rather than clearing it.
        if (tmpTime > FixDeviationMs)
        {
            if (curAccumuTime < curRealTime)
            {
                GameService.remedyDeltTimeMs = tmpTime;
            }
            else
            {
                GameService.remedyDeltTimeMs = -tmpTime;
            }
        }
    }

    /// <summary>
    /// Unregisters the handler added in Start.
    /// </summary>
    public override void OnDestroy()
    {
        RemoveEvent(EventDef.NotifyGameProgress, OnNotifyGameProgress);
    }

    void InitCompTime()
    {
        curWatchTime.Restart();
        // Zeroing the accumulated time together with the stopwatch restart keeps the two clocks
        // aligned from the same instant.
        curTime = 0; // driver end，计算补偿时间
    }
}
