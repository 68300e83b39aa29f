/*
 * Gives any live robot a timed defence buff on an accepted read, or restarts that buff's timer if
 * the robot already has it. No per-robot presence is recorded.
 */
using System.Collections.Generic;

public class ResourceIslandPoint : LocationBase, IRfidFilter
{
    public ResourceIslandPoint(int _rfidid, List<string> _buffkeys) : base(TeamID.All)
    {
        this.rfidId = _rfidid;
        this.buffkeys = _buffkeys;
    }

    /// <summary>
    /// Returns true only when the buff was newly added; a refresh or a dead robot gives false.
    /// </summary>
    public bool Accept(int robotid)
    {
        bool isAdd = false;

        //死亡机器人不增加货币
        if (RobotManager.Instance.robots[robotid].m_rdata.m_robotStateMachine.SURVIVALSTATE == false)
        {
            return false;
        }

        //资源岛BUFF生效期内踩资源岛卡只重置BUFF时间
        if (!rbMgr.robots[robotid].CheckBuffExist("资源岛防御符"))
        {
            isAdd = true;
        }
        else
        {
            rbMgr.robots[robotid].ResetBuffCD("资源岛防御符");
        }

        //增加效果
        if (isAdd)
        {
            rbMgr.AddBuffInTop(robotid, "资源岛防御符");//暂定功能20s 防御提升50%
            Shell.LogInfo_Game(LogType.Log_Robot, robotid, "Robot{0}踩上资源岛,并获得20s的资源岛防御符(50%)", Shell.ConverRobotIdToName(robotid));
        }

        return isAdd;
    }

    /// <summary>
    /// Empty, so the base leave timing and buff removal never run for this point.
    /// </summary>
    public override void Update()
    {
    }
}
