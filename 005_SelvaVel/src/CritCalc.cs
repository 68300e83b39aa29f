/*
 * Detects a crit hit pattern from armor hit ids. Enqueue adds a timestamped hit and reports true
 * when the last nine hits form three runs of three on armor A, then B, then A again. Update drops
 * hits older than 8 seconds by wall clock. A detected crit clears the queue.
 */
using System;
using System.Collections.Generic;

public class CritCalc : GameServiceObject
{
    public void Dequeue() 
    {
        if (m_queue.Count > 0)
            m_queue.RemoveAt(0);
    }
    private List<HitData> m_queue = new List<HitData>();

    private float deleta_time;
    public const int MaxQueueLen = 9;
    /// <summary>
    /// Age is measured against DateTime.Now, not game time, so a paused game still ages entries.
    /// </summary>
    public const float MaxCalcTimeSpan = 8.0f;

    public override void Update()
    {        
        if (m_queue.Count < 1)
            return;

        // Walks backwards so that RemoveAt does not shift entries that are not yet checked.
        for (int i = m_queue.Count - 1; i >= 0; i--)
        {
            DateTime now = DateTime.Now;
            if ((now - m_queue[i].time).TotalSeconds >= MaxCalcTimeSpan)
            {
                m_queue.RemoveAt(i);
            }
        }
    }
    public bool Enqueue(int  n)
    {
           
        HitData m_data = new HitData(n, DateTime.Now);
        m_queue.Add(m_data);
        // After each Enqueue the queue holds at most 9 entries, so this branch sees 10 and drops
        // the oldest to get back to 9.
        if (m_queue.Count > MaxQueueLen)
        {
            Dequeue();
            if (CheckCrit())
            {
                // Clearing means the next crit needs nine fresh hits, not one more hit on the same
                // window.
                m_queue.Clear();
                return true;
            }
            else
            {
                return false;
            }
        }
        else if (m_queue.Count == MaxQueueLen)
        {
            if (CheckCrit())
            {
                m_queue.Clear();
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    private bool CheckCrit()
    {
        if (m_queue.Count != MaxQueueLen)
            return false;

        // For example, ids 1,1,1,2,2,2,1,1,1 match. 1,1,1,2,2,2,3,3,3 fails because the first and
        // last runs must match, and 1,1,1,1,1,1,1,1,1 fails because the middle run must differ.
        if (m_queue[0].amor_id == m_queue[1].amor_id && m_queue[0].amor_id == m_queue[2].amor_id
            && m_queue[3].amor_id == m_queue[4].amor_id && m_queue[3].amor_id == m_queue[5].amor_id
            && m_queue[6].amor_id == m_queue[7].amor_id && m_queue[6].amor_id == m_queue[8].amor_id
            && m_queue[0].amor_id != m_queue[3].amor_id && m_queue[0].amor_id == m_queue[6].amor_id)
        {
            return true;
        }
        else
        {            
            return false;
        }
    }
}

public class HitData
{
    /// <summary>
    /// 击中装甲片ID
    /// </summary>
    public int amor_id;

    /// <summary>
    /// 击中时间
    /// </summary>
    public DateTime time;

    public HitData(int _id,DateTime _time)
    {
        amor_id = _id;
        time = _time;
    }

}
