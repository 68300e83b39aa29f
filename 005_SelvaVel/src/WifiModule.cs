/*
 * Tracks which robots stand on an RFID-marked map location and times out their presence.
 * BaseLocationManager keeps two 200-slot arrays indexed by robot ID: whether the robot is on the
 * location and seconds since its presence was last refreshed. Accept marks presence and zeroes the
 * timer on each read; Update ages the timers each frame and, after more than 2 seconds without a
 * refresh, clears presence and removes buffs through RobotManager. BlockHouseLocManager lets only
 * one side hold a blockhouse, granting two buffs on entry and publishing the holding side to
 * RFIDPositionManager. WifiModule only keeps its robot.
 */
using System.Collections.Generic;

/// <summary>
/// WiFi模块负责处理机器人的WiFi相关功能
/// </summary>
public class WifiModule:GameServiceObject
{
    /// <summary>
    /// 此模块持用机器人
    /// </summary>
    private Robot m_robot;

    /// <summary>
    /// 构造
    /// </summary>
    /// <param name="robot"></param>
    public WifiModule(Robot robot)
    {
        m_robot = robot;
    }
}



/// <summary>
/// 场地管理基类
/// </summary>
public class BaseLocationManager : GameServiceObject
{
    /// <summary>
    /// 场地名称
    /// </summary>
    public string locationName;
    /// <summary>
    /// 场地id
    /// </summary>
    public TeamID teamid;
    /// <summary>
    /// 识别码
    /// </summary>
    public int rfidId;
    /// <summary>
    /// 场地有效状态，默认true
    /// </summary>
    public bool isValidity = true;
    /// <summary>
    /// 每个位置上的机器人是否踩上场地的数组
    /// </summary>
    /// ownerIdArray[21]=true，表示robotid=21的机器人踩上了该场地, 
    public bool[] ownerIdArray = new bool[200];
    /// <summary>
    /// 每个位置上的Id踩离场地时间
    /// </summary>
    public float[] leaveTimeArray = new float[200];
    /// <summary>
    /// 如果该场地踩上后有红蓝方之分，在此处定义OR在继承类中定义
    /// </summary>
    public LocEffectEnum effect = LocEffectEnum.None;
    /// <summary>
    /// 如果踩上后会造成BUFF，则其key字段
    /// </summary>
    public List<string> buffkeys;
    /// <summary>
    /// rbMgrd的引用以符合DRY原则
    /// </summary>
    public RobotManager rbMgr = RobotManager.Instance;

    /// <summary>
    /// 场地事件管理进行构造时必须带有队ID
    /// </summary>
    /// <param name="_teamid"></param>
    public BaseLocationManager(TeamID _teamid)
    {
        teamid = _teamid;
    }
    /// <summary>
    /// 设置有效性
    /// </summary>
    /// <param name="isvalidity"></param>
    public void SetValidity(bool isvalidity)
    {
        if (isvalidity)
        {
            Shell.LogInfo_Game(LogType.Log_Env, rfidId, "{0}被启用", locationName);
        }
        else
        {
            Shell.LogInfo_Game(LogType.Log_Env, rfidId, "{0}被禁用", locationName);
        }

        isValidity = isvalidity;
    }

    /// <summary>
    /// Only IDs 1–11 and 101–111 are aged here; other slots keep their presence until
    /// ResetSomeRobot or Clear. buffkeys must be set before a tracked robot times out, since
    /// iterating a null list throws.
    /// </summary>
    public override void Update()
    {
        //红方机器人
        for (int tOwnerId = 1; tOwnerId <= 11; tOwnerId++)
        {
            //每个机器人，踩过的地图各自统计下脱离时间
            if (ownerIdArray[tOwnerId])
            {
                leaveTimeArray[tOwnerId] += GameService.deltaTime;
                // Since the timer is zeroed on each refresh, a robot is dropped after more than 2
                // seconds without a read; the timer itself is not zeroed here, only on the next
                // entry or reset.
                if (leaveTimeArray[tOwnerId] > 2)
                {
                    ownerIdArray[tOwnerId] = false;
                    //移除BUFF
                    Shell.LogInfo_Game(LogType.Log_Robot, tOwnerId, "Robot{0}离开{1}[{2}]", tOwnerId, locationName, rfidId);
                    foreach (var key in buffkeys)
                    {
                        Shell.LogInfo_Game(LogType.Log_Robot, tOwnerId, "Robot{0}移除{1}", tOwnerId, key);
                        rbMgr.RemoveBuffInTop(tOwnerId, key);
                    }
                }
            }
        }

        //蓝方机器人
        for (int tOwnerId = 101; tOwnerId <= 111; tOwnerId++)
        {
            if (ownerIdArray[tOwnerId])
            {
                leaveTimeArray[tOwnerId] += GameService.deltaTime;
                if (leaveTimeArray[tOwnerId] > 2)
                {
                    ownerIdArray[tOwnerId] = false;
                    Shell.LogInfo_Game(LogType.Log_Robot, tOwnerId, "Robot{0}离开{1}[{2}]", tOwnerId, locationName, rfidId);
                    foreach (var key in buffkeys)
                    {
                        Shell.LogInfo_Game(LogType.Log_Robot, tOwnerId, "Robot{0}移除{1}", tOwnerId, key);
                        rbMgr.RemoveBuffInTop(tOwnerId, key);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 判断指定机器人是否踩上了此场地
    /// </summary>
    /// <param name="_robotid"></param>
    /// <returns></returns>
    public bool bStepOn(int _robotid)
    {
        // _robotid must lie in 0–199, the array size; anything else throws
        // IndexOutOfRangeException.
        return ownerIdArray[_robotid];
    }

    /// <summary>
    /// 任意一台车踩上
    /// </summary>
    /// <returns></returns>
    public bool AnyRobotStepOn(TeamID team)
    {
        // TeamID.All checks red first and blue only if no red robot is on; any other team value
        // answers false.
        if (team == TeamID.Red)
            return AnyRedRobotStepOn();
        else if (team == TeamID.Blue)
            return AnyBlueRobotStepOn();
        else if (team == TeamID.All)
            return AnyRedRobotStepOn() || AnyBlueRobotStepOn();
        else
            return false;
    }
    /// <summary>
    /// 任意红车踩上
    /// </summary>
    /// <returns></returns>
    public bool AnyRedRobotStepOn()
    {
        // Checks IDs 1–9; the blue check covers 101–109.
        for (int i = 1; i < 10; i++)
        {
            if (bStepOn(i))
                return true;
        }
        return false;
    }
    /// <summary>
    /// 任意蓝车踩上
    /// </summary>
    /// <returns></returns>
    public bool AnyBlueRobotStepOn()
    {
        for (int i = 101; i < 110; i++)
        {
            if (bStepOn(i))
                return true;
        }
        return false;
    }
    /// <summary>
    /// 重置临近过的车
    /// </summary>
    /// <param name="_robotid"></param>
    public void ResetSomeRobot(int _robotid)
    {
        // Drops one robot without removing its buffs; its next Accept is treated as a fresh entry.
        ownerIdArray[_robotid] = false;
        leaveTimeArray[_robotid] = 0;
    }
    /// <summary>
    /// 清空临近过的车
    /// </summary>
    public virtual void Clear()
    {
        // Fresh arrays replace the old ones, forgetting every robot at once; buffs and the effect
        // value stay as they are.
        ownerIdArray = new bool[200];
        leaveTimeArray = new float[200] ;
    }
    /// <summary>
    /// 看某个robotid属于红车还是蓝车
    /// </summary>
    /// <param name="_robotid"></param>
    /// <returns></returns>
    public static LocEffectEnum GetRobotEffect(int _robotid)
    {
        // E.g. 105 gives Blue and 11 gives None; GetTeamID uses the same ID ranges.
        if (_robotid >= 1 && _robotid <= 10)
            return LocEffectEnum.Red;
        else if (_robotid >= 101 && _robotid <= 110)
            return LocEffectEnum.Blue;
        else
            return LocEffectEnum.None;
    }
    /// <summary>
    /// 获取Robotid指定的车辆所属阵营
    /// </summary>
    /// <param name="_robotid"></param>
    /// <returns></returns>
    public static TeamID GetTeamID(int _robotid)
    {
        if (_robotid >= 1 && _robotid <= 10)
            return TeamID.Red;
        else if (_robotid >= 101 && _robotid <= 110)
            return TeamID.Blue;
        else
            return TeamID.None;
    }
}



/// <summary>
/// 碉堡管理器
/// </summary>
public class BlockHouseLocManager : BaseLocationManager, IRfidFilter
{
    /// <summary>
    /// 不带参数构造将不合法
    /// </summary>
    /// <param name="_teamid">队ID</param>
    /// <param name="_rfidid">识别码</param>
    /// <param name="_buffkeys">踩上后获得的BUFF</param>
    public BlockHouseLocManager(TeamID _teamid, int _rfidid, List<string> _buffkeys)
        : base(_teamid)
    {
        // rfidId selects which RFIDPositionManager array Update writes to.
        teamid = _teamid;
        rfidId = _rfidid;
        buffkeys = _buffkeys;
    }

    /// <summary>
    /// 实现接口的方法
    /// </summary>
    /// <param name="robotid"></param>
    public bool Accept(int robotid)
    {
        bool isone = false;

        // robotid indexes RobotManager.Instance.robots directly, so it must be a valid index
        // there. Engineers and robots not in the survival state never hold the blockhouse.
        if (RobotManager.Instance.robots[robotid].GetRobotType() == robotType.Engineer_ID)
        {
            return false;
        }

        if (!RobotManager.Instance.robots[robotid].m_rdata.m_robotStateMachine.SURVIVALSTATE)
        {
            return false;
        }

        // The first accepted robot locks the blockhouse to its side: once robot 3 holds it as Red,
        // robot 103 is refused until Update finds it empty and resets effect to None. An ID
        // outside both ranges maps to None and is accepted without locking a side.
        if (effect == LocEffectEnum.None)
        {
            effect = GetRobotEffect(robotid);
        }
        else
        {
            if (effect != GetRobotEffect(robotid))
                return false;
        }

        // Presence is refreshed on every read; only the first read of a stay returns true and
        // grants the buffs.
        if (ownerIdArray[robotid])
        {
            //已经踩上的，重置离开时间
            leaveTimeArray[robotid] = 0;
        }
        else
        {
            //踩上场地
            ownerIdArray[robotid] = true;
            leaveTimeArray[robotid] = 0;
            isone = true;
        }

        //给robot添加状态
        if (isone)
        {
            // Both buffs are added once per entry and removed together in Update when the robot
            // leaves.
            rbMgr.AddBuffInTop(robotid, "加速冷却符");
            rbMgr.AddBuffInTop(robotid, "碉堡防御符");

            //logInfo
            if (rfidId == 1)
            {
                Shell.LogInfo_Game(LogType.Log_Robot, robotid, "robot{0}踩上红方碉堡,并获得加速冷却符(5倍)和碉堡防御符(50%)", robotid);
            }
            else if (rfidId == 2)
            {
                Shell.LogInfo_Game(LogType.Log_Robot, robotid, "robot{0}踩上蓝方碉堡,并获得加速冷却符(5倍)和碉堡防御符(50%)", robotid);
            }
            
        }

        return isone;
    }

    /// <summary>
    /// 覆盖方法，在这个方法里清空场地确保不会出现bug
    /// </summary>
    public override void Update()
    {
        //no one in 
        bool isone = true;
        // This version ages every one of the 200 slots and removes the two fixed blockhouse buffs,
        // not buffkeys.
        for (int i = 0; i < 200; i++)
        {
            if (ownerIdArray[i])
            {
                //每个机器人，踩过的地图各自统计下脱离时间
                leaveTimeArray[i] += GameService.deltaTime;
                if (leaveTimeArray[i] > 2)
                {
                    ownerIdArray[i] = false;
                    //logInfo
                    Shell.LogInfo_Game(LogType.Log_Robot, i, "Robot{0}离开{1}[{2}]", i, locationName, rfidId);

                    //移除状态
                    rbMgr.RemoveBuffInTop(i, "加速冷却符");
                    rbMgr.RemoveBuffInTop(i, "碉堡防御符");
                }
                else
                {
                    // Any robot still inside its 2 s window keeps the side lock; a robot that
                    // timed out this frame does not.
                    isone = false;
                }
            }
        }
        //更换场地的使用状态
        if (isone)
            effect = LocEffectEnum.None;
        // The current side, cast to byte, is written every frame to slot 1 of the red array for
        // rfidId 1 or of the blue array for rfidId 2; other rfidId values publish nothing.
        switch (rfidId)
        {
            case 1:
                RFIDPositionManager.Instance.red_postiton[1] = (byte)effect;
                break;
            case 2:
                RFIDPositionManager.Instance.blue_postiton[1] = (byte)effect;
                break;
        }
    }
}
