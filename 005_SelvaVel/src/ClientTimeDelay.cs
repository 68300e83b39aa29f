/*
 * Measures round-trip delay and packet loss between the server and one client. StartSendPackage
 * arms a run. Each Update then sends at most one timestamped, sequence-numbered packet per elapsed
 * interval until the count is used up, and one interval later it posts a completion message
 * carrying the total. RecvAck takes each echoed packet, adds its round-trip time and marks its
 * sequence number as received. When the client's report arrives, Statistic counts the unmarked
 * slots as lost, logs a summary and appends a CSV row to the manager's client test file.
 */
using System;
using System.Collections.Concurrent;
using System.Text;
using System.Collections.Generic;
using System.IO;


/// <summary>
/// ClientTimeDelay.cs
/// 客户端时延测试 （客户端UI测试类型专用）
/// 客户端定时发送一个数据包，接收到服务器目标客户端的变化的数据后，回传，服务器端记录，故称作 "打乒乓" 测试 
/// </summary>
public class ClientTimeDelay:GameServiceObject
{
    private uint m_seq = 0;  //发送序列号
    public int clientId;

    /// <summary>
    /// One slot per packet of the run, indexed by sequence number; a slot still false when the
    /// report arrives counts as lost.
    /// </summary>
    private bool[] m_hashAck;  //记录接收的包
 
    private float m_interval;  //发送间隔
    private int m_count;       //发送次数
    private int m_fixCount;
    private float m_curtime;
    
    private float m_totalTolerance;  //总延时，累加得到
    private bool bSend;
  
    /// <summary>
    /// 开始发包
    /// </summary>
    /// <param name="_count"></param>
    /// <param name="_millisec"></param>
    public void StartSendPackage(int _count,int _millisec)
    {       
        // Milliseconds become seconds so they can be compared with GameService.deltaTime, e.g. 50
        // ms gives 0.05.
        m_interval = (float)_millisec/1000;
        m_count = _count;
        m_fixCount = _count;  //记录发送数量

        m_hashAck = new bool[_count];
        
        bSend = true;     
    }

    private void SendData()
    {
        TestTimeDelayClientData senddata = new TestTimeDelayClientData();
        // The server's own clock reading goes out and comes back in the ack, so RecvAck measures
        // the delay on this machine's clock alone.
        senddata.curTime = DateTime.Now.ToBinary();
        senddata.seq = m_seq;
        m_seq += 1;  //包序列号增加1
        PostProto(ProtoDef.TestTimeDelayClientData,senddata,clientId);
    }

    //发包完毕 告知客户端
    private void SendComplete()
    {
        TestTimeDelayClientComplete complete = new TestTimeDelayClientComplete();
        complete.count = (uint)m_fixCount;

        PostProto(ProtoDef.TestTimeDelayClientComplete,complete,clientId);
    }

    /// <summary>
    /// 收到客户端的反应ack
    /// </summary>
    /// <param name="ack"></param>
    public void RecvAck(TestTimeDelayClientData ack)
    {
        // Acks whose sequence number is beyond the current run, or that arrive before any run has
        // started, are ignored.
        if (m_hashAck == null || ack.seq >= (uint)m_hashAck.Length)
            return;
        var tempTime = DateTime.FromBinary(ack.curTime);
        var difTime = DateTime.Now - tempTime;
        // The whole round trip in milliseconds, e.g. a packet stamped at 10:00:00.000 and acked at
        // 10:00:00.042 adds 42.
        float tolerancetime = (float)(difTime.TotalMilliseconds);
        m_totalTolerance += tolerancetime;

        m_hashAck[(int)ack.seq] = true;
    }


    /// <summary>
    /// 接受客户端的反馈
    /// </summary>
    /// <param name="report"></param>
    public void RecvClientReport(TestTimeDelayClientRecord report) //客户端的汇报，最后显示结果
    {
        Statistic(report);
    }

    private void Statistic(TestTimeDelayClientRecord report)
    {
        List<int> ltLost = new List<int>();
        int lost = 0;
        for (int i = 0; i < m_hashAck.Length; i++)
        {
            if (m_hashAck[i])
                continue;
            else
            {
                ltLost.Add(i);
                lost += 1;
            }
        }

        // Example: with 100 packets and 4 missing, lostRaito is 0.04 and the summed delay is
        // divided by the 96 acked packets. If no ack arrived at all, the divisor is zero and float
        // division gives a non-finite value instead of throwing.
        float lostRaito = (float)lost/(float)m_fixCount;
        float avgtolerancetime = m_totalTolerance/(m_fixCount-lost);
        Shell.LogWarning_Debug(LogType.Log_Other, 0, "**********************客户端测试Server结果**********************");
        Shell.LogWarning_Debug(LogType.Log_Other, 0, "客户端id：" + clientId);
        Shell.LogWarning_Debug(LogType.Log_Other, 0, "总包数：" + m_fixCount);
        Shell.LogWarning_Debug(LogType.Log_Other, 0, "丢包数：" + lost);
        Shell.LogWarning_Debug(LogType.Log_Other, 0, "丢包概率：" + lostRaito);
        Shell.LogWarning_Debug(LogType.Log_Other, 0, "平均延时(ms)：" + avgtolerancetime);
        Shell.LogWarning_Debug(LogType.Log_Other, 0, "**************************************************************");
        
        StringBuilder ltString = new StringBuilder();
        foreach (int item in ltLost)
        {
            // Lost sequence numbers are joined with a trailing separator, e.g. 3 and 7 become
            // "3;7;".
            ltString.Append(item + ";");
        }
        // Columns, in order: client id, time of day, packet count, interval in seconds, summed
        // delay, average delay, lost count, loss ratio, lost list.
        File.AppendAllText(TestTimeDelayManager.Instance.clientTestPath,
                              string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8}\n",clientId,DateTime.Now.ToShortTimeString(),m_fixCount,m_interval,m_totalTolerance,avgtolerancetime,lost,lostRaito,ltString.ToString()), Encoding.Default);
    }

    /// <summary>
    /// 更新
    /// </summary>
    public override void Update()
    {
        if(!bSend)
          return;

        m_curtime += GameService.deltaTime;
        // Subtracting the interval keeps the leftover time instead of dropping it. At most one
        // packet goes out per Update, so a long frame does not send a burst.
        if(m_curtime >= m_interval)
        {
            m_curtime -= m_interval;

            // This branch sends nothing else, so the completion message goes out one interval
            // after the last data packet.
            if(m_count <= 0)
            {
                bSend = false;  
                SendComplete();
            }
            else
            {
                SendData();
                m_count--;
            }
        }
    }

}
