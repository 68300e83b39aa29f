/*
 * Base for RFID card points. Per-robot presence lives in 200-slot arrays indexed directly by robot
 * id, along with which side's effect holds the point and whether it is enabled. Subclasses mark a
 * robot present and zero its leave timer when a read is accepted. Update then ages red ids 1–11
 * and blue ids 101–111 each frame; once more than 2 seconds pass without a read, it drops the
 * robot and removes every buff in buffkeys. Static helpers map an id to its side.
 */
using System.Collections.Generic;

public class LocationBase : GameServiceObject {
    /* 点位名称 */
    public string locationName;
    public bool isValidity = true;
    public TeamID teamid;

    /* 固定id */
    public int rfidId;

    public List<string> buffkeys;
    public RobotManager rbMgr = RobotManager.Instance;

    /* 机器人人反馈信息 */
    public bool[] ownerIdArray = new bool[200];
    public float[] holdTimeArray = new float[200];
    public float[] leaveTimeArray = new float[200];

    /* 哪方效果 */
    public LocEffectEnum effect = LocEffectEnum.None;

    public LocationBase(TeamID _teamid) {
        teamid = _teamid;
    }

    public override void Update() {
        // A subclass that overrides Update replaces this scan entirely, as BlockHousePoint does.
        for (int i = 1; i <= 11; i++) {
            UpdateRobot(i);
        }

        for (int i = 101; i <= 111; i++) {
            UpdateRobot(i);
        }
    }

    /// <summary>
    /// holdTime counts seconds present, leaveTime seconds since the last accepted read. With 0.5 s
    /// frames and no new reads, leaveTime goes 0.5, 1.0, 1.5, 2.0, 2.5, and only 2.5 exceeds 2, so
    /// the robot leaves on the fifth frame.
    /// </summary>
    protected virtual void UpdateRobot(int robotid) {
        if (ownerIdArray[robotid]) {
            holdTimeArray[robotid] += GameService.deltaTime;
        } else if (leaveTimeArray[robotid] > 2) {
            holdTimeArray[robotid] = 0;
        }

        if (ownerIdArray[robotid]) {
            leaveTimeArray[robotid] += GameService.deltaTime;
            if (leaveTimeArray[robotid] > 2) {
                ownerIdArray[robotid] = false;
                holdTimeArray[robotid] = 0;
                Shell.LogInfo_Game(LogType.Log_Robot, robotid, "Robot{0}离开{1}:{2}", Shell.ConverRobotIdToName(robotid), locationName, rfidId);
                ClearBuffs(robotid);
            }
        }
    }

    // 是否在上面
    public bool bStepOn(int _robotid) {
        return ownerIdArray[_robotid];
    }

    // 是否红方某台在上面
    public bool AnyRobotStepOn(TeamID team) {
        if (team == TeamID.Red)
            return AnyRedRobotStepOn();
        else if (team == TeamID.Blue)
            return AnyBlueRobotStepOn();
        else if (team == TeamID.All)
            return AnyRedRobotStepOn() || AnyBlueRobotStepOn();
        return false;
    }

    public bool AnyRedRobotStepOn() {
        // Checks ids 1 to 9 only; the blue check below covers 101 to 109.
        for (int i = 1; i < 10; i++) {
            if (bStepOn(i))
                return true;
        }

        return false;
    }

    public bool AnyBlueRobotStepOn() {
        for (int i = 101; i < 110; i++) {
            if (bStepOn(i))
                return true;
        }

        return false;
    }

    // 触发判定重置
    public void ResetSomeRobot(int _robotid) {
        ownerIdArray[_robotid] = false;
        leaveTimeArray[_robotid] = 0;
    }

    /// <summary>
    /// Replaces the presence and leave arrays; holdTimeArray and effect keep their values.
    /// </summary>
    public virtual void Clear() {
        ownerIdArray = new bool[200];
        leaveTimeArray = new float[200];
    }

    // 根据效果 为机器人添加BUFF
    protected virtual void ClearBuffs(int robotid) {
        foreach (var key in buffkeys) {
            Shell.LogInfo_Game(LogType.Log_Robot, robotid, "Base - Robot{0}移除Buff:{1}", Shell.ConverRobotIdToName(robotid), key);
            rbMgr.RemoveBuffInTop(robotid, key);
        }
    }

    // 获取效果
    static public LocEffectEnum GetRobotEffect(int _robotid) {
        if (_robotid >= 1 && _robotid <= 10)
            return LocEffectEnum.Red;
        else if (_robotid >= 101 && _robotid <= 110)
            return LocEffectEnum.Blue;
        else
            return LocEffectEnum.None;
    }

    // 获取队伍
    static public TeamID GetTeamID(int _robotid) {
        if (_robotid >= 1 && _robotid <= 10)
            return TeamID.Red;
        else if (_robotid >= 101 && _robotid <= 110)
            return TeamID.Blue;
        else
            return TeamID.None;
    }

    /* 设置可用性 */
    public void SetValidity(bool isvalidity) {
        if (isvalidity) {
            Shell.LogInfo_Game(LogType.Log_Env, rfidId, "{0}被启用", locationName);
        } else {
            Shell.LogInfo_Game(LogType.Log_Env, rfidId, "{0}被禁用", locationName);
        }

        isValidity = isvalidity;
    }
}
