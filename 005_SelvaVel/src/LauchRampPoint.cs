/*
 * Tracks a launch ramp with an RFID tag at each end. A first read at one end opens a 10-second
 * window, stored per robot in the dictionary for that end, and adds the 飞坡倒计时符 buff. A read at the
 * other end while the window is open grants the defence and 3x boost cooldown buffs, removes the
 * countdown buff, resets the power buffer, and broadcasts the crossing. Update counts the windows
 * down and drops expired ones. Sentries and robots that are not alive are ignored.
 */
using SelvaVel;
using System.Collections.Generic;
using System.Linq;
using System.Text;

/// <summary>
/// 发射坡定点
/// </summary>
public class LauchRampPoint : LocationBase
{
    /// <summary>
    /// Static, so all ramp instances share the same 10-second window length.
    /// </summary>
    private static float LauchRampCD = 10f;
    /// <summary>
    /// Robot id to remaining window seconds: flyingTabInverse holds runs started at tag 1 and
    /// flyingTabReverse runs started at tag 2.
    /// </summary>
    public Dictionary<int, float> flyingTabInverse = new Dictionary<int, float>();
    public Dictionary<int, float> flyingTabReverse = new Dictionary<int, float>();

    public LauchRampPoint(TeamID _teamid, int _rfidid, List<string> _buffkeys) : base(_teamid)
    {
        // 进入每局比赛产生新的实例
        teamid = _teamid;
        rfidId = _rfidid;
        buffkeys = _buffkeys;
        flyingTabInverse.Clear();
        flyingTabReverse.Clear();

    }


    /// <summary>
    /// E.g. robot 3 reads tag 1 at t=0 and gets a 10 s window; reading tag 2 at t=4 completes the
    /// run and grants the buffs, while reading it at t=11 finds the window expired and opens a new
    /// run from tag 2.
    /// </summary>
    public void Accept(int _robotid, int _rfid)
    {
        if (RobotManager.Instance.robots[_robotid].m_rdata.type == (int)RobotType.Sentry) return; //不让哨兵吃buff
        if (!RobotManager.Instance.robots[_robotid].m_rdata.m_robotStateMachine.SURVIVALSTATE) return;
        //针对发射坡，rfid1和rfid2分别为两端
        //1.检查尾部
        if (_rfid == 1)
        {
            // An open run from tag 2 is completed by reaching tag 1.
            if (flyingTabReverse.ContainsKey(_robotid))
            {
              //正面效果------飞坡加速/防御符buff 飞坡加速符
                var inst = RobotManager.Instance.robots[_robotid].FindBuff("飞坡防御符");

                // An existing defence buff has CurTime set to 0 and CDTime set to its RemainTime
                // rather than getting a second copy.
                if (inst != null)
                {
                    inst.CDTime = inst.RemainTime;
                    inst.CurTime = 0;
                }
                else
                {
                    RobotManager.Instance.AddBuffInTop(_robotid, "飞坡防御符");
                }

                var inst2 = RobotManager.Instance.robots[_robotid].FindBuff("飞坡加速冷却符3倍");
                if (inst2 != null)
                {
                    inst2.CurTime = 0;
                }
                else
                {
                    // A newly added cooldown buff is looked up again so its RemainTime can be set
                    // to 20 s; an existing one only has CurTime reset.
                    RobotManager.Instance.AddBuffInTop(_robotid, "飞坡加速冷却符3倍");
                    inst2 = RobotManager.Instance.robots[_robotid].FindBuff("飞坡加速冷却符3倍");
                    inst2.RemainTime = 20f;
                    inst2.CurTime = 0;
                }

                RobotManager.Instance.RemoveBuffInTop(_robotid, "飞坡倒计时符");

                
                Shell.LogInfo_Game(LogType.Log_Robot, _robotid, "Robot{0}触发{1}终点[{2}],获得buff", Shell.ConverRobotIdToName(_robotid), locationName, _rfid);
                RobotManager.Instance.robots[_robotid].controlModule.SetPowerBuffer();

                // 飞坡数据云台端传输
                SendFfeipoDataToLightServer(_robotid, (int)teamid);


                flyingTabReverse.Remove(_robotid);
                return;
            }
            //加入逆向起跳列表和不在列表
            if (!flyingTabInverse.ContainsKey(_robotid))
            {
                flyingTabInverse.Add(_robotid, LauchRampCD);
                var str = string.Format("Robot{0}触发{1}起点[{2}]", _robotid, locationName, _rfid);
                Shell.LogInfo_Game(LogType.Log_Robot, _robotid, str);
                //增加禁止起跳CD符
                RobotManager.Instance.RemoveBuffInTop(_robotid, "飞坡倒计时符");
                RobotManager.Instance.AddBuffInTop(_robotid, "飞坡倒计时符");
                SendClientHint(str, _robotid);

            }
            else
            {
                //重复的小时继续冷却
                var inst = RobotManager.Instance.robots[_robotid].FindBuff("飞坡倒计时符");
                inst.CDTime = LauchRampCD;
                inst.CurTime = 0;
                flyingTabInverse[_robotid] = LauchRampCD;
            }


        }

        // 发射坡不会先经过终点, 然后到起点, 所以加入了这个分支
        if (_rfid == 2)
        {
            // Mirror of the tag 1 branch: a run opened at tag 1 is completed here.
            if (flyingTabInverse.ContainsKey(_robotid))
            {
                 //正面效果------飞坡加速/防御符buff 飞坡加速符
                var inst = RobotManager.Instance.robots[_robotid].FindBuff("飞坡防御符");

                if (inst != null)
                {
                    inst.CDTime = inst.RemainTime;
                    inst.CurTime = 0;
                }
                else
                {
                    RobotManager.Instance.AddBuffInTop(_robotid, "飞坡防御符");
                }

                var inst2 = RobotManager.Instance.robots[_robotid].FindBuff("飞坡加速冷却符3倍");
                if (inst2 != null)
                {
                    inst2.CurTime = 0;
                }
                else
                {
                    RobotManager.Instance.AddBuffInTop(_robotid, "飞坡加速冷却符3倍");
                    inst2 = RobotManager.Instance.robots[_robotid].FindBuff("飞坡加速冷却符3倍");
                    inst2.RemainTime = 20f;
                    inst2.CurTime = 0;
                }

                RobotManager.Instance.RemoveBuffInTop(_robotid, "飞坡倒计时符");

               
                Shell.LogInfo_Game(LogType.Log_Robot, _robotid, "Robot{0}触发{1}终点[{2}],获得buff", Shell.ConverRobotIdToName(_robotid), locationName, _rfid);
                RobotManager.Instance.robots[_robotid].controlModule.SetPowerBuffer();

                // 飞坡数据云台端传输
                SendFfeipoDataToLightServer(_robotid, (int)teamid);

                flyingTabInverse.Remove(_robotid);
                return;
            }
            // Opens a run from tag 2 exactly as tag 1 does.
            if (!flyingTabReverse.ContainsKey(_robotid))
            {
                flyingTabReverse.Add(_robotid, LauchRampCD);
                var str = string.Format("Robot{0}触发{1}起点[{2}]", _robotid, locationName, _rfid);
                Shell.LogInfo_Game(LogType.Log_Robot, _robotid, str);
                //增加禁止起跳CD符
                RobotManager.Instance.RemoveBuffInTop(_robotid, "飞坡倒计时符");
                RobotManager.Instance.AddBuffInTop(_robotid, "飞坡倒计时符");
                SendClientHint(str, _robotid);

            }
            else
            {
                //重复的小时继续冷却
                var inst = RobotManager.Instance.robots[_robotid].FindBuff("飞坡倒计时符");
                inst.CDTime = LauchRampCD;
                inst.CurTime = 0;
                flyingTabReverse[_robotid] = LauchRampCD;
            }


        }
    }

    /// <summary>
    /// Subtracts deltaTime from every open window and deletes it once it reaches zero or below.
    /// </summary>
    public override void Update()
    {
        var deltaTime = GameService.deltaTime;
        int[] _userid;

        //倒计时
        _userid = flyingTabReverse.Keys.ToArray();
        foreach (var item in _userid)
        {
            flyingTabReverse[item] -= deltaTime;
            if (flyingTabReverse[item] <= 0)
            {
                flyingTabReverse.Remove(item);
            }
        }
        _userid = flyingTabInverse.Keys.ToArray();
        foreach (var item in _userid)
        {
            flyingTabInverse[item] -= deltaTime;
            if (flyingTabInverse[item] <= 0)
            {
                flyingTabInverse.Remove(item);
            }
        }

    }

    /// <summary>
    /// Sends a 64-byte UTF-8 chat message addressed to id 40 plus the robot id; unused bytes stay
    /// zero.
    /// </summary>
    public void SendClientHint(string chatMessgae, int _robotid)
    {
        chat_message msg = new chat_message();
        msg.messages = new byte[64];
        var encode = Encoding.UTF8.GetBytes(chatMessgae);
        // Array.Copy throws if the encoded text is longer than 64 bytes.
        System.Array.Copy(encode, msg.messages, encode.Length);
        PostProto(ProtoDef.ChatAck, msg, 40 + _robotid);
    }

    public override void Clear()
    {
        base.Clear();
        flyingTabInverse.Clear();
        flyingTabReverse.Clear();
    }

    /// <summary>
    /// 飞坡数据向云台端传输, 指定发给己方云台端, 确保机器人穿过的飞坡为己方队伍飞坡
    /// </summary>
    /// <param name="robotid">机器人id</param>
    /// <param name="feipoid">飞坡id</param>
    public void SendFfeipoDataToLightServer(int robotid, int feipoid)
    {
        // The ramp's team value arrives as feipoid; the packet is posted to both the red and the
        // blue all-client ids.
        FeipoData feipoData = default(FeipoData);
        feipoData.robotid = (byte)robotid;
        feipoData.teamid = (byte)(RobotManager.GetTeamId(robotid));
        feipoData.feipoid = (byte)feipoid;

        PostProto(ProtoDef.FeipoDataSync, feipoData, UserID.PLAYER_CLIENTS_RED_ALL);
        PostProto(ProtoDef.FeipoDataSync, feipoData, UserID.PLAYER_CLIENTS_BLUE_ALL);
    }
}
