/*
 * Four RFID location handlers decide what happens when a robot's card is read at a map point, and
 * each reports whether the read was accepted. Accept is called for each read: it checks the
 * robot's team, side effect or survival, records occupancy in ownerIdArray and leaveTimeArray, and
 * adds buffs through rbMgr. The Update methods shown run per frame, add GameService.deltaTime to
 * each occupant's leave timer, and release a robot once more than 2 seconds pass without a fresh
 * read. The bridge and healing handlers also write their current effect as a byte into the
 * RFIDPositionManager red_postiton and blue_postiton arrays.
 */
using System.Collections.Generic;
using System.Linq;
using PB = global::Google.Protobuf;


public class BridgeLocManager : BaseLocationManager, IRfidFilter
{
    /// <summary>
    /// Chooses which log texts and which position-array slots this bridge point uses; only 8 and 12
    /// have mappings, so any other value logs nothing and writes no slot.
    /// </summary>
    private int protoid;

    public BridgeLocManager(int _protoid,TeamID _teamid, int _rfidid, List<string> _buffkeys) :base (_teamid)
    {
        this.protoid = _protoid;
        this.rfidId = _rfidid;
        this.buffkeys = _buffkeys;
    }

    /// <summary>
    /// Returns true only for the first read of a stay. Repeated reads while the robot is still
    /// owned just reset its leave timer, so the buff is not added twice.
    /// </summary>
    public bool Accept(int robotid)
    {
        bool res = false;

        // 死了返回false
        if (!RobotManager.Instance.robots[robotid].m_rdata.m_robotStateMachine.SURVIVALSTATE)
            return false;

        // The first accepted robot fixes the point's side. For example, with effect at None a red
        // robot sets it to the red effect, and a blue robot reading next gets false until Update
        // resets effect after every owner has left.
        if (effect == LocEffectEnum.None)
        {
            effect = BaseLocationManager.GetRobotEffect(robotid);
        }
        else
        {
            if (effect != BaseLocationManager.GetRobotEffect(robotid))
                return false;
        }

        // The robot id indexes the arrays directly, and Update scans only indices 0 to 199.
        if (ownerIdArray[robotid])
        {
            leaveTimeArray[robotid] = 0f;
        }
        else
        {
            ownerIdArray[robotid] = true;
            leaveTimeArray[robotid] = 0f;
            res = true;
        }
        if (res)
        {
            // Added once per arrival; Update removes the same buff name when the robot times out.
            rbMgr.AddBuffInTop(robotid, "加速冷却符5倍");
            PrintLogRFID(robotid, this.rfidId);
        }

        return res;
    }

    /// <summary>
    /// 定制LOG提示信息
    /// </summary>
    /// <param name="robotID"></param>
    /// <param name="rfid"></param>
    private void PrintLogRFID(int robotID, int rfid)
    {
        // Protoid 8 maps rfid 1 to 4 and protoid 12 maps rfid 1 and 2; other ids fall through
        // silently.
        if (this.protoid == 8)
        {
            switch (rfid)
            {
                case 1:
                    Shell.LogInfo_Game(LogType.Log_Robot, robotID, "Robot{0}踩上红方桥头, 并获得加速冷却符(5倍)", robotID);
                    break;
                case 2:
                    Shell.LogInfo_Game(LogType.Log_Robot, robotID, "Robot{0}踩上红方关口, 并获得加速冷却符(5倍)", robotID);
                    break;
                case 3:
                    Shell.LogInfo_Game(LogType.Log_Robot, robotID, "Robot{0}踩上蓝方桥头, 并获得加速冷却符(5倍)", robotID);
                    break;
                case 4:
                    Shell.LogInfo_Game(LogType.Log_Robot, robotID, "Robot{0}踩上蓝方关口, 并获得加速冷却符(5倍)", robotID);
                    break;
                default:
                    break;
            }
        }
        else if (this.protoid == 12)
        {
            switch (rfid)
            {
                case 1:
                    {
                        Shell.LogInfo_Game(LogType.Log_Robot, robotID, "Robot{0}踩上蓝方飞坡冷却点, 并获得加速冷却符(5倍)", robotID);
                        break;
                    }

                case 2:
                    {
                        Shell.LogInfo_Game(LogType.Log_Robot, robotID, "Robot{0}踩上红方飞坡冷却点, 并获得加速冷却符(5倍)", robotID);
                        break;
                    }

                default:
                    break;
            }
        }
    }

    public override void Update()
    {
        // Stays true only if no robot is still within its 2 second window, and only then is the
        // side lock released.
        bool res = true;

        for (int i = 0; i < 200; i++)
        {
            if (ownerIdArray[i])
            {
                this.leaveTimeArray[i] += GameService.deltaTime;
                // A robot must go more than 2 seconds without a read; at 0.02 s per frame that is
                // roughly 100 frames before its buff is removed.
                if (this.leaveTimeArray[i] > 2)
                {
                    ownerIdArray[i] = false;
                    Shell.LogInfo_Game(LogType.Log_Robot, i, "Robot{0}离开{1}[{2}]", i, this.locationName, this.rfidId);
                    rbMgr.RemoveBuffInTop(i, "加速冷却符5倍");
                }
                else
                {
                    res = false;
                }
            }
        }
        if (res)
            this.effect = LocEffectEnum.None;
        // Written every frame, so the slot shows the None byte once the point is empty and
        // unlocked.
        if (this.protoid == 8)
        {
            switch (this.rfidId)
            {
                case 1:
                    RFIDPositionManager.Instance.red_postiton[2] = (byte)this.effect;
                    break;
                case 2:
                    RFIDPositionManager.Instance.red_postiton[3] = (byte)this.effect;
                    break;
                case 3:
                    RFIDPositionManager.Instance.blue_postiton[2] = (byte)this.effect;
                    break;
                case 4:
                    RFIDPositionManager.Instance.blue_postiton[3] = (byte)this.effect;
                    break;
            }
        }
        else if (this.protoid == 12)
        {
            switch (this.rfidId)
            {
                case 1:
                    RFIDPositionManager.Instance.blue_postiton[4] = (byte)this.effect;
                    break;
                case 2:
                    RFIDPositionManager.Instance.red_postiton[4] = (byte)this.effect;
                    break;
            }
        }
    }
}
/// <summary>
/// 资源岛
/// </summary>
public class ResourceIslandLocManager : BaseLocationManager,IRfidFilter
{
    /// <summary>
    /// Built with TeamID.All and keeps no occupancy, so robots of either side are handled the same
    /// way.
    /// </summary>
    public ResourceIslandLocManager(int _rfidid, List<string> _buffkeys) : base(TeamID.All)
    {
        this.rfidId = _rfidid;
        this.buffkeys = _buffkeys;
    }
    public bool Accept(int  robotid)
    {
        bool res = false;

        // 死了返回false
        if (!RobotManager.Instance.robots[robotid].m_rdata.m_robotStateMachine.SURVIVALSTATE)
            return false;

        // A robot that already holds the buff gets its cooldown reset and a false result, so
        // staying on the card keeps refreshing the buff instead of adding it again.
        if (rbMgr.robots[robotid].CheckBuffExist("资源岛防御符"))
        {
            rbMgr.robots[robotid].ResetBuffCD("资源岛防御符");
        }
        else
        {
            res = true;
        }

        if (res)
        {
            rbMgr.AddBuffInTop(robotid, "资源岛防御符");
            Shell.LogInfo_Game(LogType.Log_Robot,robotid,"Robot{0}踩上资源岛,并获得20s的资源岛防御符(50%)",robotid);
        }
        return res;
    }

    /// <summary>
    /// Accept never sets ownerIdArray here, so there are no timers to advance.
    /// </summary>
    public override void Update()
    {
        // 不需要update
    }
}

/// <summary>
/// 补血点
/// </summary>
public class ResurgenceLocManager : BaseLocationManager,IRfidFilter  // 补血点
{
    // true: 此次update补血卡有效
    public bool bCapture;

    /// <summary>
    /// The side is fixed at construction, unlike the bridge point, which takes it from the first
    /// robot.
    /// </summary>
    public ResurgenceLocManager(TeamID _teamid,LocEffectEnum _effect,int _rfidid,List<string> _buffkeys) : base(_teamid)
    {
        this.effect = _effect;
        this.rfidId = _rfidid;
        this.buffkeys = _buffkeys;

    }

    /// <summary>
    /// 踩中补血点位后获得补血点回血符
    /// </summary>
    /// <param name="robotid"></param>
    /// <returns></returns>
    public bool Accept(int robotid)
    {
        // Checks only the robot's effect, with no survival-state check, before occupancy is
        // recorded. Occupancy is recorded even when the robot already has the healing buff, so a
        // robot that is already healing still keeps the point captured.
        bool res = false;

        // 不是正确的阵营效果
        if (effect != BaseLocationManager.GetRobotEffect(robotid))
            return false;

        // 如果已经占领
        if (ownerIdArray[robotid])
        {
            this.leaveTimeArray[robotid] = 0f;
        }
        else
        {
            ownerIdArray[robotid] = true;
            this.leaveTimeArray[robotid] = 0f;
            // Marks a capture for the current frame; Update clears this flag at its start and sets
            // it again while any owner is still inside its window.
            this.bCapture = true;
        }

        // 未获得补血效果是可生效
        res = !RobotManager.Instance.robots[robotid].CheckBuffExist("补血点回血符");
        if (res)
        {
            // 死亡状态需退出
            if (this.rbMgr.robots[robotid].m_rdata.curhp <= 0) return res;

            // Added only when the robot lacks the buff and has hp above 0; its removal happens in
            // Update through buffkeys.
            this.rbMgr.AddBuffInTop(robotid, "补血点回血符");
            if (teamid == TeamID.Red)
            {
                Shell.LogInfo_Game(LogType.Log_Robot, robotid, "Robot{0}踩上红方补血点位{1},并获得补血点回血符", robotid, rfidId);
            }
            else if (teamid == TeamID.Blue)
            {
                Shell.LogInfo_Game(LogType.Log_Robot, robotid, "Robot{0}踩上蓝方补血点位{1},并获得补血点回血符", robotid, rfidId);
            }
        }

        return res;
    }

    public override void Update()
    {
        bool res = true;
        bCapture = false;
        for (int i = 0; i < 200; i++)
        {
            if (ownerIdArray[i])
            {
                this.leaveTimeArray[i] += GameService.deltaTime;
                if (this.leaveTimeArray[i] > 2)
                {
                    ownerIdArray[i] = false;
                    Shell.LogInfo_Game(LogType.Log_Robot, i, "Robot{0}离开补血点位{1}" , i , rfidId );
                    // On timeout every configured buff key is removed from the robot, not only the
                    // healing buff.
                    foreach (var item in this.buffkeys)
                    {
                        Shell.LogInfo_Game(LogType.Log_Robot, i, "Robot{0}移除{1}", i , item );
                        rbMgr.RemoveBuffInTop(i, item);
                    }
                }
                else
                {
                    if (rbMgr.robots[i].m_rdata.curhp != 0)
                    {
                        res = false;
                    }
                    bCapture = true;
                }
            }
        }
        // Only the point with rfidId 0 publishes to slot 5 of its side's array: the effect byte
        // while captured, 0 otherwise.
        if (rfidId == 0)
        {
            if (bCapture)
            {
                switch(effect)
                {
                    case LocEffectEnum.Red:
                        RFIDPositionManager.Instance.red_postiton[5] = (byte)this.effect;                        
                        break;
                    case LocEffectEnum.Blue:
                        RFIDPositionManager.Instance.blue_postiton[5] = (byte)this.effect;
                        break;
                }
            }
            else
            {
                switch (effect)
                {
                    case LocEffectEnum.Red:
                        RFIDPositionManager.Instance.red_postiton[5] = (byte)0;
                        break;
                    case LocEffectEnum.Blue:
                        RFIDPositionManager.Instance.blue_postiton[5] = (byte)0;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Also drops bCapture so it does not report a capture between Clear and the next Update.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        this.bCapture = false;
    }
}

/// <summary>
/// 工程车提供回血点
/// </summary>
public class SapperOfferedLocManager : BaseLocationManager, IRfidFilter
{
    public SapperOfferedLocManager( TeamID _teamid, LocEffectEnum _effect, int _rfidid, List<string> _buffkeys) : base(_teamid)
    {
        this.effect = _effect;
        this.rfidId = _rfidid;
        this.buffkeys = _buffkeys;
    }

    public bool Accept(int robotid)
    {
        // Only robots of the point's own team may use it.
        if (this.teamid != BaseLocationManager.GetTeamID(robotid))
        {
            Shell.LogWarning_Debug(LogType.Log_Other, robotid, "不同队伍，刷卡无效");
            return false;
        }

        // isValidity is a base-class flag that switches the whole point on or off.
        if (!this.isValidity)
            return false;

        Robot engRobot = null;
        string str = string.Empty;
        // The healer is looked up by fixed id, 2 for red and 102 for blue; any other team leaves
        // engRobot null and the read is refused. For example, a red robot reading this point is
        // checked against robots[2].
        if (this.teamid == TeamID.Red)
        {
            str = "红方";
            engRobot = this.rbMgr.robots[2];
        }
        if (this.teamid == TeamID.Blue)
        {
            str = "蓝方";
            engRobot = this.rbMgr.robots[102];
        }

        if (engRobot == null)
            return false;

        // The engineer must be alive, must not have its five-second damage flag set, and must not
        // carry the extra shooter.
        if (!engRobot.m_rdata.m_robotStateMachine.SURVIVALSTATE)
        {
            Shell.LogWarning_Debug(LogType.Log_Other, robotid, "{0}工程死亡，红方刷卡无效",str);
            return false;
        }
        if (engRobot.m_rdata.damageFlagWithFiveSecond)
        {
            Shell.LogInfo_Debug(LogType.Log_Other, robotid, "{0}正在受击中不能接受加血",str);
            return false;
        }
        if (engRobot.m_rdata.isHasExtShooter)
        {
            Shell.LogInfo_Debug(LogType.Log_Other, robotid, "{0}工程装了机动枪口，不可给机器人回血", str);
            return false;
        }
        
        bool res = false;
        // Unlike the bridge point, a repeated read also returns true; both branches keep the robot
        // owned with a fresh timer.
        if (ownerIdArray[robotid])
        {
            leaveTimeArray[robotid] = 0f;

            res = true;
        }
        else
        {
            res = true;
            ownerIdArray[robotid] = true;
            leaveTimeArray[robotid] = 0f;
        }
        if (res)
        {
            // 未获得补血效果是可生效
            if (!RobotManager.Instance.robots[robotid].CheckBuffExist("工程车提供回血符" ))
            {
                if (this.rbMgr.robots[robotid].m_rdata.curhp <= 0) return res;
                foreach (var rf in this.buffkeys)
                    this.rbMgr.AddBuffInTop(robotid, rf); 

                Shell.LogInfo_Game(LogType.Log_Robot, robotid, "工程车为Robot{0}提供回血符",robotid);
            }
        }    

        return res;
    }
    
}
