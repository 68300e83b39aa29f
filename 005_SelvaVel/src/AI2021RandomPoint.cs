/*
 * Runs a random buff point that wakes every 60 seconds while DataManager progress equals 5, grants
 * its buff keys to the robot that steps on it or to two fixed robot ids, then goes inactive until
 * the next wake. Update drives the countdown, advances a counter kept in RFIDManager2020 that
 * flags every sixth refresh, and posts the new state to clients. Accept consumes the point by
 * setting m_state_rp back to 0. setbuffkey must run before Accept, because Accept reads
 * buffkeys[0] and the effect type chosen there.
 */
using System;
using System.Collections.Generic;
public class AI2021RandomPoint : LocationBase, IRfidFilter
{

    /// <summary>
    /// Set in Update when any of the 200 robot slots has a leave time of 2 or less. It is reset at
    /// the start of each active Update.
    /// </summary>
    public bool m_capture_flag = false;

    /// <summary>
    /// 1 while the point can grant buffs, 0 after a grant or after Clear. notify_state sends it to
    /// clients.
    /// </summary>
    public int m_state_rp = 0;

    /// <summary>
    /// Seconds until the next wake. It is 0 after Clear, so the first active Update wakes the point
    /// at once.
    /// </summary>
    public float m_timer_rp = 0;

    /// <summary>
    /// 0 grants only to the robot that stepped on the point; 1 grants to the two robot ids of the
    /// point's team.
    /// </summary>
    private int m_efftype = 0;

    private List<int> m_robot_list = new List<int>();

    public AI2021RandomPoint(TeamID _teamid, int _rfidid) : base(_teamid)
    {
        rfidId = _rfidid;
    }

    public void setbuffkey(List<string> _buffkeys)
    {
        // Copies the caller's list instead of keeping it, then drops the second entry:
        // ["x","y","z"] becomes ["x","z"], and a single key is left alone.
        buffkeys = new List<string>();
        foreach (string buffkey in _buffkeys)
        {
            buffkeys.Add(buffkey);
        }
        if (buffkeys.Count > 1)
            buffkeys.RemoveAt(1);
        // The first key found in this order decides m_efftype. If none is present, the previous
        // value stays.
        if (buffkeys.Contains("瞬间回血符"))
        {//是队友
            m_efftype = 1;
        }
        else if (buffkeys.Contains("禁止射击符"))
        {
            m_efftype = 0;
        }
        else if (buffkeys.Contains("补充弹药符"))
        {
            m_efftype = 1;
        }
        else if (buffkeys.Contains("禁止移动符"))
        {
            m_efftype = 0;
        }
    }

    public bool Accept(int robotid)
    {

        // Presence is recorded even while the point is inactive, so every robot standing on it
        // keeps its leave timer at 0.
        if (ownerIdArray[robotid])
        {
            leaveTimeArray[robotid] = 0;
        }
        else
        {
            ownerIdArray[robotid] = true;
            leaveTimeArray[robotid] = 0;
        }

        if (m_state_rp == 0) return false;

        bool havebuff = RobotManager.Instance.robots[robotid].CheckBuffExist(buffkeys[0]);

        // A robot with no HP gets nothing and the point stays active. The result only reports
        // whether that robot already carries the first key.
        if (rbMgr.robots[robotid].m_rdata.curhp <= 0)
            return havebuff;

        Shell.LogInfo_Game(  LogType.Log_Robot, robotid,"==={0}_{1}, {2}, {3}===", "Team", LocationBase.GetTeamID(robotid), robotid, buffkeys[0]);
        // Rebuilt on every grant, so no targets carry over from an earlier grant.
        m_robot_list = new List<int>();
        if (teamid == TeamID.Red)
        {
            if (m_efftype == 0)
            {
                m_robot_list.Add(robotid);
            }

            else if (m_efftype == 1)
            {
                // Red shares the buff with ids 1 and 2, Blue with 101 and 102, whichever robot
                // stepped on the point.
                for (int id = 1; id <= 2; id++)
                {
                    m_robot_list.Add(id);
                }
            }

            else if (m_efftype == 2)
            {
                for (int id = 1; id <= 2; id++)
                {
                    m_robot_list.Add(id);
                }
                for (int id = 101; id <= 102; id++)
                {
                    m_robot_list.Add(id);
                }
            }
        }
        else if (teamid == TeamID.Blue)
        {
            if (m_efftype == 0)
            {
                m_robot_list.Add(robotid);
            }
            if (m_efftype == 1)
            {
                for (int id = 101; id <= 102; id++)
                {
                    m_robot_list.Add(id);
                }
            }

            else if (m_efftype == 2)
            {
                for (int id = 1; id <= 2; id++)
                {
                    m_robot_list.Add(id);
                }
                for (int id = 101; id <= 102; id++)
                {
                    m_robot_list.Add(id);
                }
            }
        }


        foreach (int rid in m_robot_list)
        {
            // Every key goes to every target; two keys and two targets make four AddBuffInTop
            // calls.
            foreach (string BuffKey in buffkeys)
            {
                rbMgr.AddBuffInTop(rid, BuffKey);
                Shell.LogInfo_Game(LogType.Log_Robot, robotid, "--------- Robot{0}踩上随机增益点{1}, Robot{2}获得了buff{3}---------", robotid, rfidId, rid, BuffKey);
            }
        }


        // The point grants nothing more until the timer next reaches zero.
        m_state_rp = 0;

        return true;
    }

    public override void Update()
    {
        if (DataManager.Instance.progress != 5)
        {
            return;
        }
        m_capture_flag = false;

        base.Update();

        for (var rid = 0; rid < 200; rid++)
        {
            if (leaveTimeArray[rid] <= 2)
            {
                //LCU使用，请勿删除。
                m_capture_flag = true;
                break;
            }
        }


        //随机增益点计时器
        if (m_timer_rp >= 0)
        {

            // Counts frame time, so the countdown pauses whenever progress is not 5.
            m_timer_rp -= GameService.deltaTime;

            if (m_timer_rp <= 0)
            {
                bool ifRnum3 = false;

                // The counter lives in the RFIDManager2020 singleton. When it goes from 5 to 6 it
                // is reset to 0 and the refresh gets ifRnum3 true.
                RFIDManager2020.Instance.AIRPFlag = RFIDManager2020.Instance.AIRPFlag + 1;

                if (RFIDManager2020.Instance.AIRPFlag == 6)
                {
                    RFIDManager2020.Instance.AIRPFlag = 0;
                    ifRnum3 = true;
                }
                RFIDManager2020.Instance.func_更新对称随机Buff(ifRnum3);

                m_timer_rp = 60f;
                m_state_rp = 1;
                notify_state();
            }
        }
    }


    public override void Clear()
    {
        base.Clear();
        m_state_rp = 0;
        // With the timer at 0, the point wakes on the next active Update.
        m_timer_rp = 0;
    }

    /// <summary>
    /// Overridden as a no-op, so ClearBuffs on this point removes nothing.
    /// </summary>
    protected override void ClearBuffs(int robotid)
    {
        //nothing to do
    }

    public void notify_state()
    {
        S2C_AI赛随机增益点_Notify_状态切换 proto;
        proto.state = m_state_rp;
        proto.rfidId = rfidId;

        PostProto(ProtoDef.S2C_AI赛随机增益点_Notify_状态切换, proto, 195);
    }
}

/// <summary>
/// Pack = 1 with sequential layout gives two contiguous 4-byte ints, 8 bytes with no padding.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
public struct S2C_AI赛随机增益点_Notify_状态切换
{
    public int state;
    public int rfidId;
};
