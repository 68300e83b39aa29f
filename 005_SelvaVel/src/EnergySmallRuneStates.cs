/*
 * Implements the four states of a small energy rune; EnergyRune.SetState builds each one with the
 * rune as parent, and each does its entry work in its constructor. The disabled state keeps the
 * lights dark and moves to available only when passTime is in [60, 180), progress is 5, the parent
 * is not frozen and the paired rune's logicState differs from 6. The available state rotates the
 * rune and waits for unbroken RFID occupation. The activating state lights one random armor at a
 * time and needs hits in that order. The achieved state credits the team and robot, dims the
 * lights over time and finally freezes both runes. Rune 22 uses red and orange and pairs with
 * AttackEnergyRune2; rune 23 uses blue and cyan and pairs with AttackEnergyRune1.
 */
using System;
using System.Collections.Generic;

public class EnergySmallRuneAchieved : BaseEnergyRuneState
{
    /// <summary>
    /// 当前逻辑状态累计时间
    /// </summary>
    float curtime;
    /// <summary>
    /// Both timers add deltaTime from entry; lightTime keeps the remainder after each send, so
    /// sends stay on the protoInterval grid.
    /// </summary>
    float lightTime;

    //-----------------------------
    //固定参数
    float fixRemainTime = AttackRuneConfig.BigRuneEffectRemainTime;
    float protoInterval = AttackRuneConfig.BigSendProtoInterval;
    int twinkleFrequency = AttackRuneConfig.BigScintillationFrequency;
    int percent = AttackRuneConfig.BigScintillationPercent;
    ///=============================

    public EnergySmallRuneAchieved(EnergyRune _parent) : base(_parent)
    {
        // The entry work runs in this constructor, while the parent's curState still holds the
        // previous state.
        logicState = (int)BaseEnergyRuneState.LogicState.LS_ACHIEVED;
        InitLogicState();
        Shell.LogInfo_Game(LogType.Log_Other, 0, "Team {0} 获得 小能量机关 {1}", parent.belongToTeamID, parent.userID);

        //广播 得分事件
        AttackAchievedEvent ev = new AttackAchievedEvent();
        // Team ids start at 1; teamInfo is indexed with belongToTeamID - 1, so team 1 uses entry
        // 0.
        ev.teamID = (byte)parent.belongToTeamID;
        ev.runeType = 0;
        SendEvent(ev);

        //发送机关状态 Proto
        NotifyRuneStateChange((int)LogicState.LS_ACHIEVED);

        //计数
        m_data.teamInfo[parent.belongToTeamID - 1].smallRuneCount++;

        //记录机器人激活 small_rune+1
        if (parent.belongToTeamID == 1)
        {
            // Scans all 20 owner slots and keeps the last one set; index 0 also means no owner was
            // found, so the robot in slot 0 is never credited.
            int index = 0;
            for (int i = 0; i < 20; i++)
            {
                if (RFIDManager2020.Instance.RedEnergyLocMgr.ownerIdArray[i])
                {
                    index = i;

                }
            }
            if (index != 0 && RobotManager.Instance.robots[index] != null)
            {
                RobotManager.Instance.robots[index].m_rdata.small_rune++;
            }
        }
        else if (parent.belongToTeamID == 2)
        {
            // Same scan over the blue activation point's owners.
            int index = 0;
            for (int i = 0; i < 20; i++)
            {
                if (RFIDManager2020.Instance.BlueEnergyLocMgr.ownerIdArray[i])
                {
                    index = i;

                }
            }
            if (index != 0 && RobotManager.Instance.robots[index] != null)
            {
                RobotManager.Instance.robots[index].m_rdata.small_rune++;
            }
        }

    }

    void InitLogicState()
    {
        parent.ResetActiveTime();

        if (parent.userID == 22)
        {   
            // Entry sets the logo color, sets all five armors to DarkAndTwinkle with percent as
            // ext_var, forces the paired rune to state 7 and stops rotation.
            enery_set_logo_r_light logo_r_light = default(enery_set_logo_r_light);
            logo_r_light.iconR_color = (uint)(EnergyRune_LightColor.Orange);
            PostUDPReliableProto(ProtoDef.Energy2019LogoRGB, logo_r_light, parent.userID);
            parent.SetAndSendEnergyLight(
            EnergyRune_LightColor.Red,
            EnergyRune_LightColor.Orange,
            (byte)BaseEnergyRuneState.LightState.DarkAndTwinkle, (ushort)percent, 255);
            // Forces the other team's rune into the disabled small state while this rune holds the
            // achievement.
            EnvManager.Instance.AttackEnergyRune2.SetStateById(7);
            parent.LogicRotateMod = (byte)EnergyRune.RotateMode.Stop;
            parent.SetRuneRotate(parent.LogicRotateMod);
        }
        else if (parent.userID == 23)
        {
            enery_set_logo_r_light logo_r_light = default(enery_set_logo_r_light);
            logo_r_light.iconR_color = (uint)(EnergyRune_LightColor.Cyan);
            PostUDPReliableProto(ProtoDef.Energy2019LogoRGB, logo_r_light, parent.userID);
            parent.SetAndSendEnergyLight(
                EnergyRune_LightColor.Blue,
                EnergyRune_LightColor.Cyan,
                (byte)BaseEnergyRuneState.LightState.DarkAndTwinkle, (ushort)percent, 255);
            EnvManager.Instance.AttackEnergyRune1.SetStateById(7);
            parent.LogicRotateMod = (byte)EnergyRune.RotateMode.Stop;
            parent.SetRuneRotate(parent.LogicRotateMod);
        }
        if (parent.startTime != 0)
            parent.activateUseTime = m_data.passTime - parent.startTime;


    }


    public override void Update()
    {
        //---------------------------
        curtime += GameService.deltaTime;
        lightTime += GameService.deltaTime;
        //第3-45s，三闪b亮度渐变    
        if (curtime >= 3 && curtime <= 45)
        {
            if (lightTime >= protoInterval)
            {
                // Subtracting one interval keeps the leftover time, so the sends stay on the
                // interval grid.
                lightTime -= protoInterval;               
                // Brightness falls by 1000 / 45, about 22.2 per second, from 1000 at 3 s: at 24 s
                // it is about 533, at 45 s about 66, and the cast truncates.
                LightEffect((byte)BaseEnergyRuneState.LightState.XFlash3b, (ushort)(1000 - (1000 - 0) * 1.0f / (48 - 3) * (curtime - 3)));
            }
        }

        // Once fixRemainTime has passed, the rune goes to the disabled id if progress is 5 and
        // leftTime is in [181, 240); otherwise both runes are frozen, which also replaces this
        // state.
        if (curtime >= fixRemainTime)
        {
            if (m_data.leftTime < 240 && m_data.leftTime >= 181 && m_data.progress == 5)
            {
                parent.SetStateById((int)BaseEnergyRuneState.LogicState.LS_DISABLED);
            }
            else
            {
                EnvManager.Instance.AttackEnergyRune1.SetSmallEnergyFreeze();
                EnvManager.Instance.AttackEnergyRune2.SetSmallEnergyFreeze();
            }
        }

    }

    /// <summary>
    /// Resends all five armors with the team's colors and the given effect and value.
    /// </summary>
    void LightEffect(byte type, ushort value)
    {
        if (parent.userID == 22)
        {
            parent.SetAndSendEnergyLight(
            EnergyRune_LightColor.Red,
            EnergyRune_LightColor.Orange,
            type, value, 255);
        }
        else if (parent.userID == 23)
        {
            parent.SetAndSendEnergyLight(
                EnergyRune_LightColor.Blue,
                EnergyRune_LightColor.Cyan,
                type, value, 255);

        }
    }
}


public class EnergySmallRuneActivating : BaseEnergyRuneState
{
    float curtime;
    /// <summary>
    /// Armor picked on entry; later picks are tracked only in m_lightedLoop.
    /// </summary>
    int m_index;

    //固定参数
    float fixInterval = AttackRuneConfig.BigChangeCircle;
    /// <summary>
    /// SelectNextOrderRandomly permutes this array in place; it always holds 0 to 4 once each, and
    /// clearing m_lightedLoop makes all five eligible again.
    /// </summary>
    byte[] m_lightOrderLoop = { 0, 1, 2, 3, 4, };//初始灯序列
    /// <summary>
    /// Picks in order; the last entry is the armor that must be hit next.
    /// </summary>
    List<byte> m_lightedLoop = new List<byte>();//已点亮的装甲板

    /// <summary>点亮机关串队列 ** 底层已经无法修改灯的顺序 **</summary>
    public EnergySmallRuneActivating(EnergyRune _parent) : base(_parent)
    {
        //设置逻辑状态 
        logicState = (int)BaseEnergyRuneState.LogicState.LS_ACTIVITING;
        NotifyRuneStateChange((int)LogicState.LS_ACTIVITING);

        Shell.LogInfo_Game(LogType.Log_Other, 0, "小能量机关{0}正在激活", parent.userID);

        //开始装甲板依次点亮 相当于Enter()
        InitLogicState();
    }
    /// <summary>小能量初始化状态</summary>
    void InitLogicState()
    {
        parent.ResetActiveTime();
        ////轮换时间
        curtime = 0;

        // Full restart: dark lights, round 0, an empty pick list, then one new target.
        ResetLogicState();
        m_lightedLoop.Clear();
        int index = SelectNextOrderRandomly();
        m_index = index;
        ActiveOneArm(index);
        enery_set_logo_r_light logo_r_light = default(enery_set_logo_r_light);
        if (parent.userID == 22)
        {
            logo_r_light.iconR_color = (uint)(EnergyRune_LightColor.Orange);
            Shell.LogInfo_Game(LogType.Log_Other, 0, "小能量机关{0}橘色", parent.userID);
        }
        else if (parent.userID == 23)
        {
            logo_r_light.iconR_color = (uint)(EnergyRune_LightColor.Cyan);
            Shell.LogInfo_Game(LogType.Log_Other, 0, "小能量机关{0}青色", parent.userID);
        }
        PostUDPReliableProto(ProtoDef.Energy2019LogoRGB, logo_r_light, parent.userID);

    }
    /// <summary>回到Logo机关状态属性、大小能量机关通用</summary>
    void ResetLogicState()
    {
        parent.SetAndSendEnergyLight(EnergyRune_LightColor.Black, EnergyRune_LightColor.Black, (byte)BaseEnergyRuneState.LightState.Dark, 0, 255);
        parent.round = 0;//清除轮次 每次灯光变化置0
    }
    /// <summary>抽取Order队列回合数组 进入后剩余队列已随机排列（如果已点亮回合 则跳过）</summary>
    /// <returns>返回装甲板ID</returns>
    int SelectNextOrderRandomly()
    {
        Random rd = new Random();
        // Positions [0, index) hold the armors not yet picked; with five picked, index would be 0,
        // and OnHit leaves the state before that can happen.
        int index = m_lightOrderLoop.Length - m_lightedLoop.Count;
        int randomIndex = rd.Next(0, index);//NEXT下界包含  上界不包含 [from, to) 随机生成[0, index-1]
        byte number = m_lightOrderLoop[randomIndex];
        m_lightedLoop.Add(number);

        //在剩余序列中随机交换位置
        byte temp = m_lightOrderLoop[index - 1];
        // Swapping the pick into the last unpicked slot takes it out of the range. Example: index
        // 5 and randomIndex 2 return the value in slot 2 and move it to slot 4, so the next call
        // draws from slots 0 to 3.
        m_lightOrderLoop[index - 1] = m_lightOrderLoop[randomIndex];
        m_lightOrderLoop[randomIndex] = temp;

        Shell.LogSuc_Game(LogType.Log_Env, 0, "小能量机关{0}点灯抽中序号:{1}", parent.userID, number);
        return number;
    }
    /// <summary>点亮一个装甲板进入轮替状态</summary>
    /// <param name="armorid"></param>
    void ActiveOneArm(int armorid)
    {
        // BrightAndRepeat marks the next target; the rest of the array is re-sent as it was.
        if (parent.userID == 22)
        {
            parent.SetAndSendEnergyLight(
                EnergyRune_LightColor.Red, EnergyRune_LightColor.Orange,
             (byte)BaseEnergyRuneState.LightState.BrightAndRepeat, 0, (byte)armorid);
        }
        else if (parent.userID == 23)
        {
            parent.SetAndSendEnergyLight(
                EnergyRune_LightColor.Blue, EnergyRune_LightColor.Cyan,
             (byte)BaseEnergyRuneState.LightState.BrightAndRepeat, 0, (byte)armorid);
        }

    }
    void LightOneArm(int armorid)
    {
        // BrightAndTwinkle marks an armor that has already been hit.
        if (parent.userID == 22)
        {
            parent.SetAndSendEnergyLight(
                EnergyRune_LightColor.Red, EnergyRune_LightColor.Orange,
                (byte)BaseEnergyRuneState.LightState.BrightAndTwinkle, 0, (byte)armorid);
        }
        else if (parent.userID == 23)
        {
            parent.SetAndSendEnergyLight(
                EnergyRune_LightColor.Blue, EnergyRune_LightColor.Cyan,
                (byte)BaseEnergyRuneState.LightState.BrightAndTwinkle, 0, (byte)armorid);
        }

    }
    public override void OnHit(byte armorId, ushort hitType)
    {
        //装甲板是否贯序点击
        //拿到已亮装甲板上存储的装甲板ID 查看击中是否一致 一致则亮 不一致则 重置 执行后LightedLoop长度置为0
        int lastHitarmorId = m_lightedLoop[m_lightedLoop.Count - 1];
        // Hitting the last pick continues the sequence; any other armor restarts it through
        // InitLogicState, which also resets the active time.
        if (armorId == lastHitarmorId)
        {
            Shell.LogSuc_Game(LogType.Log_Other, 0, "能量机关[{0}]受击,击中装甲ID[{1}]", parent.userID, armorId);
            // round counts the correct hits since the last restart.
            parent.round++;//轮次自增

            //第一轮击打 保存当前时间
            if (parent.round == 1)
            {
                //strtTime没有赋值才赋值
                if (parent.startTime == 0)
                {
                    parent.startTime = m_data.passTime;
                }

            }

            // Example: picks 3 then 1, with hits on 3 and then 1, give round 2 and both armors
            // twinkling; after the fifth correct hit the list holds five picks, the lights are
            // re-sent and the state switches.
            LightOneArm(armorId);
            //判断是否击打完了所有装甲板
            if (m_lightedLoop.Count >= m_lightOrderLoop.Length)
            {
                //点亮所有 需判断谁击打的
                parent.SetRuneArmorLight(parent.LogicLightArr);

                //设定大状态机 => 已激活
                parent.SetStateById((int)BaseEnergyRuneState.LogicState.LS_ACHIEVED);
                return;//完成本次循环
            }
            //进入轮替状态 未完成 继续点下一个装甲板
            int index = SelectNextOrderRandomly();
            ActiveOneArm(index);
            // A correct hit restarts the timeout for the new target.
            curtime = 0;

        }
        else
        {
            //击中错误装甲板、 灭灯回归LogoEnter
            InitLogicState();
            Shell.LogInfo_Game(LogType.Log_Other, 0, "能量机关[{0}]未击中,目标装甲ID[{1}], 击中装甲ID[{2}]", parent.userID, lastHitarmorId, armorId);
        }
    }

    public override void Update()
    {
        curtime += GameService.deltaTime;

        //切换装甲状态 timeout  && 机关变黑、轮次各项数据重置
        if (curtime >= fixInterval)
        {
            // On timeout the sequence restarts like a wrong hit, but the active time and the logo
            // are left as they are, and the leftover time is kept.
            curtime -= fixInterval;
            ResetLogicState();//灭灯、轮次 min= 0
            m_lightedLoop.Clear();//清除点亮的轮次Loop
            //切换下一个装甲闪光
            int index = SelectNextOrderRandomly();
            ActiveOneArm(index);
        }
        // Checked every frame, including right after a timeout restart.
        CheckLeaveRFID();
    }
    void CheckLeaveRFID()
    {
        // When RFID occupation is lost the rune leaves this state, and OnDestroy then clears
        // round.
        if (parent.bRFIDInActive)
            return;
        parent.SetStateById((int)BaseEnergyRuneState.LogicState.LS_ENTER);
    }
    /// <summary>离开机关信号逻辑状态 此时RFID是离开状态</summary>
    public override void OnDestroy()
    {
        //---------
        parent.round = 0;//清空轮数
    }
}


public class EnergySmallRuneAvailable : BaseEnergyRuneState
{
    float m_curtime;
    /// <summary>
    /// Seconds the activation point must stay occupied without a break.
    /// </summary>
    float fixRFIDStayTime = AttackRuneConfig.bigRFIDStepRemianTime;

    public EnergySmallRuneAvailable(EnergyRune _parent) : base(_parent)
    {
        parent = _parent;
        logicState = (int)BaseEnergyRuneState.LogicState.LS_ENTER;

        InitLogicState();

        //设定状态
        NotifyRuneStateChange((int)LogicState.LS_ENTER);
        Shell.LogInfo_Game(LogType.Log_Other, 0, "小能量机关{0}可激活", parent.userID);
    }

    public void InitLogicState()
    {
        parent.ResetActiveTime();
        // On entry rotation starts, the lights go dark and the logo takes the team color.
        parent.LogicRotateMod = (byte)EnergyRune.RotateMode.SPD_10;
        parent.SetRuneRotate(parent.LogicRotateMod);

        parent.SetAndSendEnergyLight(EnergyRune_LightColor.Black, EnergyRune_LightColor.Black, (byte)BaseEnergyRuneState.LightState.Dark, 0, 255);
        enery_set_logo_r_light logo_r_light = default(enery_set_logo_r_light);
        if (parent.userID == 22)
        {
            logo_r_light.iconR_color = (uint)(EnergyRune_LightColor.Orange);
            Shell.LogInfo_Game(LogType.Log_Other, 0, "小能量机关{0}橘色", parent.userID);
        }
        else if (parent.userID == 23)
        {
            logo_r_light.iconR_color = (uint)(EnergyRune_LightColor.Cyan);
            Shell.LogInfo_Game(LogType.Log_Other, 0, "小能量机关{0}青色", parent.userID);
        }
        PostUDPReliableProto(ProtoDef.Energy2019LogoRGB, logo_r_light, parent.userID);
    }
    public override void Update()
    {
        // Any frame without occupancy restarts the stay timer; that frame's deltaTime is still
        // added right after.
        if (!parent.bRFIDInActive)
            m_curtime = 0;

        CheckStayTime();
    }

    void CheckStayTime()
    {
        m_curtime += GameService.deltaTime;
        // Example: with a 3 s stay time, occupying from passTime 176 reaches it at 179 and
        // advances, while any passTime above 180 blocks the transition.
        if (m_curtime >= fixRFIDStayTime && m_data.passTime <= 180)
        {
            parent.SetStateById((int)BaseEnergyRuneState.LogicState.LS_ACTIVITING);
        }
    }
}

public class EnergySmallRuneDisable : BaseEnergyRuneState
{
    float fixAvaliabeTime = AttackRuneConfig.BigFirstCD;

    /// <summary>
    /// Adds up deltaTime so the dark lights are re-sent twice per second while the rune is
    /// disabled.
    /// </summary>
    public float SendTimer = 0;

    public EnergySmallRuneDisable(EnergyRune _parent) : base(_parent)
    {
        //逻辑状态
        logicState = (int)BaseEnergyRuneState.LogicState.LS_DISABLED;

        //初始逻辑状态
        InitLogicState();
        Shell.LogInfo_Game(LogType.Log_Other, 0, "小能量机关{0}不可激活", parent.userID);

        //设定状态
        NotifyRuneStateChange((int)LogicState.LS_DISABLED);
    }

    public override void Update()
    {
        //判断机关是否可激活
        if (m_data.passTime >= 60 && m_data.passTime < 180 && m_data.progress == 5 && !parent.rune_freeze)
        {
            // Each rune compares the paired rune's logicState with 6 before it becomes available;
            // the two conditions match different userIDs, so at most one applies.
            if (parent.userID == 22 && EnvManager.Instance.AttackEnergyRune2.curState.logicState != 6)
            {
                parent.SetState(typeof(EnergySmallRuneAvailable));
            }
            if (parent.userID == 23 && EnvManager.Instance.AttackEnergyRune1.curState.logicState != 6)
            {
                parent.SetState(typeof(EnergySmallRuneAvailable));
            }
        }

        SendTimer += GameService.deltaTime;
        // Strictly greater than 0.5, and the leftover is kept: 0.52 s leaves 0.02.
        if (SendTimer > 0.5f)
        {
            SendTimer -= 0.5f;
            parent.SetAndSendEnergyLight(EnergyRune_LightColor.Black, EnergyRune_LightColor.Black, (byte)BaseEnergyRuneState.LightState.Dark, 0, 255);
        }
    }

    void InitLogicState()
    {
        // Entry turns the lights dark, clears round, stops rotation and turns the logo black.
        ResetLogicState();
        parent.LogicRotateMod = (byte)EnergyRune.RotateMode.Stop;
        parent.SetRuneRotate(parent.LogicRotateMod);
        enery_set_logo_r_light logo_r_light = default(enery_set_logo_r_light);
        logo_r_light.iconR_color = (uint)(EnergyRune_LightColor.Black);
        PostUDPReliableProto(ProtoDef.Energy2019LogoRGB, logo_r_light, parent.userID);
        Shell.LogInfo_Game(LogType.Log_Other, 0, "小能量机关{0}黑色", parent.userID);
    }

    void ResetLogicState()
    {
        //灯全黑
        parent.SetAndSendEnergyLight(EnergyRune_LightColor.Black, EnergyRune_LightColor.Black, (byte)BaseEnergyRuneState.LightState.Dark, 0, 255);
        //清除轮次
        parent.round = 0;

    }
}
