/*
 * Runs one robot's latency test. For the downlink, StartSendPackage arms a counter; Update, driven
 * by GameService.deltaTime, then posts one time-stamped packet per interval and finally a complete
 * notice. RecvAck marks each echoed seq and sums its delay, and RecvDownReport turns these into a
 * log block and a 12-column CSV row. For the uplink, SendTestStartUpAck stores the count and
 * interval and tells the robot to start, and RecvUpReport logs the robot's figures and appends an
 * 11-column row. Every proto goes to robotId.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;


/// <summary>
/// RobotTimeDelay.cs
/// 机器人时延测试(下行和上行)
/// 下行: 服务器定时给机器人发带时间的数据包, 机器人回传, 服务器统计延时和丢包, 机器人最后汇报串口和wifi的丢包
/// 上行: 服务器通知机器人开始发包, 收到的包由TestTimeDelayManager原样回传, 机器人最后汇报结果
/// </summary>
public class RobotTimeDelay:GameServiceObject
{
    /// <summary>
    /// Sequence number of the next downlink packet, and also the index RecvAck uses into m_hashAck.
    /// </summary>
    private uint m_seq = 0;  //发送序列号
    public int robotId;

    /// <summary>
    /// One flag per sent packet, indexed by seq and set when its echo arrives; unset entries count
    /// as lost in RecvDownReport.
    /// </summary>
    private bool[] m_hashAck;  //记录接收的包

    private float m_interval;  //发送间隔
    private int m_count;       //发送次数
    /// <summary>
    /// Total packet count of the current test. Unlike m_count it is never decremented, so the
    /// reports divide by it.
    /// </summary>
    private int m_fixCount;
    private float m_curtime;

    private float m_totalTolerance;  //总延时，累加得到
    private bool bSend;

    /// <summary>
    /// 开始发包(下行测试)
    /// </summary>
    /// <param name="_count"></param>
    /// <param name="_millisec"></param>
    public void StartSendPackage(int _count,int _millisec)
    {
        // Milliseconds become seconds to match deltaTime; e.g. 20 ms gives 0.02. Update sends at
        // most one packet per call, so an interval shorter than a frame sends at the frame rate
        // instead.
        m_interval = (float)_millisec/1000;
        m_count = _count;
        m_fixCount = _count;  //记录发送数量

        m_hashAck = new bool[_count];

        bSend = true;
    }

    private void SendData()
    {
        TestTimeDelayDownData senddata = new TestTimeDelayDownData();
        // ToBinary keeps the local-time kind, so FromBinary in RecvAck restores a value that can
        // be compared directly with DateTime.Now.
        senddata.curTime = DateTime.Now.ToBinary();
        senddata.seq = m_seq;
        senddata.data = new byte[368];
        m_seq += 1;  //包序列号增加1
        PostProto(ProtoDef.TestTimeDelayDownData,senddata,robotId);
    }

    //发包完毕 告知机器人
    private void SendComplete()
    {
        TestTimeDelayDownComplete complete = new TestTimeDelayDownComplete();
        complete.count = (uint)m_fixCount;

        PostProto(ProtoDef.TestTimeDelayDownComplete,complete,robotId);
    }

    /// <summary>
    /// 收到机器人回传的包
    /// </summary>
    /// <param name="ack"></param>
    public void RecvAck(TestTimeDelayDownData ack)
    {
        // Acks with a seq outside the array, or arriving before any downlink test started, are
        // ignored. A repeated seq adds its delay again but sets the same flag.
        if (ack == null || m_hashAck == null || ack.seq >= (uint)m_hashAck.Length)
            return;
        var tempTime = DateTime.FromBinary(ack.curTime);
        var difTime = DateTime.Now - tempTime;
        float tolerancetime = (float)(difTime.TotalMilliseconds);
        m_totalTolerance += tolerancetime;

        m_hashAck[(int)ack.seq] = true;
    }

    /// <summary>
    /// 接受机器人的下行测试汇报
    /// </summary>
    /// <param name="report"></param>
    public void RecvDownReport(TestTimeDelayDownRecord report)
    {
        if (report == null || m_hashAck == null)
            return;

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

        // 服务器没收到回传的包, 减去机器人没收到的(wifi和串口丢包), 即为上行丢包
        int upLost = Math.Max(0, lost - report.wifiLossCnt - report.uartLossCnt);
        float uartLostRaito = (float)report.uartLossCnt/(float)m_fixCount;
        float wifiLostRaito = (float)report.wifiLossCnt/(float)m_fixCount;
        float lostRaito = (float)lost/(float)m_fixCount;
        // Averages over echoed packets only: 4500 ms summed over 100 sent with 10 lost gives 4500
        // / 90 = 50 ms. If every packet is lost, the float division yields NaN instead of
        // throwing.
        float avgtolerancetime = m_totalTolerance/(m_fixCount-lost);
        Shell.LogWarning_Debug(LogType.Log_Other, 0, "**********************下行测试Server结果**********************");
        Shell.LogWarning_Debug(LogType.Log_Other, 0, "机器人id：" + robotId);
        Shell.LogWarning_Debug(LogType.Log_Other, 0, "总包数：" + m_fixCount);
        Shell.LogWarning_Debug(LogType.Log_Other, 0, "丢包数：" + lost);
        Shell.LogWarning_Debug(LogType.Log_Other, 0, "丢包概率：" + lostRaito);
        Shell.LogWarning_Debug(LogType.Log_Other, 0, "平均延时(ms)：" + avgtolerancetime);
        Shell.LogWarning_Debug(LogType.Log_Other, 0, "**************************************************************");

        // 与TestTimeDelayManager.StartDownTestDelay写的表头一致, 共12列
        File.AppendAllText(TestTimeDelayManager.Instance.downTestPath,
                              string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}\n", robotId, DateTime.Now.ToShortTimeString(), m_fixCount, m_interval,
                              uartLostRaito, wifiLostRaito, upLost, lost, lostRaito, report.uartDelay, avgtolerancetime, LossTabString(report.wifiLossTab, report.wifiLossCnt)), Encoding.Default);
    }

    //通知机器人开始上行测试
    public void SendTestStartUpAck(int _cout, int _inteval)
    {
        // Only the interval and the count are stored. bSend is untouched, so Update sends nothing
        // in this direction.
        m_interval = (float)_inteval/1000;
        m_fixCount = _cout;

        TestTimeDelayUpStartAck ack = new TestTimeDelayUpStartAck();
        ack.count = (uint)_cout;
        ack.interval = (uint)_inteval;

        PostProto(ProtoDef.TestTimeDelayUpStart,ack,robotId);
    }

    /// <summary>
    /// 接受机器人的上行测试汇报
    /// </summary>
    /// <param name="report"></param>
    public void RecvUpReport(TestTimeDelayUpRecord report)
    {
        if (report == null)
            return;

        // The ratios divide by the m_fixCount set in SendTestStartUpAck, so that call has to come
        // first; with m_fixCount 0 they come out NaN or infinity.
        float uartLostRaito = (float)report.uartLossCnt/(float)m_fixCount;
        float wifiLostRaito = (float)report.wifiLossCnt/(float)m_fixCount;
        Shell.LogWarning_Debug(LogType.Log_Other, 0, "**********************上行测试结果**********************");
        Shell.LogWarning_Debug(LogType.Log_Other, 0, "机器人id：" + robotId);
        Shell.LogWarning_Debug(LogType.Log_Other, 0, "总包数：" + m_fixCount);
        Shell.LogWarning_Debug(LogType.Log_Other, 0, "总延时(主控ms)：" + report.globalDelay);
        Shell.LogWarning_Debug(LogType.Log_Other, 0, "串口丢包数：" + report.uartLossCnt);
        Shell.LogWarning_Debug(LogType.Log_Other, 0, "wifi丢包数：" + report.wifiLossCnt);
        Shell.LogWarning_Debug(LogType.Log_Other, 0, "**************************************************************");

        // 与TestTimeDelayManager.StartUpTestDelay写的表头一致, 共11列
        File.AppendAllText(TestTimeDelayManager.Instance.upTestPath,
                              string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10}\n", robotId, DateTime.Now.ToShortTimeString(), m_fixCount, m_interval,
                              report.globalDelay, report.uartDelay, report.uartLossCnt, uartLostRaito, report.wifiLossCnt, wifiLostRaito, LossTabString(report.wifiLossTab, report.wifiLossCnt)), Encoding.Default);
    }

    /// <summary>
    /// 机器人汇报的wifi丢包序号, 取前cnt个, 用';'隔开
    /// </summary>
    private string LossTabString(ushort[] tab, int cnt)
    {
        StringBuilder ltString = new StringBuilder();
        if (tab == null)
            return string.Empty;
        // Stops at cnt or at the array end, whichever comes first, and leaves a trailing ';'; e.g.
        // {3,7} with cnt 2 gives "3;7;".
        for (int i = 0; i < cnt && i < tab.Length; i++)
        {
            ltString.Append(tab[i] + ";");
        }
        return ltString.ToString();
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
            // Subtracting instead of zeroing keeps the overshoot, so timing error does not build
            // up from tick to tick.
            m_curtime -= m_interval;

            // The complete notice goes out one interval after the last data packet and also stops
            // sending. E.g. count 2: tick 1 sends, tick 2 sends, tick 3 sends the notice. A count
            // of 0 sends only the notice.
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
