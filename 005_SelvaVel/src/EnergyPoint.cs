/*
 * Tracks which robots of one team are standing on an RFID-triggered activation point and applies
 * or removes buffs as they arrive, stay and leave. Accept runs on each RFID read: it filters
 * robots, records a first arrival, raises a non-empty notification and gives sentries an extra
 * buff. Update runs each frame while the point is occupied. It releases any robot that has had no
 * read for more than 2 seconds and raises an empty notification when nobody is left. A robot that
 * has been on the point for more than 3 seconds gets the cooldown buff once. All per-robot arrays
 * are indexed by robot id.
 */
using System.Collections.Generic;

public class EnergyPoint : LocationBase, IRfidFilter
{
    public bool IsEmpty
    {
        get
        {
            return bEmpty;
        }
        private set
        {
            bEmpty = value;
        }
    }
    /// <summary>
    /// Per-robot flag set once the cooldown buff has been added, so Update adds it only once per
    /// stay.
    /// </summary>
    public bool[] occupiedTakeEfect = new bool[200];
    /// <summary>
    /// Seconds each robot has been on the point since it first arrived; Update adds to it and it
    /// resets to 0 when the robot leaves.
    /// </summary>
    public float[] OccupiedTimeArray = new float[200];
    private bool bEmpty = true;
    public EnergyPoint(TeamID _teamid, LocEffectEnum _effect, int _rfidid, List<string> _buffkeys):base(_teamid)
    {
        effect = _effect;
        rfidId = _rfidid;
        buffkeys = _buffkeys;
    }

    ///<summary>
    ///return true to start action
    ///</summary>
    public bool Accept(int robotid)
    {
        bool start = false;
        // Other teams, heroes and robots that are not alive are rejected in that order, and
        // nothing is recorded for them.
        if (teamid != LocationBase.GetTeamID(robotid))
        {
            return false;
        }
        else if(rbMgr.robots[robotid].m_rdata.type == RobotType.HERO)
        {
            return false;
        }
        else if (!rbMgr.robots[robotid].m_rdata.m_robotStateMachine.SURVIVALSTATE)
        {
            return false;
        }
        else
        {
            // A repeat read only zeroes the leave timer, so a robot stays an owner as long as
            // reads keep arriving less than 2 seconds apart.
            if (ownerIdArray[robotid])//in
            {
                leaveTimeArray[robotid] = 0;
                start = false;
            }
            else//first come
            {
                ownerIdArray[robotid] = true;
                leaveTimeArray[robotid] = 0;
                OccupiedTimeArray[robotid] = 0;
                start = true;

               

                //inform bugaoguan
                EnergyRuneRFIDNotifyEvent ev = new EnergyRuneRFIDNotifyEvent();
                ev.bEmpty = false;
                // The event's teamId field holds the effect enum value, not this point's teamid.
                ev.teamId = (int)effect;
                ProcessEvent(ev);
            }
            if (start)
            {
                //add log
                Shell.LogInfo_Game(LogType.Log_Robot, robotid, "Robot{0}踩上大符激活点!", Shell.ConverRobotIdToName(robotid));
                if (rbMgr.robots[robotid].m_rdata.type == RobotType.SENTRY)
                {
                    // The buff is added only when absent, so a robot that leaves and comes back
                    // does not stack it.
                    if (!rbMgr.robots[robotid].CheckBuffExist("狙击符"))
                    {
                        rbMgr.AddBuffInTop(robotid, "狙击符");
                    }
                }
                  
            }

            // Set even on repeat reads so the next Update does not skip its work.
            bEmpty = false;
            return start;
        }

    }

    

    public override void Update()
    {
        if (bEmpty) return;

        // Assume empty; any owner still inside the 2-second window sets it back to false below.
        bEmpty = true;

        //get left
        foreach (var id in RobotManager.Instance.GetRobotIDIterator())
        {
            if (!ownerIdArray[id])
            {
                continue;
            }

            leaveTimeArray[id] += GameService.deltaTime;
            // Example: at 0.02 s per frame, a robot with no new read is released after 101 frames
            // (2.02 s > 2).
            if (leaveTimeArray[id] > 2f)
            {
                ownerIdArray[id] = false;

                Shell.LogInfo_Game(LogType.Log_Robot, (int)id, "Robot{0}离开{1}[{2}]",
                    Shell.ConverRobotIdToName(id), locationName, rfidId);

                // Removed on every release, whether or not the 3-second threshold was ever
                // reached.
                rbMgr.RemoveBuffInTop(id, "加速冷却符5倍");
                if (rbMgr.robots[id].m_rdata.type == RobotType.SENTRY)
                {
                    rbMgr.RemoveBuffInTop(id, "狙击符");
                }
                occupiedTakeEfect[id] = false;
                OccupiedTimeArray[id] = 0;
            }
            else
            {
                bEmpty = false;
            }
        }

        //no one here
        if (bEmpty)
        {
            Shell.LogInfo_Game(LogType.Log_Robot, 0, "大符激活{0}[{1}]点为空",
                locationName, rfidId);

            //inform bugaoguan
            EnergyRuneRFIDNotifyEvent ev = new EnergyRuneRFIDNotifyEvent();
            ev.bEmpty = true;
            ev.teamId = (int)effect;
            ProcessEvent(ev);
        }

        //already inform
        if (bEmpty) return;

        foreach (var id in RobotManager.Instance.GetRobotIDIterator())
        {
            if (!ownerIdArray[id])//no effect at all
            {
                occupiedTakeEfect[id] = false;
                OccupiedTimeArray[id] = 0;
            }
            else
            {
                if (occupiedTakeEfect[id])
                {
                    continue;//already take effect
                }
                else
                {
                    OccupiedTimeArray[id] += GameService.deltaTime;
                    // Strictly more than 3 s: with 0.5 s frames, the buff is added on the seventh
                    // frame (3.5 s), not the sixth (3.0 s).
                    if (OccupiedTimeArray[id] > 3)//now its time
                    {
                        occupiedTakeEfect[id] = true;

                        //add debuff
                        rbMgr.AddBuffInTop(id, "加速冷却符5倍");
                        
                    }
                }
            }
        }

    }

    public override void Clear()
    {
        base.Clear();
        // Fresh arrays drop all owners and timers at once without raising any empty notification.
        ownerIdArray = new bool[200];
        leaveTimeArray = new float[200];
        occupiedTakeEfect = new bool[200];
        OccupiedTimeArray = new float[200];
    }
}
