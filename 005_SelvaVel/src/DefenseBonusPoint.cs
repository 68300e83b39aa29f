/*
 * Models one team's defence zone, which must first be enabled from outside by setting bActive.
 * Accept marks the zone as being held on every card read. Update accumulates holding time and
 * drops the attempt if reads stop for more than 2 seconds. After 5 seconds of holding, the zone
 * becomes Activated, disables itself and re-applies the ICRA buff to its team's robots. The nested
 * ICRADefenceLocState class supplies the values stored in state.
 */
using System.Collections.Generic;

public class DefenseBonusPoint : LocationBase, IRfidFilter
{
    /// <summary>
    /// Holds one of the ICRADefenceLocState constants; RFIDManager_ICRA also resets it to Inactive
    /// when it re-enables the zone.
    /// </summary>
    public uint state = ICRADefenceLocState.Inactive;

    public bool bActive = false;    //防御符点亮前不允许踩
    public bool bActivating = false;    //防御符是否点亮中

    public float leavingTime = 0f;  //离开的时间计时
    private float activeTime = 0;   //激活过程持续的时间
    

    public DefenseBonusPoint
        (TeamID _teamid, LocEffectEnum _effect, int _rfidid, List<string> _buffkeys
        ) : base(_teamid)
    
    {
        effect = _effect;

        rfidId = _rfidid;
        buffkeys = _buffkeys;
    }

    /// <summary>
    /// Only checks bActive; the robot id is not examined, so any robot reading this card counts,
    /// and each read restarts the 2-second leave window.
    /// </summary>
    public bool Accept(int robotid)
    {
        if (!bActive) return false; //未激活的防御区 不加分

        bActivating = true;

        leavingTime = 0;
        state = ICRADefenceLocState.Activating;

        Shell.LogInfo_Debug(LogType.Log_Other, 0, "ICRA占领中");
        return true;
    }

    public override void Update()
    {
        // Both timers advance only while the zone is enabled and being held.
        if (bActive & bActivating)
        {
            state = ICRADefenceLocState.Activating;  //ICRA占领中
            activeTime += GameService.deltaTime;

            leavingTime += GameService.deltaTime;
            // Checked before the 5-second test, so on a frame where both limits are passed the
            // attempt is dropped rather than completed.
            if (leavingTime > 2)
            {
                bActivating = false;
                leavingTime = 0;
                activeTime = 0;
                state = ICRADefenceLocState.Inactive;

                Shell.LogInfo_Debug(LogType.Log_Other, 0, "{0}方ICRA已离开", effect);
                return;
            }
            // With reads arriving at least every 2 seconds, holding for 5 seconds completes
            // activation; bActive then stays false until RFIDManager_ICRA enables the zone again.
            if (activeTime >= 5f)
            {
                bActive = false;
                activeTime = 0;
                state = ICRADefenceLocState.Activated;

                Shell.LogInfo_Debug(LogType.Log_Other, 0, "{0}方ICRA防御符激活", effect);

                //重置机器人ICRA防御符
                if (effect == LocEffectEnum.Red)
                {
                    // Red uses ids 1 to 9 and Blue 101 to 109; every existing robot of the team
                    // has the buff removed and then added again.
                    for (int i = 1; i < 10; i++)
                    {
                        //RobotManager实例所有机器人
                        if (RobotManager.Instance.robots[i] != null)
                        {
                            RobotManager.Instance.RemoveBuffInTop(i, "ICRA小能量正符");
                            RobotManager.Instance.AddBuffInTop(i, "ICRA小能量正符");
                        }
                    }
                }
                else if (effect == LocEffectEnum.Blue)
                {
                    for (int i = 101; i < 110; i++)
                    {
                        //RobotManager实例所有机器人
                        if (RobotManager.Instance.robots[i] != null)
                        {
                            RobotManager.Instance.RemoveBuffInTop(i, "ICRA小能量正符");
                            RobotManager.Instance.AddBuffInTop(i, "ICRA小能量正符");
                        }
                    }
                }

            }

        }
    }

    /// <summary>
    /// 防御增益点状态
    /// </summary>
    public class ICRADefenceLocState
    {
        /// <summary>
        /// 防御增益点还未激活
        /// </summary>
        public const uint Inactive = 0;
        /// <summary>
        /// 防御增益点激活中
        /// </summary>
        public const uint Activating = 1;
        /// <summary>
        /// 防御增益点已经激活
        /// </summary>
        public const uint Activated = 2;
    }
}
