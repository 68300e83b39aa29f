/*
 * Runs the resource island's energy contest during a match and reports its state. Update starts
 * only when the game is in progress and past a set time, then enables the area once. While any
 * robot of a team stands on the area, that team's tick builds up and turns into temporary energy.
 * Temporary energy moves to cached energy, and a full cache powers that team's airplane and
 * disables the area. A 500 ms timer posts a snapshot through OnSync, and SubTempEnergy lowers a
 * team's temporary energy when one of its robots on the area is hit. RfidBase_2020 holds per-robot
 * presence flags that expire after 2 s without a refresh.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class IslandManager : GameServiceObject
{
    
    /// <summary>
    /// Created on first access through Instance; the constructor is private, so this is the only
    /// way to get one.
    /// </summary>
    private static IslandManager m_ins;
    public static IslandManager Instance {
        get {
            if(m_ins == null)
                m_ins = new IslandManager();
            return m_ins;
        }
    }
    /// <summary>
    /// 0 for no capture, 1 for red, 2 for blue; Update sets it back to 0 before each team's pass.
    /// </summary>
    int curCaptureTeam = 0;

    float redTick;
    float blueTick;

    float redCache = 0;
    float blueCache = 0;

    float redTemp = 0;
    float blueTemp = 0;

    /// <summary>
    /// Makes Update enable the area only once per round; Clear sets it again.
    /// </summary>
    bool beSetValid = true;

    Timer syncTimer;

    DataManager m_data;
    RFIDManager2020 m_rfid;

    private IslandManager()
    {
        m_data = DataManager.Instance;
        m_rfid = RFIDManager2020.Instance;
    }

    public override void Start()
    {
        // Snapshots are sent every 500 ms, separately from the frame loop that changes the values.
        syncTimer = new Timer();
        syncTimer.Interval = 500;
        syncTimer.Tick += OnSync;
        syncTimer.Start();
    }

    private void OnSync()
    {
        // 获取能量占领数据
        IslandEnergyData data = new IslandEnergyData();

        // 环境状态信息
        if (m_rfid.island_publicArea.IsValid== true)
        {            
            data.islandFreeze = false;
            data.islandDisbleTime = 0;
            data.islandFixDisbleTime =RFIDConfig.IslandInvalidTime;
        }
        else
        {
            data.islandFreeze = true;
            data.islandFixDisbleTime = RFIDConfig.IslandInvalidTime;
            data.islandDisbleTime = m_rfid.island_publicArea.disableTiming;
        }

        data.captureId = curCaptureTeam;
        data.red_tempEnergy = redTemp;
        data.blue_tempEnergy = blueTemp;
        data.red_cacheEnergy = redCache;
        data.blue_cacheEnergy = blueCache;
        data.robotsArr = GetRFIDRobotIdArr();

        PostProto(ProtoDef.IslandEnergyDataSync, data, (int)RFIDID.IslandEnergyEnvRfid);
    }

    int[] GetRFIDRobotIdArr()
    {
        // Red ids 1–5 go to slots 1–5 and blue ids 101–105 to slots 11–15, with the slot holding
        // the robot id; every other slot stays 0.
        int[] arr = new int[ 20 ];
        RfidBase_2020 rfid = RFIDManager2020.Instance.island_publicArea;

        for(int i=0;i< rfid.ownerIdArr.Length; i++)
        {
            if( rfid.IsRobotOn( i ) )
            {
                // Ids outside the two ranges map to 0 and are skipped by the ix > 0 check.
                int ix = TransferRobotId( i );
                if( ix > 0 && ix < arr.Length )
                    arr[ix] = i;
            }
        }

        return arr;
    }

    // buff.robotid 1 - 20  对应裁判系统ID
    // island      1 - 12  对应单面可站立的机器人数量
    int TransferRobotId( int id )
    {
        if( id >= 1 && id <= 5 ) return id;
        else if( id >= 101 && id <= 105 ) {
            // Blue ids move down to 11–15: 103 maps to 13.
            return id - 101 + 11;
        }
        return 0;
    }

    public void Clear()
    {
        redTemp = 0;
        redTick = 0;
        redCache = 0;

        blueTick = 0;
        blueTemp = 0;
        blueCache = 0;

        curCaptureTeam = 0;

        // Setting this again makes the next Update enable the area again once the start time has
        // passed.
        beSetValid = true;
    }

    public override void Update()
    {
        if(m_data.progress != (int)GameProgress.start) return;

        // No energy is earned before IslandConfig.ValidTime has passed.
        if( m_data.passTime < IslandConfig.ValidTime ) return;
        if (beSetValid)
        {
            beSetValid = false;
            m_rfid.island_publicArea.EnableEnv( true );
        }

        if(m_rfid.island_publicArea.IsValid == false) return;

        // The red pass runs first; a red capture that disables the area can stop the blue pass
        // through the IsValid check that follows it.
        curCaptureTeam = 0;
        DeltaRobotStepOnTiming(1, 12, TeamID.Red);
        // Only one increment per frame, and the remainder is kept: with a span of 1 and a tick of
        // 1.3, energy is added and the tick becomes 0.3.
        if (redTick >= IslandConfig.AddTempEnergyTimeSpan)
        {
            redTemp += IslandConfig.TempEnergy;
            redTick -= IslandConfig.AddTempEnergyTimeSpan;
            Shell.LogSuc_Game(LogType.Log_Env, (int)FantastyEnergyRfid.IslandEnergy, "加红方临时能量：{0}，当前总共临时能量为：{1}", IslandConfig.TempEnergy, redTemp);
        }

        // Exactly CacheEnergy is moved, and any excess stays as temporary energy.
        if (redTemp >= IslandConfig.CacheEnergy)
        {
            redTemp -= IslandConfig.CacheEnergy;
            redCache += IslandConfig.CacheEnergy;
            Shell.LogSuc_Game(LogType.Log_Env, (int)FantastyEnergyRfid.IslandEnergy, "加红方暂存能量：{0}，当前总共暂存能量为：{1}", IslandConfig.CacheEnergy, redCache);
        }

        // A full cache is spent on the airplane, the opposing team's temporary energy is wiped,
        // and the area is disabled with a notify naming red as team 1.
        if (redCache >= IslandConfig.TopEnergy)
        {
            blueTemp = 0;
            redCache = 0;
            curCaptureTeam = 1;
            AddEnergyToAirplane(TeamID.Red);

            m_rfid.island_publicArea.EnableEnv(false);

            IslandNotify islandData = default(IslandNotify);
            islandData.enable = false;
            islandData.team = 1;
            this.PostProto(ProtoDef.IslandNotify, islandData, (int)RFIDID.IslandEnergyEnvRfid);
            Shell.LogSuc_Game(LogType.Log_Env, (int)FantastyEnergyRfid.IslandEnergy, "红方已积攒满200点能量，资源岛增益点进入冷却");
        }



        // Read again because the red pass may have disabled the area.
        if(m_rfid.island_publicArea.IsValid == false) return;

        curCaptureTeam = 0;
        DeltaRobotStepOnTiming(101, 112, TeamID.Blue);
        if (blueTick >= IslandConfig.AddTempEnergyTimeSpan)
        {
            blueTemp += IslandConfig.TempEnergy;
            blueTick -= IslandConfig.AddTempEnergyTimeSpan;

            Shell.LogSuc_Game(LogType.Log_Env, (int)FantastyEnergyRfid.IslandEnergy, "加蓝方临时能量：{0}，当前总共临时能量为：{1}", IslandConfig.TempEnergy, blueTemp);
        }

        if (blueTemp >= IslandConfig.CacheEnergy)
        {
            blueTemp -= IslandConfig.CacheEnergy;
            blueCache += IslandConfig.CacheEnergy;
            Shell.LogSuc_Game(LogType.Log_Env, (int)FantastyEnergyRfid.IslandEnergy, "加蓝方暂存能量：{0}，当前总共暂存能量为：{1}", IslandConfig.CacheEnergy, blueCache);
        }

        if (blueCache >= IslandConfig.TopEnergy)
        {
            redTemp = 0;
            blueCache = 0;
            // Blue is reported as team 2 in both curCaptureTeam and the notify.
            curCaptureTeam = 2;
            AddEnergyToAirplane(TeamID.Blue);

            m_rfid.island_publicArea.EnableEnv(false);

            IslandNotify islandData = default(IslandNotify);
            islandData.enable = false;
            islandData.team = 2;
            this.PostProto(ProtoDef.IslandNotify, islandData, (int)RFIDID.IslandEnergyEnvRfid);


            Shell.LogSuc_Game(LogType.Log_Env, (int)FantastyEnergyRfid.IslandEnergy, "蓝方已积攒满200点能量，资源岛增益点进入冷却");
        }
    }

    void DeltaRobotStepOnTiming(int min, int max, TeamID team)
    {
        bool is_on = false;
        // The upper bound is exclusive, so the red call checks ids 1–11 and the blue call checks
        // 101–111.
        for (int i = min; i < max; i++)
        {
            is_on = m_rfid.island_publicArea.IsRobotOn(i);
            if (is_on)
            {
                break;
            }
        }

        if (is_on)
        {
            if (team == TeamID.Red) redTick += GameService.deltaTime;
            if (team == TeamID.Blue) blueTick += GameService.deltaTime;
        }
        else
        {
            // Leaving resets the tick, so partial progress toward the next increment is lost.
            if (team == TeamID.Red) redTick = 0;
            if (team == TeamID.Blue) blueTick = 0;
        }

    }

    public void SubTempEnergy( int hittype, int robotId )
    {
        // Hits only count while the hit robot is on the area.
        if (m_rfid.island_publicArea.IsRobotOn(robotId) == false) 
            return;

        // A hit type that is neither bullet nor golf deducts nothing.
        if ( robotId >= (int)RfidPlatformRobotId.RedId1 && robotId <= (int)RfidPlatformRobotId.RedId12 ) 
        {
            if (hittype == (int)HitType.Bullet)
            {
                redTemp -= IslandConfig.BulletSub;
                Shell.LogSuc_Game(LogType.Log_Env, (int)FantastyEnergyRfid.IslandEnergy, "红方{0}被小子弹击中，扣除能量{1}点，还剩余{2}点", robotId, IslandConfig.BulletSub, redTemp);
            }
            if (hittype == (int)HitType.Golf)
            {
                redTemp -= IslandConfig.GolfSub;
                Shell.LogSuc_Game(LogType.Log_Env, (int)FantastyEnergyRfid.IslandEnergy, "红方{0}被高尔夫击中，扣除能量{1}点，还剩余{2}点", robotId, IslandConfig.GolfSub, redTemp);
            }
        }
        else if (robotId >= (int)RfidPlatformRobotId.BlueId1 && robotId <= (int)RfidPlatformRobotId.BlueId12)
        {
            if (hittype == (int)HitType.Bullet)
            {
                blueTemp -= IslandConfig.BulletSub;
                Shell.LogSuc_Game(LogType.Log_Env, (int)FantastyEnergyRfid.IslandEnergy, "蓝方{0}被小子弹击中，扣除能量{1}点，还剩余{2}点", robotId, IslandConfig.BulletSub, blueTemp);
            }
            if (hittype == (int)HitType.Golf)
            {
                blueTemp -= IslandConfig.GolfSub;
                Shell.LogSuc_Game(LogType.Log_Env, (int)FantastyEnergyRfid.IslandEnergy, "蓝方{0}被高尔夫击中，扣除能量{1}点，还剩余{2}点", robotId, IslandConfig.GolfSub, blueTemp);
            }
        }

        // Both totals are clamped at zero after the deduction.
        if (redTemp < 0)
        {
            redTemp = 0;
            Shell.LogSuc_Game(LogType.Log_Env, (int)FantastyEnergyRfid.IslandEnergy, "红方临时能量小于0点，已重置为0点");
        }
        if (blueTemp < 0)
        {
            blueTemp = 0;
            Shell.LogSuc_Game(LogType.Log_Env, (int)FantastyEnergyRfid.IslandEnergy, "蓝方临时能量小于0点，已重置为0点");
        }
    }

    void AddEnergyToAirplane(TeamID team)
    {
        AirplaneRobot plane = null;
        if (team == TeamID.Red)
        {
            // Airplanes are taken from robot slots 6 and 106; a team that is neither red nor blue
            // leaves plane null, and nothing happens.
            plane = (AirplaneRobot)RobotManager.Instance.robots[6];
        }
        if (team == TeamID.Blue)
        {
            plane = (AirplaneRobot)RobotManager.Instance.robots[106];
        }
        if (plane != null)
        {
            plane.AddEnergy(IslandConfig.TopEnergy);
        }
    }
}



public class RfidBase_2020 : GameServiceObject
{

    public string name;
    public bool[] ownerIdArr;
    public float[] leaveTimeArr;
    public RobotManager robotMgr;

    public List<string> buffKeys;
    // rfid id
    public int subId;
    /// <summary>
    /// Area, attribute and caputure are public settings that this class never reads.
    /// </summary>
    public RfidArea area;
    public RfidAttribute attribute;
    public CaputureTeam caputure;

    public override void Start()
    {
        // Presence arrays are indexed by robot id, so ids must be in 0–199.
        ownerIdArr = new bool[200];
        leaveTimeArr = new float[200];
        buffKeys = new List<string>();

        robotMgr = RobotManager.Instance;
    }

    public override void Update()
    {
        // Red RedId1–RedId11 and blue BlueId1–BlueId11 are aged; ids outside these ranges never
        // expire here.
        CheckRobotAway( (int)RfidPlatformRobotId.RedId1, (int)RfidPlatformRobotId.RedId11 );
        CheckRobotAway( (int)RfidPlatformRobotId.BlueId1, (int)RfidPlatformRobotId.BlueId11 );
    }

    private void CheckRobotAway(int minId, int maxId)
    {
        for (int i = minId; i <= maxId; i++)
        {
            if (ownerIdArr[i] == false)
                continue;

            leaveTimeArr[i] += deltaTime;            
            // More than 2 s since the last reset of the robot's leave time counts as leaving.
            if (leaveTimeArr[i] > 2f) 
                RobotLeaveRdif(i);
        }
    }

    // 机器人离开资源岛
    public virtual void RobotLeaveRdif(int robotId)
    {
        leaveTimeArr[robotId] = 0;
        ownerIdArr[robotId] = false;
        Shell.LogInfo_Game(LogType.Log_Robot, robotId, "Robot{0}离开{1}[{2}]", robotId, name, subId);

        // 遍历删除
        foreach ( var key in buffKeys) {
            Shell.LogInfo_Game(LogType.Log_Robot, robotId, "Robot{0}移除{1}", robotId, key);
            robotMgr.RemoveBuffInTop(robotId, key);
        }
    }

    /// <summary>
    /// Clears the robot's presence without removing its buffs or logging.
    /// </summary>
    public void ResetSomeRobot( int robotId )
    {
        leaveTimeArr[robotId] = 0;
        ownerIdArr[robotId] = false;
    }

    /// <summary>
    /// Drops all presence, but buffKeys are kept.
    /// </summary>
    public void Clear()
    {
        ownerIdArr = new bool[200];
        leaveTimeArr = new float[200];
    }

    public CaputureTeam RobotAtTeam(int robotId)
    {
        // Team lookup covers only ids up to RedId10 and BlueId10, a narrower range than
        // CheckRobotAway uses; any other id gives None.
        if (robotId >= (int)RfidPlatformRobotId.RedId1 && robotId <= (int)RfidPlatformRobotId.RedId10)
        {
            return CaputureTeam.Red;
        }
        else if (robotId >= (int)RfidPlatformRobotId.BlueId1 && robotId <= (int)RfidPlatformRobotId.BlueId10)
        {
            return CaputureTeam.Blue;
        }
        else
        {
            return CaputureTeam.None;
        }
    }

    public bool IsRobotOn(int robotid)
    {
        // Ids outside 0–199 throw an index exception.
        return ownerIdArr[robotid];
    }
}
