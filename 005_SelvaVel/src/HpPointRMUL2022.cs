/*
 * Runs a team supply point in the same way as the HP point: own-team robots are marked present on
 * each read, given buffkeys[0] once, and lose every buff in buffkeys after more than 2 seconds
 * without a read. Each own-team read also removes 枪口断电符 if the robot has it. Unlike HpPoint1, no
 * HP check is made.
 */
using System.Collections.Generic;

public class HpPointRMUL2022 : LocationBase,IRfidFilter
{
    //是否是激活的补给区
    public bool bCapture = false;

    public HpPointRMUL2022(TeamID _teamid, int _rfidid, List<string> _buffkeys):base(_teamid)
    {
        rfidId = _rfidid;
        buffkeys = _buffkeys;
    }

    public bool Accept(int robotid)
    {
        if (teamid != LocationBase.GetTeamID(robotid)) return false;

        // Done on every own-team read, before presence is recorded, so stepping on the point
        // always clears 枪口断电符.
        if (rbMgr.robots[robotid].CheckBuffExist("枪口断电符"))
        {
            rbMgr.RemoveBuffInTop(robotid, "枪口断电符");

            Shell.LogInfo_Game(LogType.Log_Robot, robotid, "Robot{0}补给点踩上补给点，移除枪口断电符", Shell.ConverRobotIdToName(robotid));
        }
        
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

        // Dead robots are not excluded here, so any own-team robot without the buff receives it.
        if (RobotManager.Instance.robots[robotid].CheckBuffExist(buffkeys[0])) return true;

        rbMgr.AddBuffInTop(robotid, buffkeys[0]);

        if (teamid == TeamID.Red)
        {
            Shell.LogInfo_Game(LogType.Log_Robot, robotid, "Robot{0}踩上红方补给点", Shell.ConverRobotIdToName(robotid));
        }
        else if (teamid == TeamID.Blue)
        {
            Shell.LogInfo_Game(LogType.Log_Robot, robotid, "Robot{0}踩上蓝方补给点", Shell.ConverRobotIdToName(robotid));
        }
        return true;
    }

    /// <summary>
    /// Ages present robots by deltaTime and releases them, removing all of buffkeys, once their
    /// value exceeds 2; bCapture is true only if some robot is still inside that window.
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
            //当前车辆离开补给点
            ownerIdArray[i] = false;

            Shell.LogInfo_Game(LogType.Log_Robot, i, "Robot{0}离开补给点", Shell.ConverRobotIdToName(i));
            foreach (var appliedbuff in buffkeys)
            {
                Shell.LogInfo_Game(LogType.Log_Robot, i, "Robot{0}移除Buff:{1}", Shell.ConverRobotIdToName(i), appliedbuff);
                rbMgr.RemoveBuffInTop(i, appliedbuff);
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
