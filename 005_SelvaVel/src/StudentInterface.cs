/*
 * Pushes match state to robots on fixed schedules. The single instance caches the environment,
 * data, robot and RFID managers, and Start creates a one-second timer and a 100 ms timer, each of
 * which calls a set of Send methods. Each Send method builds a message, sets its command code,
 * fills it from those managers and posts it through GateManager with ProtoDef.ServerToExt. The
 * target is either one user id or a group constant. The static senders for the result, supply
 * status and warnings read shared data through Instance where they need it.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;

using Google.Protobuf;

//游戏业务事件的处理模块

public class StudentInterface: GameServiceObject
{
    /// <summary>
    /// Built on the first read; that first construction also captures the four manager references.
    /// </summary>
    public static StudentInterface Instance
    {
        get
        {
            if (m_ins == null)
            {
                m_ins = new StudentInterface();
            }
            return m_ins;
        }
    }

    private static StudentInterface m_ins;
    private Timer timer_1second;
    private Timer timer_100millisecond;

    private EnvManager m_env;
    private DataManager m_data;
    private RobotManager m_robot;
    private RFIDManager2020  m_rfid;

    /// <summary>
    /// The managers are read once here. Later methods mostly go through these fields, while some
    /// read RobotManager.Instance or DataManager.Instance directly.
    /// </summary>
    private StudentInterface()
    {
        m_env = EnvManager.Instance;
        m_data = DataManager.Instance;
        m_robot = RobotManager.Instance;
        m_rfid = RFIDManager2020.Instance;
    }

    public override void Start()
    {
        // The timers exist only after this runs, so no periodic message is sent before Start.
        timer_1second = new Timer(1 * 1000, OnCallback_1SecondTick);     //1秒数据
        timer_100millisecond = new Timer(100,OnCallback_100MillisecondTick);   //100毫秒数据
        timer_1second.Start();
        timer_100millisecond.Start();

    }

   
    /// <summary>
    /// The calls run in sequence within one tick, so an exception from one of them skips the ones
    /// after it for that tick.
    /// </summary>
    private void OnCallback_1SecondTick()
    {
        //每秒钟发送的数据
        SendEnvEvent();   //发送环境信息
        SendRobotBuff();  //发送RobotBuff
        SendGameStatus();  //发送比赛状态
        SendRfidStatus();  //发送RFID状态
        SendRobotBullet();  //发送机器人剩余子弹
        SendCurrentRobotHp();
        SendMissileRemainingTime();   //发送发射架倒计时
    }

    private void OnCallback_100MillisecondTick()
    {
       //100毫秒发送的数据 
       SendSiloStatus();   //发送小弹的状态
       SendAreialEnergy();   //发送无人机剩余能量和可拉升时间
    }

    public void SendRobotBuff()
    {
        // Covers ids 1 to 9 and 101 to 109; 10 and 110 fall outside both loops.
        for (int i = 1; i < 10; i++)
        {
            SendRobotBuff(i);
        }
        for (int i = 101; i < 110; i++)
        {
            SendRobotBuff(i);
        }
    }

    public void SendRobotBuff(int userid)
    {
        // Ids outside 1 to 199 are ignored, as are empty robot slots below.
        if(userid <= 0 || userid >= 200)
          return;

        StuRobotBuff stuRobotBuff = new StuRobotBuff();
        stuRobotBuff.cmd = (ushort)SerCommand.CmdRobotBuff;
        Robot robot = RobotManager.Instance.robots[userid];
        if(robot == null)
          return;
        // Flags are only ever set and the message is new on each call, so a flag is 1 when any
        // slot holds one of its listed keys. For example, a single "防御符100" slot sets DefenceBuff
        // alone. A robot with no matching buff still receives the message with every flag unset.
        foreach (var item in robot.buffSlots)
        {
            if (item == null)
              continue;
            BattleRobotBuff buff = item;
            if(buff.buffKey == "补血点回血符" || buff.buffKey == "工程车自身回血符" || buff.buffKey == "工程车提供回血符")
            {
                stuRobotBuff.HealBuff = 1;
            }
            if(buff.buffKey == "加速冷却符3倍" || buff.buffKey == "加速冷却符5倍" || buff.buffKey == "飞坡加速冷却符3倍")
            {
                stuRobotBuff.CoolBuff = 1;
            }
            if(buff.buffKey == "防御符50" || buff.buffKey == "防御符100" || buff.buffKey == "飞坡防御符")
            {
                stuRobotBuff.DefenceBuff = 1;
            }
            if(buff.buffKey == "小能量正符" || buff.buffKey == "大能量正符")
            {
                stuRobotBuff.AttackBuff = 1;
            }
        }
        GateManager.Instance.PostProto(ProtoDef.ServerToExt, stuRobotBuff, userid);
    }

    //发送当前机器人血量
    public void SendCurrentRobotHp()
    {
        // Fixed slots are read without null checks, so each of these robots must exist when the
        // tick fires. redBase takes slot 10 and redOutpost slot 11, and the blue fields use the
        // ids 100 higher. Each value is cast to UInt16.
        var stuRobotCurrentHP = new StuRobotCurrentHP();
        stuRobotCurrentHP.cmd = (ushort)SerCommand.CmdRobotCurrentHp;
        Robot[] robots = RobotManager.Instance.robots;
        stuRobotCurrentHP.redHero = (UInt16)robots[1].m_rdata.curhp;
        stuRobotCurrentHP.redSapper = (UInt16)robots[2].m_rdata.curhp;
        stuRobotCurrentHP.redInfantry_1 = (UInt16)robots[3].m_rdata.curhp;
        stuRobotCurrentHP.redInfantry_2 = (UInt16)robots[4].m_rdata.curhp;
        stuRobotCurrentHP.redInfantry_3 = (UInt16)robots[5].m_rdata.curhp;
        stuRobotCurrentHP.redGuard = (UInt16)robots[7].m_rdata.curhp;
        stuRobotCurrentHP.redOutpost = (UInt16)robots[11].m_rdata.curhp;
        stuRobotCurrentHP.redBase = (UInt16)robots[10].m_rdata.curhp;

        stuRobotCurrentHP.blueHero = (UInt16)robots[101].m_rdata.curhp;
        stuRobotCurrentHP.blueSapper = (UInt16)robots[102].m_rdata.curhp;
        stuRobotCurrentHP.blueInfantry_1 = (UInt16)robots[103].m_rdata.curhp;
        stuRobotCurrentHP.blueInfantry_2 = (UInt16)robots[104].m_rdata.curhp;
        stuRobotCurrentHP.blueInfantry_3 = (UInt16)robots[105].m_rdata.curhp;
        stuRobotCurrentHP.blueGuard = (UInt16)robots[107].m_rdata.curhp;
        stuRobotCurrentHP.blueOutpost = (UInt16)robots[111].m_rdata.curhp;
        stuRobotCurrentHP.blueBase = (UInt16)robots[110].m_rdata.curhp;

        GateManager.Instance.PostProto(ProtoDef.ServerToExt, stuRobotCurrentHP, UserID.ROBOTS_ALL);
    }


    public void SendRobotBullet()
    {
        Robot redRobot = RobotManager.Instance.robots[7];    //红方哨兵
        Robot blueRobot = RobotManager.Instance.robots[107];  //蓝方哨兵
        // "as" gives null if slot 6 or 106 is empty or not an AirplaneRobot, and that side's drone
        // ammo message is then not sent.
        AirplaneRobot redPlain = RobotManager.Instance.robots[6] as AirplaneRobot;
        AirplaneRobot bluePlain = RobotManager.Instance.robots[106] as AirplaneRobot;

        var stuLeftBullet1 = new StuLeftBullet();   //无人机剩余子弹
        var stuLeftBullet2 = new StuLeftBullet();
        var stuLeftBullet3 = new StuLeftBullet();   //哨兵剩余子弹
        var stuLeftBullet4 = new StuLeftBullet();

        stuLeftBullet1.cmd = (ushort)SerCommand.CmdLeftBullet;
        stuLeftBullet2.cmd = (ushort)SerCommand.CmdLeftBullet;
        stuLeftBullet3.cmd = (ushort)SerCommand.CmdLeftBullet;
        stuLeftBullet4.cmd = (ushort)SerCommand.CmdLeftBullet;

        // Remaining sentry ammo is 500 minus what has been fired, e.g. a bulletSum of 120 sends
        // 380. The sentry messages go to 7 and 107 on every tick, whatever the drone slots hold.
        stuLeftBullet3.bullets = (UInt16)(500 - redRobot.m_rdata.bulletSum);
        stuLeftBullet4.bullets = (UInt16)(500 - blueRobot.m_rdata.bulletSum);

        if (redPlain != null)
            stuLeftBullet1.bullets = (UInt16)redPlain.LeftShooteBullet;
        if (bluePlain != null)
            stuLeftBullet2.bullets = (UInt16)bluePlain.LeftShooteBullet;

        if (redPlain != null)
            GateManager.Instance.PostProto(ProtoDef.ServerToExt, stuLeftBullet1, 6);
        if (bluePlain != null)
            GateManager.Instance.PostProto(ProtoDef.ServerToExt, stuLeftBullet2, 106);
        GateManager.Instance.PostProto(ProtoDef.ServerToExt, stuLeftBullet3, 7);
        GateManager.Instance.PostProto(ProtoDef.ServerToExt, stuLeftBullet4, 107);
    }

    public void SendAreialEnergy()
    {
        // This is a direct cast. A null slot passes through and is skipped below, but a slot
        // holding another Robot type throws InvalidCastException, unlike the "as" in
        // SendRobotBullet.
        AirplaneRobot redPlain = (AirplaneRobot)m_robot.robots[6];   //红方无人机
        AirplaneRobot bluePlain = (AirplaneRobot)m_robot.robots[106];
        if (redPlain != null)
        {
            var stuAreialEnergy1 = new StuAreialEnergy();
            stuAreialEnergy1.cmd = (ushort)SerCommand.CmdAreialEnergy;

            // Each side's drone energy and remaining time go only to that side's drone id, 6 or
            // 106.
            stuAreialEnergy1.energy = (UInt16)(redPlain.Energy);
            stuAreialEnergy1.remainTime = (byte)(redPlain.LeftShooteTime);
            GateManager.Instance.PostProto(ProtoDef.ServerToExt, stuAreialEnergy1, 6);
        }


        if (bluePlain != null)
        {
            var stuAreialEnergy2 = new StuAreialEnergy();
            stuAreialEnergy2.cmd = (ushort)SerCommand.CmdAreialEnergy;
            stuAreialEnergy2.energy = (UInt16)(bluePlain.Energy);
            stuAreialEnergy2.remainTime = (byte)(bluePlain.LeftShooteTime);
            GateManager.Instance.PostProto(ProtoDef.ServerToExt, stuAreialEnergy2, 106);
        }
    }

    public void SendGameStatus() //发送比赛状态
    {
        StuGameStatus stuGameStatus = new StuGameStatus();
        stuGameStatus.cmd = (ushort)SerCommand.CmdGameStatus;
        // Mode codes sent: practice 1, engineer 2, combat 3. Any other mode leaves GameMode unset.
        switch(DataManager.Instance.GameMode)
        {
            case (int)GameMode.GAMEMODE_PRACTICE:
                stuGameStatus.GameMode = 1;
                break;
            case (int)GameMode.GAMEMODE_COMBAT:
                stuGameStatus.GameMode = 3;
                break;
            case (int)GameMode.GAMEMODE_ENGINEER:
                stuGameStatus.GameMode = 2;
                break;
            default:
                break;        
        }

        // Progress is shifted down by one, e.g. progress 3 goes out as 2. The remaining time is
        // truncated to whole seconds.
        stuGameStatus.GameStatus = (byte)(DataManager.Instance.progress-1);
        stuGameStatus.RemainTime = (UInt16)(DataManager.Instance.leftTime);

        GateManager.Instance.PostProto(ProtoDef.ServerToExt, stuGameStatus,UserID.ROBOTS_ALL);
    }

    /// <summary>
    /// A static method, so callers need no instance. It still reads Winner through Instance, which
    /// constructs the singleton if needed.
    /// </summary>
    public static void SendGameResult()   //发送结束比赛
    {
        var stuGameResult = new StuGameResult();
        stuGameResult.cmd = (ushort)SerCommand.CmdGameResult;

        // A Winner of 3 is sent as 0; every other value is cast to byte unchanged, e.g. 1 stays 1.
        int win = Instance.m_data.Winner;

        if (win == 3)    //平局
            stuGameResult.winner = 0;
        else
            stuGameResult.winner = (byte)Instance.m_data.Winner;

       GateManager.Instance.PostProto(ProtoDef.ServerToExt, stuGameResult,UserID.ROBOTS_ALL);
    }

    public void SendEnvEvent()  //发送环境信息
    {
        // envStatus1 is filled from airPort1, AttackEnergyRune1 and robot 10 and goes to the red
        // group. envStatus2 is filled from airPort2, AttackEnergyRune2 and robot 110 and goes to
        // the blue group.
        var envStatus1 = new StuEnvStatus();
        var envStatus2 = new StuEnvStatus();
        envStatus1.cmd = (ushort)SerCommand.CmdEnvStatus;
        envStatus2.cmd = (ushort)SerCommand.CmdEnvStatus;

        envStatus1.AirPort = (uint)(m_env.airPort1.State);
        envStatus2.AirPort = (uint)(m_env.airPort2.State);

        // Each rune flag is set only on an exact logic-state match; otherwise it stays unset.
        if (m_env.AttackEnergyRune1.curState.logicState == (int)EnergyState.STATE_6)
        {
            envStatus1.SmallState = 1;    //小符叶点亮
        }

         if (m_env.AttackEnergyRune1.curState.logicState == (int)EnergyState.STATE_3)
        {
            envStatus1.BigState = 1;    //大符叶点亮
        }

        if (m_env.AttackEnergyRune2.curState.logicState == (int)EnergyState.STATE_6)
        {
            envStatus2.SmallState = 1;    //红方小符叶点亮
        }

        if (m_env.AttackEnergyRune2.curState.logicState == (int)EnergyState.STATE_3)
        {
            envStatus2.BigState = 1;    //红方大符叶点亮
        }

        // Slots 10 and 110 are read without a null check.
        envStatus1.BaseDefence = (uint)(m_robot.robots[10].CheckBuffExist("永久虚拟护盾符")?1:0);  //基地防护盾
        envStatus2.BaseDefence = (uint)(m_robot.robots[110].CheckBuffExist("永久虚拟护盾符")?1:0); 

        GateManager.Instance.PostProto(ProtoDef.ServerToExt, envStatus1,UserID.ROBOTS_RED_ALL);
        GateManager.Instance.PostProto(ProtoDef.ServerToExt, envStatus2,UserID.ROBOTS_BLUE_ALL);
    }

    public static void  SendSupplyEnvStatus(int userid, byte supplyid, byte robotid, byte supplystate, byte bullets)    //发送补弹状态
    {
         var supplyStatus = new StuSupplyStatus();
         supplyStatus.cmd = (ushort)SerCommand.CmdSupplyStatus;
         // All fields are copied straight from the arguments, and the message goes only to the
         // userid given.
         supplyStatus.SupplyEnvID = supplyid;
         supplyStatus.SupplyRobotID = robotid;
         supplyStatus.SupplyEnvStatus = supplystate;
         supplyStatus.bullts = bullets;
         GateManager.Instance.PostProto(ProtoDef.ServerToExt, supplyStatus,userid);
    }

    public void  SendStuMissileStatus(int userid)
    {
         var missileStatus = new StuMissileStatus();
         missileStatus.cmd = (ushort)SerCommand.CmdMissileStatus;
         // Any userid other than 28 or 29 leaves belong unset. remainingTime carries the match's
         // leftTime rather than a silo countdown, and the message goes to all robots even though
         // userid picks the side.
         if(userid == 28)
            missileStatus.belong = 1;   //发射架号，1代表红方的，2代表蓝方的
         if(userid == 29)
            missileStatus.belong = 2;
         missileStatus.remainingTime = (UInt16)(DataManager.Instance.leftTime);
         GateManager.Instance.PostProto(ProtoDef.ServerToExt, missileStatus,UserID.ROBOTS_ALL);
    }

    public void  SendMissileRemainingTime()    //发送导弹可发射剩余时间
    {
        var remainingTime1 = new StuMissileRemainingTime();
        var remainingTime2 = new StuMissileRemainingTime();
        remainingTime1.cmdid = (ushort)SerCommand.CmdMissileRemainingTime;
        remainingTime2.cmdid = (ushort)SerCommand.CmdMissileRemainingTime;
        // Each silo's countdown is cast to byte and goes to one side: silo1 to the red group,
        // silo2 to the blue group. This message type uses cmdid rather than cmd.
        remainingTime1.time = (byte)m_env.silo1.countdown_time;
        remainingTime2.time = (byte)m_env.silo2.countdown_time;
        GateManager.Instance.PostProto(ProtoDef.ServerToExt, remainingTime1,UserID.ROBOTS_RED_ALL);
        GateManager.Instance.PostProto(ProtoDef.ServerToExt, remainingTime2,UserID.ROBOTS_BLUE_ALL);
    }

    public void SendSiloStatus()    //发送小弹的状态
    {
        // Sent every 100 ms. silo1's state goes only to user 8 and silo2's only to user 108.
        var stuSiloInfo1 = new StuSiloInfo();
        var stuSiloInfo2 = new StuSiloInfo();

        stuSiloInfo1.cmd = (ushort)SerCommand.CmdSiloInfo;
        stuSiloInfo2.cmd = (ushort)SerCommand.CmdSiloInfo;

        stuSiloInfo1.launch_opening_status = m_env.silo1.m_silo_status.door_status;
        stuSiloInfo2.launch_opening_status = m_env.silo2.m_silo_status.door_status;

        stuSiloInfo1.attack_target = m_env.silo1.target;
        stuSiloInfo1.target_change_time = m_env.silo1.target_change_time;
        stuSiloInfo1.dart_1 = m_env.silo1.dart_1;
        stuSiloInfo1.dart_2 = m_env.silo1.dart_2;
        stuSiloInfo1.dart_3 = m_env.silo1.dart_3;
        stuSiloInfo1.dart_4 = m_env.silo1.dart_4;
        stuSiloInfo1.last_launch_time = m_env.silo1.detcet_launch_cmd_time;
        stuSiloInfo1.operate_launch_cmd_time = m_env.silo1.operate_launch_cmd_time;

        stuSiloInfo2.attack_target = m_env.silo2.target;
        stuSiloInfo2.target_change_time = m_env.silo2.target_change_time;
        stuSiloInfo2.dart_1 = m_env.silo2.dart_1;
        stuSiloInfo2.dart_2 = m_env.silo2.dart_2;
        stuSiloInfo2.dart_3 = m_env.silo2.dart_3;
        stuSiloInfo2.dart_4 = m_env.silo2.dart_4;
        stuSiloInfo2.last_launch_time = m_env.silo2.detcet_launch_cmd_time;
        stuSiloInfo2.operate_launch_cmd_time = m_env.silo2.operate_launch_cmd_time;

        GateManager.Instance.PostProto(ProtoDef.ServerToExt, stuSiloInfo1, 8);
        GateManager.Instance.PostProto(ProtoDef.ServerToExt, stuSiloInfo2, 108); 
    }

    public static void SendWarning(int userid, byte level, byte robotid)   //发送哨岗报警
    {
        // Posted only to the userid passed in, not to a group.
        var stuWarning = new StuWarning();
        stuWarning.cmd = (ushort)SerCommand.CmdWarning;
        stuWarning.warningLevel = level;
        stuWarning.warningRobot = robotid;
        GateManager.Instance.PostProto(ProtoDef.ServerToExt, stuWarning,userid);
    }

    //发送RFID状态
    public void SendRfidStatus()
    {
        // Same id ranges as SendRobotBuff: 1 to 9 and 101 to 109.
        for (int i = 1; i < 10; i++)
        {
            SendRfidStatus(i);
        }
        for (int i = 101; i < 110; i++)
        {
            SendRfidStatus(i);
        }
    }

    //发送RFID状态
    public void SendRfidStatus(int robotId)
    {
        var stuRFIDStatus = new StuRFIDStatus();

        stuRFIDStatus.cmd = (ushort)SerCommand.CmdRFIDStatus;

        // Team 1 fills the flags from the red zones and team 2 from the blue zones. For an id in
        // neither team, only SapperRFID can be set. Each area flag is 1 when any one of its zones
        // reports the robot, e.g. standing on baseArea_red1 alone sets BaseArea.
        if(RobotManager.GetTeamId(robotId) == 1)   //红方
        {
            stuRFIDStatus.BaseArea = (uint)((m_rfid.baseArea_red0.IsRobotOn(robotId)||m_rfid.baseArea_red1.IsRobotOn(robotId)||m_rfid.baseArea_red2.IsRobotOn(robotId))?1:0);
            stuRFIDStatus.UplandArea = (uint)((m_rfid.upland_red0.IsRobotOn(robotId)||m_rfid.upland_red1.IsRobotOn(robotId)||m_rfid.upland_red2.IsRobotOn(robotId))?1:0);
            stuRFIDStatus.RuneArea = (uint)(m_rfid.RedEnergyLocMgr.bStepOn(robotId) ? 1:0);
            stuRFIDStatus.OutpostArea = (uint)(m_rfid.outpost_red.IsRobotOn(robotId)?1:0);
            // Both teams check the same island zone.
            stuRFIDStatus.IslandArea = (uint)(m_rfid.island_publicArea.IsRobotOn(robotId) ? 1:0);
            // FlyArea is 1 when the robot id is a key in either of the launch ramp's two tables.
            stuRFIDStatus.FlyArea = (uint)((m_rfid.RedLauchRampLocMgr.flyingTabInverse.ContainsKey(robotId) || m_rfid.RedLauchRampLocMgr.flyingTabReverse.ContainsKey(robotId))?1:0);
            stuRFIDStatus.HomeArea = (uint)((m_rfid.RedResurgenceLocMgr0.bStepOn(robotId)||m_rfid.RedResurgenceLocMgr1.bStepOn(robotId)||m_rfid.RedResurgenceLocMgr2.bStepOn(robotId))?1:0);
        }
        if(RobotManager.GetTeamId(robotId) == 2)   //蓝方
        {
            stuRFIDStatus.BaseArea = (uint)((m_rfid.baseArea_blue0.IsRobotOn(robotId)||m_rfid.baseArea_blue1.IsRobotOn(robotId)||m_rfid.baseArea_blue2.IsRobotOn(robotId))?1:0);
            stuRFIDStatus.UplandArea = (uint)((m_rfid.upland_blue0.IsRobotOn(robotId)||m_rfid.upland_blue1.IsRobotOn(robotId)||m_rfid.upland_blue2.IsRobotOn(robotId))?1:0);
            stuRFIDStatus.RuneArea = (uint)(m_rfid.BlueEnergyLocMgr.bStepOn(robotId) ? 1:0);
            stuRFIDStatus.OutpostArea = (uint)(m_rfid.outpost_blue.IsRobotOn(robotId) ? 1:0);
            stuRFIDStatus.IslandArea = (uint)(m_rfid.island_publicArea.IsRobotOn(robotId) ? 1:0);
            stuRFIDStatus.FlyArea = (uint)((m_rfid.BlueLauchRampLocMgr.flyingTabInverse.ContainsKey(robotId) || m_rfid.BlueLauchRampLocMgr.flyingTabReverse.ContainsKey(robotId))?1:0);
            stuRFIDStatus.HomeArea = (uint)((m_rfid.BlueResurgenceLocMgr0.bStepOn(robotId)||m_rfid.BlueResurgenceLocMgr1.bStepOn(robotId)||m_rfid.BlueResurgenceLocMgr2.bStepOn(robotId))?1:0);
        }
        // Read from the robot's own buffs for every id, including ids outside both teams. The slot
        // is used without the null check that SendRobotBuff makes.
        stuRFIDStatus.SapperRFID = (uint)(m_robot.robots[robotId].CheckBuffExist("工程车提供回血符")?1:0);  //工程车提供回血符
        GateManager.Instance.PostProto(ProtoDef.ServerToExt, stuRFIDStatus,robotId);
    }
}
