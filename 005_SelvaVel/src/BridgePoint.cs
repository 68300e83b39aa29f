/*
 * Runs a cooldown point that gives each arriving robot a 5x cooldown buff for as long as it stays.
 * Accept is called on each detection and resets the robot's leave timer. Update ages those timers,
 * releases robots after more than 2 seconds without a detection and removes their buff. It then
 * writes the point's current effect into a RFIDPositionManager slot chosen by protoid and rfidId.
 * The point latches the effect of the first robot on it and rejects robots with a different effect
 * until it empties.
 */
using System.Collections.Generic;

public class BridgePoint : LocationBase, IRfidFilter
{
    /// <summary>
    /// Only 8 and 12 select log text and a status slot; any other value logs nothing and publishes
    /// nothing.
    /// </summary>
    int protoid;

    public BridgePoint(int _protoid, TeamID _teamid, int _rfidid, List<string> _buffkeys) : base(_teamid)
    {
        protoid = _protoid;
        rfidId = _rfidid;
        buffkeys = _buffkeys;
    }

    public bool Accept(int robotid)
    {
        bool result = false;
		// Robots outside the survival state are rejected before any occupancy is recorded.
		if (!RobotManager.Instance.robots[robotid].m_rdata.m_robotStateMachine.SURVIVALSTATE)
			return false;
        // The first robot on an empty point sets the effect. Later robots must match it or they
        // are refused.
        if (effect == LocEffectEnum.None)
        {
            effect = LocationBase.GetRobotEffect(robotid);
        }
        else
        {
            if (effect != LocationBase.GetRobotEffect(robotid)) return false;
        }

        // A robot already on the point only resets its timer and gets false, so the buff is added
        // once per stay, not on every detection.
        if (ownerIdArray[robotid])
        {
            leaveTimeArray[robotid] = 0;
        }
        else
        {
            ownerIdArray[robotid] = true;
            leaveTimeArray[robotid] = 0;
            result = true;
        }

        if (result)
        {
            rbMgr.AddBuffInTop(robotid, "加速冷却符5倍");
            PrintLogRFID(robotid, rfidId);
        }


        return result;
    }


    private void PrintLogRFID(int robotID, int rfid)
    {
        // For protoid 8, rfid 1 and 2 are the red bridge points and 3 and 4 the blue ones. For
        // protoid 12, rfid 1 is blue and rfid 2 is red. Other rfid values log nothing.
        if(protoid == 8)
        {
            switch(rfid)
            {
                case 1:
                    Shell.LogInfo_Game(   LogType.Log_Robot, robotID, "Robot{0}踩上红方桥头, 并获得加速冷却符(5倍)", robotID);
                    break;
                case 2:
                    Shell.LogInfo_Game(   LogType.Log_Robot, robotID, "Robot{0}踩上红方关口, 并获得加速冷却符(5倍)", robotID);
                    break;
                case 3:
                    Shell.LogInfo_Game(  LogType.Log_Robot, robotID, "Robot{0}踩上蓝方桥头, 并获得加速冷却符(5倍)", robotID);
                    break;
                case 4:
                    Shell.LogInfo_Game(   LogType.Log_Robot, robotID, "Robot{0}踩上蓝方关口, 并获得加速冷却符(5倍)", robotID);
                    break;
		    
            }
        }


        if (protoid == 12)
        {
            switch (rfid)
            {
                case 1:
                    Shell.LogInfo_Game(   LogType.Log_Robot, robotID, "Robot{0}踩上蓝方飞坡冷却点, 并获得加速冷却符(5倍)", robotID);
                    break;
                case 2:
                    Shell.LogInfo_Game(   LogType.Log_Robot, robotID, "Robot{0}踩上红方飞坡冷却点, 并获得加速冷却符(5倍)", robotID);
                    break;
              

            }
        }
    }

    public override void Update()
    {
        bool allLeave = true;
        for (int i = 0; i < 200; i++)
        {
            if (ownerIdArray[i] == false) continue;
            // Grows by frame time and is reset to 0 by Accept. For example, after 2.1 seconds
            // without a detection it passes 2 and the robot is released.
            leaveTimeArray[i] += GameService.deltaTime;
            if (leaveTimeArray[i] > 2)
            {
                ownerIdArray[i] = false;
                Shell.LogInfo_Game(  LogType.Log_Robot, i, "Robot{0}离开{1}[{2}]", i, locationName, rfidId);

                // Removes the same buff key that Accept added on entry.
                rbMgr.RemoveBuffInTop(i, "加速冷却符5倍");
            }
            else
            {
                allLeave = false;
            }
        }

        // Also true when no robot was on the point, so the effect latch clears and the next robot
        // may set a new effect.
        if (allLeave) effect = LocEffectEnum.None;

        // Written every update, so the slot shows None once the point empties.
        if (protoid == 8)
        {
            switch (rfidId)
            {
                case 1:
                    RFIDPositionManager.Instance.red_postiton[2] = (byte)effect;
                    break;
                case 2:
                    RFIDPositionManager.Instance.red_postiton[3] = (byte)effect;
                    break;

                    ///蓝方桥头加入赛况信息发送。
                case 3:
                    RFIDPositionManager.Instance.blue_postiton[2] = (byte)effect;
                    break;
                case 4:
                    RFIDPositionManager.Instance.blue_postiton[3] = (byte)effect;
                    break;

            }

        }
        if (protoid == 12)
        {
            switch (rfidId)
            {
                case 1:
                    RFIDPositionManager.Instance.blue_postiton[4] = (byte)effect;
                    break;
                case 2:
                    RFIDPositionManager.Instance.red_postiton[4] = (byte)effect;
                    break;


            }

        }
    }

}
