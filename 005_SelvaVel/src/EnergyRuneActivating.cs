/*
 * Activating state of a big energy rune. It lights one randomly chosen arm at a time, and each hit
 * on that arm marks it lit and picks another arm not yet used in this sequence, until all five are
 * lit and the rune switches to Achieved. A hit on any other arm, or fixInterval seconds passing
 * without a correct hit, restarts the sequence with round reset to 0. Losing the RFID presence
 * flag drops the rune back to Recovering.
 */
using System;
using System.Collections.Generic;


/// <summary>
/// 大能量机关正在被激活的状态
/// </summary>
public class EnergyRuneActivating : BaseEnergyRuneState
{
    private float curtime;
    private float fixInterval = AttackRuneConfig.BigChangeCircle;

    /// <summary>
    /// Shuffled in place by SelectNextOrderRandomly, with the arms not yet picked always occupying
    /// the front of the array.
    /// </summary>
    private byte[] m_lightOrderLoop = new byte[] { 0, 1, 2, 3, 4 };
    /// <summary>
    /// Arms picked in the current sequence, in order; the last element is the arm that must be hit
    /// next.
    /// </summary>
    private List<byte> m_lightedLoop = new List<byte>();


    public EnergyRuneActivating(EnergyRune _parent) : base(_parent)
    {
        logicState = EnergyRuneConfig.RuneState.Activating;
        InitLogicState();
        Shell.LogInfo_Game(LogType.Log_Other, 0, "大能量机关{0}正在激活", parent.userID);
        NotifyRuneStateChange((int)EnergyRuneConfig.RuneState.Activating);
    }

    private void InitLogicState()
    {
        parent.ResetActiveTime();//每次激活，重置激活用时
        curtime = 0;

        enery_set_logo_r_light energyLightColor = new enery_set_logo_r_light();
        if (parent.userID == RuneFixUserID.RedBigRune)
        {
            energyLightColor.iconR_color = EnergyRune_LightColor.Orange;
            Shell.LogInfo_Game(LogType.Log_Other, 0, "能量机关{0}橘色", parent.userID);
        }
        else if (parent.userID == RuneFixUserID.BlueBigRune)
        {
            energyLightColor.iconR_color = EnergyRune_LightColor.Cyan;
            Shell.LogInfo_Game(LogType.Log_Other, 0, "能量机关{0}青色", parent.userID);
        }
        PostUDPReliableProto(ProtoDef.Energy2019LogoRGB, energyLightColor, parent.userID);
        ResetLogicState();
        m_lightedLoop.Clear();

        int firstShittedID = SelectNextOrderRandomly();
        ActiveOneArm(firstShittedID);
    }

    /// <summary>
    /// 重置机关输出
    /// </summary>
    private void ResetLogicState()
    {
        parent.SetAndSendEnergyLight(EnergyRune_LightColor.Black, EnergyRune_LightColor.Black, 0, 0, 255);
        parent.round = 0;  //清零激活轮次
    }

    /// <summary>
    /// 根据m_lightOrderLoop中的元素下标，初次为从0随机抽取且下标不重复，当元素为正整数n时，代表随机抽取的过程的正整数迭代数。
    /// 这里，n=下标+1
    /// </summary>
    private int SelectNextOrderRandomly()
    {
        Random random = new Random();
        // Draws uniformly from the unpicked prefix and swaps the pick to the end of that prefix.
        // For example, from [0,1,2,3,4] with index 1, arm 1 is picked and the array becomes
        // [0,4,2,3,1]. A new sequence starts from whatever order the array was left in and still
        // draws from all five slots.
        int roundNum = m_lightOrderLoop.Length - m_lightedLoop.Count;//从之前未随机的序列中，重新随机抽序号
        int indexInLoop = random.Next(0, roundNum);
        byte picked = m_lightOrderLoop[indexInLoop];

        // 记录本次抽取的序号
        m_lightedLoop.Add(picked);

        //轮询数组交换元素位置（例如第一次抽中3，则3&4交换，下次抽序号只能在[0,1,2,4]，且下一轮随机的数字序列为[0,1,2,4,3],用上一个交换后的3,来表示被抽中过，当大于等于length时，表明本轮抽完）
        byte temp = m_lightOrderLoop[roundNum - 1];
        m_lightOrderLoop[roundNum - 1] = m_lightOrderLoop[indexInLoop];
        m_lightOrderLoop[indexInLoop] = temp;

        Shell.LogSuc_Game(LogType.Log_Env, 0, "大能量机关{0}点灯抽中序号:{1}", parent.userID, picked);

        return picked;
    }

    /// <summary>
    /// 灯效序列中，第一个ID 为默认值
    /// 第二轮开始，取集合中的最后一个
    /// 随机选取下一个
    /// </summary>
    private void ActiveOneArm(int armorid)
    {
        // Effect 2 marks the arm as the one waiting to be hit; LightOneArm uses effect 1 to show
        // it as hit.
        if (parent.userID == RuneFixUserID.RedBigRune)
        {
            parent.SetAndSendEnergyLight(EnergyRune_LightColor.Red, EnergyRune_LightColor.Orange, 2, 0, (byte)armorid);
        }
        else if (parent.userID == RuneFixUserID.BlueBigRune)
        {
            parent.SetAndSendEnergyLight(EnergyRune_LightColor.Blue, EnergyRune_LightColor.Cyan, 2, 0, (byte)armorid);
        }
    }

    /// <summary>
    /// 点亮装甲
    /// </summary>
    /// <param name="armorid"></param>
    private void LightOneArm(int armorid)
    {
        if (parent.userID == RuneFixUserID.RedBigRune)
        {
            parent.SetAndSendEnergyLight(EnergyRune_LightColor.Red, EnergyRune_LightColor.Orange, 1, 0, (byte)armorid);
        }
        else if (parent.userID == RuneFixUserID.BlueBigRune)
        {
            parent.SetAndSendEnergyLight(EnergyRune_LightColor.Blue, EnergyRune_LightColor.Cyan, 1, 0, (byte)armorid);
        }
    }

    /// <summary>
    /// 被角色击中，携带记录的击中装甲ID
    /// </summary>
    public override void OnHit(byte armorId, UInt16 hitType)
    {
        // The target is the last pick, so the list must not be empty; InitLogicState and Update
        // each add a pick right after clearing it.
        int nextID = m_lightedLoop[m_lightedLoop.Count - 1];//获取最近一次被抽中的序号
        if (armorId == nextID)
        {
            Shell.LogSuc_Game(LogType.Log_Other, 0, "能量机关[{0}]受击,击中装甲ID[{1}]", parent.userID, armorId);
            parent.round += 1;//激活轮次加1
            if (parent.round == 1)
            {
                if (parent.startTime == 0)
                {//如果一轮激活刚开始，确定该时间为开始时间
                    parent.startTime = m_data.passTime;
                }
            }

            LightOneArm(armorId);

            // The fifth correct hit brings Count to 5 and ends the sequence. Otherwise curtime
            // restarts, so the player gets a full fixInterval for the next arm.
            if (m_lightedLoop.Count >= m_lightOrderLoop.Length)
            {//激活集合 满了
                parent.SetRuneArmorLight(parent.LogicLightArr);//让上次最后点亮的常亮
                parent.SetStateById((int)EnergyRuneConfig.RuneState.Achieved);
            }
            else
            {
                int nextShittedID = SelectNextOrderRandomly();
                ActiveOneArm(nextShittedID);
                curtime = 0;
            }

        }
        else
        {//未击中对应装甲
            // A wrong arm restarts from scratch: round goes back to 0, all arms go dark, and a new
            // first arm is picked.
            InitLogicState();
            Shell.LogInfo_Game(LogType.Log_Other, 0, "能量机关[{0}]未击中,目标装甲ID[{1}], 击中装甲ID[{2}]", parent.userID, nextID, armorId);
        }
    }

    /// <summary>
    /// 更新当前激活轮次预留时间
    /// 如果完成当前轮次，直接刷新新的轮次
    /// 针对整体激活耗时的间隔判定，会在被激活的判断处实现
    /// </summary>
    public override void Update()
    {
        curtime += GameService.deltaTime;
        // Subtracting keeps any overshoot; the timer measures time since the last correct hit or
        // restart.
        if (curtime >= fixInterval)
        {
            curtime -= fixInterval;
            ResetLogicState();
            m_lightedLoop.Clear();
            int firstShittedID = SelectNextOrderRandomly();
            ActiveOneArm(firstShittedID);
        }
        CheckLeaveRFID();
    }

    /// <summary>
    /// 在激活过程中检测，如果小资源岛丢失，处于激活状态后，强制归为失效态
    /// </summary>
    private void CheckLeaveRFID()
    {
        // This runs after the timer check each frame, so a lost RFID flag leaves this state even
        // if the sequence was just restarted.
        if (parent.bRFIDInActive)
            return;
        parent.SetStateById((byte)EnergyRuneConfig.RuneState.Recovering);
    }


    /// <summary>
    /// round is cleared on any exit from this state, including the switch to Achieved.
    /// </summary>
    public override void OnDestroy()
    {
        parent.round = 0;//清零激活轮次
    }
}
