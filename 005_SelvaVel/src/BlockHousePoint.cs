/*
 * Grants two buffs to a live, non-sentry robot when its card read is first accepted, and locks the
 * point to that robot's side until the point is empty again. Accept starts or refreshes a robot's
 * presence by zeroing its leave timer. Update, run each frame, adds elapsed time and drops any
 * robot whose timer passes 2 seconds, taking back the same two buffs. It also writes the current
 * side into slot 1 of the red or blue position array.
 */
using System.Collections.Generic;

public class BlockHousePoint : LocationBase, IRfidFilter {
    public BlockHousePoint(TeamID _teamid, int _rfidid, List<string> _buffkeys) : base(_teamid) {
        this.teamid = _teamid;
        this.rfidId = _rfidid;
        this.buffkeys = _buffkeys;
    }

    /// <summary>
    /// Returns true only on the read that puts the robot on the point; later reads just keep it
    /// there and return false. Example: red robot 3 reads while effect is None, so effect becomes
    /// Red; blue robot 101 then gets false until no robot is left.
    /// </summary>
    public bool Accept(int robotid) {
        bool isAdd = false;

        if (RobotManager.Instance.robots[robotid].GetRobotType() == (int)RobotType.Sentry) {
            return false;
        }

        //死亡不增加货币
        if (RobotManager.Instance.robots[robotid].m_rdata.m_robotStateMachine.SURVIVALSTATE == false) {
            return false;
        }

        //所在卡点最新效果
        if (effect == LocEffectEnum.None) {
            effect = LocationBase.GetRobotEffect(robotid);
        } else {
            if (effect != LocationBase.GetRobotEffect(robotid)) {
                return false;
            }
        }

        //更新效果时间
        if (ownerIdArray[robotid]) {
            leaveTimeArray[robotid] = 0;
        } else {
            ownerIdArray[robotid] = true;
            leaveTimeArray[robotid] = 0;
            isAdd = true;
        }

        //增加效果
        if (isAdd) {
            rbMgr.AddBuffInTop(robotid, "加速冷却符");//暂定功能5倍增益
            rbMgr.AddBuffInTop(robotid, "碉堡防御符");//暂定功能50% 减伤效果
            if (rfidId == 1) {
                Shell.LogInfo_Game(LogType.Log_Robot, robotid, "robot{0}踩上红方碉堡,并获得加速冷却符(5倍)和碉堡防御符(50%)", Shell.ConverRobotIdToName(robotid));
            } else if (rfidId == 2) {
                Shell.LogInfo_Game(LogType.Log_Robot, robotid, "robot{0}踩上蓝方碉堡,并获得加速冷却符(5倍)和碉堡防御符(50%)", Shell.ConverRobotIdToName(robotid));
            }
        }
        return isAdd;
    }

    /// <summary>
    /// Scans all 200 slots instead of the base id ranges, removes the two fixed buff names rather
    /// than buffkeys, and leaves holdTimeArray untouched.
    /// </summary>
    public override void Update() {
        bool isNone = true;
        for (int i = 0; i < 200; i++) {
            if (!ownerIdArray[i]) continue;
            leaveTimeArray[i] += GameService.deltaTime;
            if (leaveTimeArray[i] > 2) {
                ownerIdArray[i] = false;
                Shell.LogInfo_Game(LogType.Log_Robot, i, "Robot{0}离开{1}[{2}]", Shell.ConverRobotIdToName(i), locationName, rfidId);
                rbMgr.RemoveBuffInTop(i, "加速冷却符");
                rbMgr.RemoveBuffInTop(i, "碉堡防御符");
            } else {
                isNone = false;
            }
        }

        // The effect is cleared only once no robot remains, which lets the other side claim the
        // point on its next read.
        if (isNone)
            effect = LocEffectEnum.None;

        // The enum goes out as a byte (None 0, Red 1, Blue 2); rfid ids other than 1 and 2 publish
        // nothing.
        switch (rfidId) {
            case 1:
                RFIDPositionManager.Instance.red_postiton[1] = (byte)effect;
                break;
            case 2:
                RFIDPositionManager.Instance.blue_postiton[1] = (byte)effect;
                break;
        }
    }
}
