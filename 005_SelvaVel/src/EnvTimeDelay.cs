/*
 * Measures delay and packet loss between the server and one field device, in two modes. In the
 * timed mode, StartSendPackage resets the run and Update sends one timestamped, numbered packet
 * per elapsed interval, followed by a completion message. RecvAck adds each echoed packet's round
 * trip and marks it as received, and RecvEnvReport then logs the loss and average delay and
 * appends a ten-column row to the manager's env test file. In the other mode,
 * SendTestStartEnvStickAck only sizes the ack table and sends the device the count, and
 * RecvEnvStickReport writes a shorter, loss-only row to the same file.
 */
using System;
using System.Collections.Concurrent;
using System.Text;
using System.Collections.Generic;
using System.IO;


public class EnvTimeDelay:GameServiceObject
{
    /// <summary>
    /// Reset at the start of each run, so the numbering matches the slots RecvAck fills.
    /// </summary>
    private uint m_seq = 0;  //发送序列号
    /// <summary>
    /// A static list, so all instances share it. It pairs an id with a name and is not sorted by
    /// id. Ids 28 and 29 are the two values that StudentInterface.SendStuMissileStatus turns into
    /// belong 1 and 2.
    /// </summary>
    public static List<Tuple<int,string>> envIndex = new List<Tuple<int,string>>()
    {
        new Tuple<int,string>(21,"ENV_ISLAND"),
        new Tuple<int,string>(22,"ENV_MAINBUFF1"),
        new Tuple<int,string>(23,"ENV_MAINBUFF2"),
        new Tuple<int,string>(24, "ENV_AIRPORT1"),
        new Tuple<int,string>(25,"ENV_AIRPORT2"),
        new Tuple<int,string>(32,"ENV_SUPPLY_RED1"),
        new Tuple<int,string>(33,"ENV_SUPPLY_RED2"),
        new Tuple<int,string>(34,"ENV_SUPPLY_BLUE1"),
        new Tuple<int,string>(35,"ENV_SUPPLY_BLUE2"),
        new Tuple<int,string>(26,"ENV_REDLIFT1"),
        new Tuple<int,string>(27,"ENV_REDLIFT2"),
        new Tuple<int,string>(30,"ENV_BLUELIFT1"),
        new Tuple<int,string>(31,"ENV_BLUELIFT2"),
        new Tuple<int,string>(36,"ENV_REDFLYCAT"),
        new Tuple<int,string>(37,"ENV_BLUEFLYCAT"),
        new Tuple<int,string>(28,"ENV_REDLAUNCH"),
        new Tuple<int,string>(29,"ENV_BLUELAUNCH")
    };

    public int envId;
    public string envName;   //环境名称
	public int array_index;   //实体中的索引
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
        m_interval = (float)_millisec/1000;
        m_count = _count;
         m_fixCount = _count;  //记录发送数量

        // A fresh table for each run. RecvAck drops any sequence number at or beyond the new
        // count.
        m_hashAck = new bool[_count];
        m_seq = 0;
        m_totalTolerance = 0;
        
        bSend = true;     
    }

    private void SendData()
    {
        TestTimeDelayEnvData senddata = new TestTimeDelayEnvData();
        // The server's clock reading comes back in the ack, so the round trip is measured on this
        // machine's clock alone.
        senddata.curTime = DateTime.Now.ToBinary();
        senddata.seq = m_seq;
        m_seq += 1;  //包序列号增加1
        PostProto(ProtoDef.TestTimeDelayEnvData,senddata,envId);
    }

    //发包完毕 告知客户端
    private void SendComplete()
    {
        TestTimeDelayEnvComplete complete = new TestTimeDelayEnvComplete();
        complete.count = (uint)m_fixCount;

        PostProto(ProtoDef.TestTimeDelayEnvComplete,complete,envId);
    }

    /// <summary>
    /// 收到客户端的反应ack
    /// </summary>
    /// <param name="ack"></param>
    public void RecvAck(TestTimeDelayEnvData ack)
    {
        // Acks outside the current run's range, or arriving before any run or stick test has sized
        // the table, are ignored.
        if (m_hashAck == null || ack.seq >= (uint)m_hashAck.Length)
            return;
        var tempTime = DateTime.FromBinary(ack.curTime);
        var difTime = DateTime.Now - tempTime;
        float tolerancetime = (float)(difTime.TotalMilliseconds);
        // Delays accumulate in milliseconds, e.g. acks of 20, 25 and 30 ms leave 75.
        m_totalTolerance += tolerancetime;
        m_hashAck[(int)ack.seq] = true;
    }

    /// <summary>
    /// 接受环境客户端的反馈
    /// </summary>
    /// <param name="report"></param>
    public void RecvEnvReport(TestTimeDelayEnvComplete report) 
    {
        Statistic(report);
    }

    public void RecvEnvStickReport(TestEnvStickIndex report) 
    {
        Stick_Statistic(report);
    }

    private void Statistic(TestTimeDelayEnvComplete report)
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

        // Example: with 50 packets and 5 missing, the ratio is 0.1 and the average is the summed
        // delay over the 45 acked packets. If no ack arrived, the divisor is zero and the float
        // result is non-finite.
        float lostRaito = (float)lost/(float)m_fixCount;
        float avgtolerancetime = m_totalTolerance/(m_fixCount-lost);
        Shell.LogWarning_Debug(LogType.Log_Other, 0, "**********************场地设备测试Server结果**********************");
        Shell.LogWarning_Debug(LogType.Log_Other, 0, "场地设备id：" + envId);
        Shell.LogWarning_Debug(LogType.Log_Other, 0, "场地设备name：" + envName);
        Shell.LogWarning_Debug(LogType.Log_Other, 0, "总包数：" + m_fixCount);
        Shell.LogWarning_Debug(LogType.Log_Other, 0, "丢包数：" + lost);
        Shell.LogWarning_Debug(LogType.Log_Other, 0, "丢包概率：" + lostRaito);
        Shell.LogWarning_Debug(LogType.Log_Other, 0, "平均延时(ms)：" + avgtolerancetime);
        Shell.LogWarning_Debug(LogType.Log_Other, 0, "**************************************************************");
        
        StringBuilder ltString = new StringBuilder();
        foreach (int item in ltLost)
        {
            ltString.Append(item + ";");
        }
        // Columns, in order: device id, name, time of day, packet count, interval in seconds,
        // summed delay, average delay, lost count, loss ratio, and lost list such as "3;7;".
        File.AppendAllText(TestTimeDelayManager.Instance.envTestPath,
                              string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9}\n",envId,envName,DateTime.Now.ToShortTimeString(),m_fixCount,m_interval,m_totalTolerance,avgtolerancetime,lost,lostRaito,ltString.ToString()), Encoding.Default);
    }

    private void Stick_Statistic(TestEnvStickIndex report)
    {
        List<int> ltLost = new List<int>();
        int lost = 0;
        // Counts loss the same way as Statistic, but reports no delay; m_seq, m_interval and
        // m_totalTolerance play no part in this mode.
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

        float lostRaito = (float)lost/(float)m_fixCount;
        Shell.LogWarning_Debug(LogType.Log_Other, 0, "**********************场地设备测试Server结果**********************");
        Shell.LogWarning_Debug(LogType.Log_Other, 0, "场地设备id：" + envId);
        Shell.LogWarning_Debug(LogType.Log_Other, 0, "场地设备name：" + envName);
        Shell.LogWarning_Debug(LogType.Log_Other, 0, "总包数：" + m_fixCount);
        Shell.LogWarning_Debug(LogType.Log_Other, 0, "丢包数：" + lost);
        Shell.LogWarning_Debug(LogType.Log_Other, 0, "丢包概率：" + lostRaito);
        Shell.LogWarning_Debug(LogType.Log_Other, 0, "**************************************************************");
   
        StringBuilder ltString = new StringBuilder();
        foreach (int item in ltLost)
        {
            ltString.Append(item + ";");
        }
        // Seven columns: id, name, time of day, count, lost, ratio, lost list. Both row layouts go
        // into envTestPath, so readers of that file see rows of different widths.
        File.AppendAllText(TestTimeDelayManager.Instance.envTestPath,
                              string.Format("{0},{1},{2},{3},{4},{5},{6}\n",envId,envName,DateTime.Now.ToShortTimeString(),m_fixCount,lost,lostRaito,ltString.ToString()), Encoding.Default);
    }

    /// <summary>
    /// 更新
    /// </summary>
    public override void Update()
    {
        if(!bSend)
          return;

        m_curtime += GameService.deltaTime;
        if(m_curtime >= m_interval)
        {
            m_curtime -= m_interval;

            // Only one packet goes out per Update. The completion message follows one interval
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

    //发送场地设备开始测试，通知下位机场地设备进入

    public void SendTestStartEnvStickAck(int _count)
    {
        // Unlike StartSendPackage, this leaves bSend alone, so Update sends no data packets; m_seq
        // and m_totalTolerance are not reset either. The table is sized so that Stick_Statistic
        // can count the slots RecvAck marks.
        m_count = _count;
        m_fixCount = _count;
        m_hashAck = new bool[_count];

        TestEnvStickIndex ack = new TestEnvStickIndex();
        ack.count = (uint)_count;
      
        PostProto(ProtoDef.TestEnvStick,ack,envId);
    }


}
