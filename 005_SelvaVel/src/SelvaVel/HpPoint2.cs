/*
 * Runs one team's healing spot as a two-stage buff. Accept gives a robot of the matching team the
 * first buff when it is read here. ProcessHold then swaps it for the second buff once the hold
 * counter reaches 5, using one of the team's healing packs. ProcessLeave drops the first buff when
 * the leave counter reaches 2. OnBuffEvent tracks when the second buff starts and ends through
 * buff1flag. The counter arrays are inherited and are only reset here, never advanced.
 */
using Google.Protobuf.Collections;
using System;
using System.Collections.Generic;

namespace SelvaVel
{
    /// <summary>
    /// 补血点
    /// </summary>
    public class HpPoint2 : LocationBase, IRfidFilter
    {
        /// <summary>
        /// buffkeys must hold at least two keys. Index 0 is the waiting buff and index 1 is the
        /// healing buff.
        /// </summary>
        public HpPoint2(TeamID _teamid, LocEffectEnum _effect, int _rfidid, List<string> _buffkeys) : base(_teamid)
        {
            effect = _effect;
            rfidId = _rfidid;
            buffkeys = _buffkeys;

            AddEvent(EventDef.BuffEvent, OnBuffEvent);
        }

        /// <summary>
        /// Returns true when the robot is accepted or already holds either buff. Returns false for
        /// the wrong team, a dead robot, or a team with no packs left. In each of the last two
        /// cases ownership is still marked and the leave counter reset.
        /// </summary>
        public bool Accept(int robotid)
        {
            //当前点位效果不在该id的队伍范围内，则无视。
            if (effect != GetRobotEffect(robotid))
                return false;

            //已经有对应的buff，重置时间。
            if (ownerIdArray[robotid] == false)
            {
                leaveTimeArray[robotid] = 0;
                ownerIdArray[robotid] = true;
            }
            else
            {
                leaveTimeArray[robotid] = 0;
            }
            // If the robot already has the waiting or healing buff, only the counter reset above
            // takes effect, so a second read never adds the buff again.
            bool flag = RobotManager.Instance.robots[robotid].CheckBuffExist(buffkeys[0]);
            if (flag == true)
                return flag;
            
            flag = RobotManager.Instance.robots[robotid].CheckBuffExist(buffkeys[1]);
            if (flag == true)
                return flag;

            //死亡没用。
            if (!(rbMgr.robots[robotid].m_rdata.curhp > 0))
                return flag;

            //2020大赛需要判断该机器人所属队伍剩余补血包数量
            if (!(DataManager.Instance.teamInfo[(int)teamid - 1].m_血包数量 > 0))
                return flag;

            rbMgr.AddBuffInTop(robotid, buffkeys[0]);

            if (teamid == TeamID.Red)
            {
                Shell.LogInfo_Game(LogType.Log_Robot, robotid, "Robot{0}踩上红方补血点位{1}, 五秒后开始回血", Shell.ConverRobotIdToName(robotid), rfidId);
            }
            else if (teamid == TeamID.Blue)
            {
                Shell.LogInfo_Game(LogType.Log_Robot, robotid, "Robot{0}踩上蓝方补血点位{1}, 五秒后开始回血", Shell.ConverRobotIdToName(robotid), rfidId);
            }

            return true;
        }

        /// <summary>
        /// Indexed by robot ID, so robot IDs must stay below 200; the blue IDs checked here end at
        /// 111.
        /// </summary>
        public bool[] buff1flag = new bool[200];    // 记录机器人是否已获得回血buff

        public override void Update()
        {
            base.Update();

            // Red spots scan robots 1–11 and blue spots scan 101–111. Any other team scans no
            // robot.
            if(teamid == TeamID.Red)
            {
                for (int robotid = 1; robotid <= 11; ++robotid)
                {
                    ProcessLeave(robotid);
                    ProcessHold(robotid);
                }
            }

            if(teamid == TeamID.Blue)
            {
                for (int robotid = 101; robotid <= 111; ++robotid)
                {
                    ProcessLeave(robotid);
                    ProcessHold(robotid);
                }
            }
            
        }

        void ProcessLeave(int robotid)
        {
            // Once the leave counter reaches 2, the waiting buff is removed and the hold counter
            // reset, so returning to the spot starts the wait again.
            if (leaveTimeArray[robotid] >= 2)
            {
                rbMgr.RemoveBuffInTop(robotid, buffkeys[0]);
                holdTimeArray[robotid] = 0;
            }
        }

        void ProcessHold(int robotid)
        {
            // A dead robot loses both buffs and restarts its hold count.
            if (!(rbMgr.robots[robotid].m_rdata.curhp > 0))
            {
                rbMgr.RemoveBuffInTop(robotid, buffkeys[0]);
                rbMgr.RemoveBuffInTop(robotid, buffkeys[1]);
                holdTimeArray[robotid] = 0;
                return;
            }
            else
            {
                if (holdTimeArray[robotid] < 5)
                    return;
                // A robot already healing is skipped, so the team does not spend more packs while
                // the healing buff lasts.
                if (buff1flag[robotid] == true)
                    return;
            }

            //2020大赛需要判断该机器人所属队伍剩余补血包数量
            if (!(DataManager.Instance.teamInfo[(int)teamid - 1].m_血包数量 > 0))
                return;

            // The waiting buff is removed before the healing buff is added, and exactly one pack
            // is taken from the team each time.
            rbMgr.RemoveBuffInTop(robotid, buffkeys[0]);

            rbMgr.AddBuffInTop(robotid, buffkeys[1]);

            DataManager.Instance.teamInfo[(int)teamid - 1].m_血包数量 -= 1;

            Shell.LogInfo_Game(LogType.Log_Robot, robotid, "Robot{0}所属队伍{1}血包数量剩余{2}", Shell.ConverRobotIdToName(robotid), teamid, DataManager.Instance.teamInfo[(int)teamid-1].m_血包数量);
        }

        protected override void ClearBuffs(int robotid)
        {
            rbMgr.RemoveBuffInTop(robotid, buffkeys[0]);
        }

        /// <summary>
        /// Reacts only to the healing buff: eventType 1 marks it active, and eventType 0 clears the
        /// mark and the hold counter. Any exception, such as an ID past buff1flag's 200 entries, is
        /// discarded.
        /// </summary>
        void OnBuffEvent(BuffEvent ev)
        {
            try
            {
                int robotid = ev.userid;

                if (ev.buffkey == buffkeys[1])
                {
                    if (ev.eventType == 0)
                    {
                        buff1flag[robotid] = false;
                        holdTimeArray[robotid] = 0;
                    }
                    if (ev.eventType == 1)
                    {
                        buff1flag[robotid] = true;
                    }
                }
            }
            catch(Exception)
            {

            }
        }
    }
}
