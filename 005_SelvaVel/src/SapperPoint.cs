/*
 * Card point owned by one side, with its effect fixed at construction. An accepted read needs a
 * robot of the same side, the point enabled, and that side's robot at id 2 (red) or 102 (blue)
 * alive. It then returns true only while the reading robot's hp is 0 or less. The inherited Update
 * still times robots out and removes buffkeys.
 */
using System.Collections.Generic;

public class SapperPoint : LocationBase, IRfidFilter
{
    public SapperPoint(TeamID _teamid, LocEffectEnum _effect, int _rfidid, List<string> _buffkeys) : base(_teamid)
    {
        this.effect = _effect;
        this.rfidId = _rfidid;
        this.buffkeys = _buffkeys;
    }

    /// <summary>
    /// 工程车刷复活卡
    /// 发送为复活消息
    /// </summary>
    public bool Accept(int robotid)
    {
        // GetTeamID returns None for ids outside 1–10 and 101–110, so such robots never pass.
        if (teamid != GetTeamID(robotid))
        {
            Shell.LogWarning_Debug(LogType.Log_Other, robotid, "不同队伍，刷卡无效");
            return false;
        }

        if (!isValidity)
        {
            Shell.LogWarning_Debug(LogType.Log_Other, robotid, "{0}工程车回血卡{1}已经被禁用", Shell.ConverRobotIdToName(robotid), rfidId);
            return false;
        }

        Robot robot = null;
        string teamName = string.Empty;
        // A teamid other than Red or Blue leaves robot null and returns false below.
        if (teamid == TeamID.Red)
        {
            teamName = "红方";
            robot = rbMgr.robots[2];
        }

        if (teamid == TeamID.Blue)
        {
            teamName = "蓝方";
            robot = rbMgr.robots[102];
        }

        if (robot == null)
            return false;

        if(robot.m_rdata.m_robotStateMachine.SURVIVALSTATE==false)
        {
            Shell.LogWarning_Debug(LogType.Log_Other, robotid, "{0}工程死亡，{1} {2}号刷工程救援卡无效", teamName, teamName, Shell.ConverRobotIdToName(robotid));
            return false;
        }

        bool isAdd = false;
        // Either branch returns true only for hp 0 or below, so a downed robot gets true on every
        // read while present; the log runs only on its first read.
        if (ownerIdArray[robotid])
        {
            leaveTimeArray[robotid] = 0;
            if (rbMgr.robots[robotid].m_rdata.curhp > 0)
                return false;
            isAdd = true;
        }
        else
        {
            isAdd = true;
            ownerIdArray[robotid] = true;
            leaveTimeArray[robotid] = 0;
            // The robot is marked as on the point before the hp check, so a live robot holds the
            // slot until it leaves; later reads still check hp.
            if (rbMgr.robots[robotid].m_rdata.curhp > 0)
                return false;
            Shell.LogInfo_Game(LogType.Log_Robot, robotid, "工程车为Robot{0}提供复活符", Shell.ConverRobotIdToName(robotid));
        }

        return isAdd;
    }
}
