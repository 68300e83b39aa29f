/*
 * Runs a team's HP recovery point. Accept records an own-team robot as present and gives it
 * buffkeys[0] if it is alive and does not already have it. Update ages each present robot's timer
 * by deltaTime and, once more than 2 seconds pass without a read, removes every buff in buffkeys
 * from it. bCapture reflects whether any robot was read within that window. For rfidId 0, Update
 * also writes the point's capture state to slot 5 of RFIDPositionManager's team array.
 */
using System;
using System.Collections.Generic;

public class HpPoint1 : LocationBase, IRfidFilter
{
    //是否是激活的补给区
    public bool bCapture = false;

    public HpPoint1(TeamID _teamid, int _rfidid, List<string> _buffkeys) : base(_teamid)
    {
        rfidId = _rfidid;
        buffkeys = _buffkeys;
    }

    /// <summary>
    /// Robots of the other team are rejected before any state changes.
    /// </summary>
    public bool Accept(int robotid)
    {
        if (teamid != LocationBase.GetTeamID(robotid)) return false;

        if (ownerIdArray[robotid])
        {
            leaveTimeArray[robotid] = 0;
        }
        else
        {
            ownerIdArray[robotid] = true;
            leaveTimeArray[robotid] = 0;
            bCapture = true;
        }

        // A robot that already has the buff returns true before the HP check, so a dead holder is
        // still reported as accepted.
        if (RobotManager.Instance.robots[robotid].CheckBuffExist(buffkeys[0])) return true;

        if (rbMgr.robots[robotid].m_rdata.curhp <= 0) return false;

        // Only reached by a living robot without the buff; a dead robot is still marked present
        // but gets nothing.
        rbMgr.AddBuffInTop(robotid, buffkeys[0]);

        if (teamid == TeamID.Red)
        {
            Shell.LogInfo_Game(LogType.Log_Robot, robotid, "Robot{0}踩上红方补血点位{1},并获得补血点回血符", Shell.ConverRobotIdToName(robotid), rfidId);
        }
        else if (teamid == TeamID.Blue)
        {
            Shell.LogInfo_Game(LogType.Log_Robot, robotid, "Robot{0}踩上蓝方补血点位{1},并获得补血点回血符", Shell.ConverRobotIdToName(robotid), rfidId);
        }
        return true;
    }

    /// <summary>
    /// bCapture is rebuilt from scratch each frame, so it stays true only while at least one robot
    /// is inside its 2-second window.
    /// </summary>
    public override void Update()
    {
        bool c_bCanRecoverRed = true;

        // 每帧将bCapture重置为false
        bCapture = false;

        for (int i = 0; i < 200; ++i)
        {
            if (!ownerIdArray[i]) continue;

            leaveTimeArray[i] += GameService.deltaTime;

            // E.g. with reads stopping at time 0 and 0.5 s frames, the value becomes 0.5, 1, 1.5
            // and 2, and the robot is released on the 2.5 frame.
            if (leaveTimeArray[i] <= 2)
            {
                //最近一次碰到计时器未超过2秒
                if (rbMgr.robots[i].m_rdata.curhp != 0)
                {
                    c_bCanRecoverRed = false;
                }

                bCapture = true;
                continue;

            }

            //最近一次碰到计时器已超过2秒
            //当前车辆离开补血点
            ownerIdArray[i] = false;

            Shell.LogInfo_Game(LogType.Log_Robot, i, "Robot{0}离开Rfid:{1}", Shell.ConverRobotIdToName(i), rfidId);
            // Every key in buffkeys is removed, not only the one Accept added.
            foreach (var appliedbuff in buffkeys)
            {
                Shell.LogInfo_Game(LogType.Log_Robot, i, "Robot{0}移除Buff:{1}", Shell.ConverRobotIdToName(i), appliedbuff);
                rbMgr.RemoveBuffInTop(i, appliedbuff);
            }

        }

        // Only the point with rfidId 0 publishes; it writes the effect value as a byte while
        // captured and 0 otherwise.
        if (rfidId == 0)
        {
            if (bCapture)
            {
                switch (effect)
                {
                    case LocEffectEnum.Red:
                        RFIDPositionManager.Instance.red_postiton[5] = (Byte)effect;
                        break;
                    case LocEffectEnum.Blue:
                        RFIDPositionManager.Instance.blue_postiton[5] = (Byte)effect;
                        break;
                    default: break;
                }
            }
            else
            {
                switch (effect)
                {
                    case LocEffectEnum.Red:
                        RFIDPositionManager.Instance.red_postiton[5] = 0;
                        break;
                    case LocEffectEnum.Blue:
                        RFIDPositionManager.Instance.blue_postiton[5] = 0;
                        break;
                    default: break;
                }
            }
        }
    }

    public override void Clear()
    {
        base.Clear();
        bCapture = false;
    }

    float m_debug_timer = -1.0f;
}
