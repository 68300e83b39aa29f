/*
 * Tracks robots standing on one energy activation point, driven by Accept and Update. Each Accept
 * call marks a robot present and restarts its leave timer. Update ages these timers and treats a
 * robot as gone after more than 2 seconds without an Accept. A robot that stays on for more than 3
 * seconds gets the 5× cooldown buff once, and a sniper gets its buff on entry.
 * EnergyRuneRFIDNotifyEvent reports a team's point as occupied whenever a new robot enters, and as
 * empty once every robot has left.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

//大符激活定点管理器
public class EnergyLocManager : BaseLocationManager, IRfidFilter
{
    /// <summary>
    /// While true, Update does nothing; Accept clears it, and Update sets it again once no robot
    /// remains.
    /// </summary>
    bool bEmpty = true;

    /// <summary>
    /// Both arrays are indexed by robot id; ids must stay below 200.
    /// </summary>
    public bool[] occupiedTakeEfect = new bool[200];
    public float[] OccupiedTimeArray = new float[200];

    public EnergyLocManager(TeamID _teamid, LocEffectEnum _effect, int _rfidid, List<string> _buffkeys) : base(_teamid)
    {
        effect = _effect;
        rfidId = _rfidid;
        buffkeys = _buffkeys;
    }

    /// <summary>
    /// 判断进入
    /// </summary>
    /// <param name="robotid">机器人ID</param>
    /// <returns>true - 进入</returns>
    public bool Accept(int robotid)
    {
        bool Entered = false;        //根据树莓派通知信息判断是否第一次位于定点（即数据传输过来有无机器人id信息）

        // Points only accept robots whose effect group matches their own; sentries and destroyed
        // robots are also refused.
        if (effect != BaseLocationManager.GetRobotEffect(robotid))
            return false;

        if (rbMgr.robots[robotid].m_rdata.type == (int)ERobotType.Sentry)
            return false;
        if (!rbMgr.robots[robotid].m_rdata.m_robotStateMachine.SURVIVALSTATE)
            return false;


        // A repeat call only refreshes presence; a robot not yet present is registered with a zero
        // occupancy timer and announced.
        if (ownerIdArray[robotid]==true)
        {
            leaveTimeArray[robotid] = 0;
        }
        else
        {
            ownerIdArray[robotid] = true;
            leaveTimeArray[robotid] = 0;
            OccupiedTimeArray[robotid] = 0;

            Entered = true;

            EnergyRuneRFIDNotifyEvent ev = new EnergyRuneRFIDNotifyEvent();
            ev.bEmpty = false;
            ev.teamId = (int)effect;
            SendEvent(ev);
            
        }

        if (Entered == true)
        {
            Shell.LogInfo_Game(LogType.Log_Robot, robotid, "Robot{0}踩上大符激活点!", robotid);
            if(rbMgr.robots[robotid].m_rdata.type == (int)ERobotType.Sniper)
            {
              if (!rbMgr.robots[robotid].CheckBuffExist("狙击符"))
                {
                    rbMgr.AddBuffInTop(robotid, "狙击符");
                }
            }
        }

        // Wakes Update so it resumes tracking leave and occupancy time.
        bEmpty = false;
        return Entered;
    }

    public override void Update()
    {
        if (bEmpty)
            return;

        //检测大符激活点上有无机器人
        bEmpty = true;
        // A robot counts as left after more than 2 s of Update time without an Accept: with Accept
        // stopping at t = 10, it leaves on the first frame past t = 12.
        foreach (int robotid in RobotManager.Instance.GetRobotIDIterator())
        {
            if (ownerIdArray[robotid] == false)
                continue;

            leaveTimeArray[robotid] += deltaTime;
            if (leaveTimeArray[robotid] > 2f) //如果超过2秒
            {
                            
                ownerIdArray[robotid] = false;
                
                Shell.LogInfo_Game(LogType.Log_Robot, robotid, "Robot{0}离开{1}[{2}]", robotid, locationName, rfidId);
                
                // Leaving removes the cooldown buff and, for a sniper, its buff, and resets
                // occupancy so a return must wait 3 s again.
                rbMgr.RemoveBuffInTop(robotid, "加速冷却符5倍");
             

                if(rbMgr.robots[robotid].m_rdata.type == (int)ERobotType.Sniper)
                {                    
                    rbMgr.RemoveBuffInTop(robotid, "狙击符");                   
                }


                occupiedTakeEfect[robotid] = false;
                OccupiedTimeArray[robotid] = 0;
        
            }
            else
            {
                bEmpty = false;
            }
        }

        //判断缓冲区是否为空
        if (bEmpty)
        {
            Shell.LogInfo_Game(LogType.Log_Robot, 0, "大符激活{0}[{1}]点为空", locationName, rfidId);
            EnergyRuneRFIDNotifyEvent ev = new EnergyRuneRFIDNotifyEvent();
            ev.bEmpty = bEmpty;
            ev.teamId = (int)effect;
            SendEvent(ev);
        }

        if (bEmpty)
            return;

        // Timing restarts on any leave, so the 3 s must be continuous presence.
        foreach (int robotid in RobotManager.Instance.GetRobotIDIterator())
        {
            if (ownerIdArray[robotid] == false)
            {
                occupiedTakeEfect[robotid] = false;
                OccupiedTimeArray[robotid] = 0;
                continue;
            }

            // Once a robot's buff is granted it is not added again until it leaves.
            if (occupiedTakeEfect[robotid])
                continue;

            OccupiedTimeArray[robotid] += deltaTime;
            if (OccupiedTimeArray[robotid]>3)//3s
            {
                occupiedTakeEfect[robotid] = true;
                rbMgr.AddBuffInTop(robotid, "加速冷却符5倍");
            }
            

        }

    }

    /// <summary>
    /// Fresh arrays drop all presence and timers; bEmpty is left as it was.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        ownerIdArray = new bool[200];
        leaveTimeArray = new float[200];
        occupiedTakeEfect = new bool[200];
        OccupiedTimeArray = new float[200];
    }

}
