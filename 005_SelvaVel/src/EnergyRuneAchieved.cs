/*
 * Achieved state of a big energy rune. On entry it credits the owning team and one robot,
 * announces the win, lights all five arms, disables the opposing big rune and stops rotation.
 * Update then fades the arm lights from 1000 toward 0 between 3 and 45 seconds, resending at
 * protoInterval. Once fixRemainTime has passed, it freezes both big runes on every frame.
 */
using System;


/// <summary>
/// 大能量机关被激活后的状态
/// </summary>
public class EnergyRuneAchieved : BaseEnergyRuneState
{
    private float curtime;
    private float lightTime;

    private float fixRemainTime = AttackRuneConfig.BigRuneEffectRemainTime;
    private float protoInterval = AttackRuneConfig.BigSendProtoInterval;
    private int twinkleFrequency = AttackRuneConfig.BigScintillationFrequency;
    private int percent = AttackRuneConfig.BigScintillationPercent;

    public EnergyRuneAchieved(EnergyRune _parent) : base(_parent)
    {
        logicState = EnergyRuneConfig.RuneState.Achieved;

        InitLogicState();
        Shell.LogInfo_Game(LogType.Log_Other, 0, "Team {0} 获得 大能量机关 {1}", parent.belongToTeamID, parent.userID);
        AttackAchievedEvent ev = new AttackAchievedEvent();
        ev.teamID = (byte)parent.belongToTeamID;
        ev.runeType = 1;
        SendEvent(ev);
        NotifyRuneStateChange((int)EnergyRuneConfig.RuneState.Achieved);

        // Team IDs are 1-based, so team 1 updates teamInfo[0] and team 2 updates teamInfo[1].
        m_data.teamInfo[parent.belongToTeamID - 1].bigRuneCount++;

        if (parent.belongToTeamID == 1)
        {
            int k = 0;
            // The scan keeps the last true index among the first 20 entries, so if entries 3 and 7
            // are both set, robot 7 is credited. Index 0 doubles as "no owner", so nothing is
            // credited when only entry 0 is set or none is.
            for (int i = 0; i < 20; i++)
            {
                if (RFIDManager2020.Instance.RedEnergyLocMgr.ownerIdArray[i] == true)
                {
                    k = i;
                }
            }

            if (k != 0 && RobotManager.Instance.robots[k] != null)
            {
                RobotManager.Instance.robots[k].m_rdata.big_rune++;
            }
        }
        else if (parent.belongToTeamID == 2)
        {
            int k = 0;
            for (int i = 0; i < 20; i++)
            {
                if (RFIDManager2020.Instance.BlueEnergyLocMgr.ownerIdArray[i] == true)
                {
                    k = i;
                }
            }

            if (k != 0 && RobotManager.Instance.robots[k] != null)
            {
                RobotManager.Instance.robots[k].m_rdata.big_rune++;
            }
        }
    }

    private void InitLogicState()
    {

        parent.ResetActiveTime();  //将激活计时清零
        //点亮5个装甲
        if (parent.userID == RuneFixUserID.RedBigRune)
        {
            enery_set_logo_r_light energyLightColor = new enery_set_logo_r_light();
            energyLightColor.iconR_color = EnergyRune_LightColor.Orange;
            PostUDPReliableProto(ProtoDef.Energy2019LogoRGB, energyLightColor, parent.userID);
            // Armor argument 255 is also what the other states pass when clearing every arm, so
            // this effect targets the whole rune rather than a single arm.
            parent.SetAndSendEnergyLight(EnergyRune_LightColor.Red, EnergyRune_LightColor.Orange,
               5, (UInt16)percent, 255);
            EnvManager.Instance.AttackEnergyRune2.SetStateById((int)EnergyRuneConfig.RuneState.Disable);  //设置发光目标的另一个大能量机关状态为不可激活
            parent.LogicRotateMod = EnergyRuneConfig.RotateState.Stop;  //该机关状态切换不受状态分组管理
            parent.SetRuneRotate(parent.LogicRotateMod);
        }
        else if (parent.userID == RuneFixUserID.BlueBigRune)
        {
            enery_set_logo_r_light energyLightColor = new enery_set_logo_r_light();
            energyLightColor.iconR_color = EnergyRune_LightColor.Cyan;
            PostUDPReliableProto(ProtoDef.Energy2019LogoRGB, energyLightColor, parent.userID);
            parent.SetAndSendEnergyLight(EnergyRune_LightColor.Blue, EnergyRune_LightColor.Cyan, 5,
                (UInt16)percent, 255);
            EnvManager.Instance.AttackEnergyRune1.SetStateById((int)EnergyRuneConfig.RuneState.Disable);
            parent.LogicRotateMod = EnergyRuneConfig.RotateState.Stop;
            parent.SetRuneRotate(parent.LogicRotateMod);
        }

        // startTime is non-zero only if a correct hit in the activating state recorded it;
        // activateUseTime is then the game time elapsed since that hit.
        if (parent.startTime != 0)
        {
            parent.activateUseTime = m_data.passTime - parent.startTime;  //激活用时
        }
    }

    public override void Update()
    {
        curtime += GameService.deltaTime;
        lightTime += GameService.deltaTime;
        //维持灯光亮1000-0 并且每隔协议时间刷新一次
        if (curtime >= 3f && curtime <= 45f && lightTime >= protoInterval)
        {
            // Subtracting rather than zeroing keeps the average resend period at protoInterval
            // even when a frame overshoots it.
            lightTime -= protoInterval;
            // Brightness falls linearly by 1000/45 per second from 1000 at 3 s. At 24 s it is 1000
            // − 22.22 × 21 ≈ 533, and at 45 s about 66, after which no more fade frames are sent.
            LightEffect(4, (UInt16)(1000f - (1000f / 45f) * (curtime - 3f)));
        }
        // This stays true on every later frame, so both SetBigEnergyFreeze calls repeat on each
        // update until the state is left.
        if (curtime > fixRemainTime)
        {
            EnvManager.Instance.AttackEnergyRune1.SetBigEnergyFreeze();
            EnvManager.Instance.AttackEnergyRune2.SetBigEnergyFreeze();
        }
    }

    /// <summary>
    /// Colours follow the rune's side; a parent that is neither big rune sends nothing.
    /// </summary>
    private void LightEffect(byte type, UInt16 value)
    {
        if (parent.userID == RuneFixUserID.RedBigRune)
        {
            parent.SetAndSendEnergyLight(EnergyRune_LightColor.Red, EnergyRune_LightColor.Orange, type, value, 255);
        }
        else if (parent.userID == RuneFixUserID.BlueBigRune)
        {
            parent.SetAndSendEnergyLight(EnergyRune_LightColor.Blue, EnergyRune_LightColor.Cyan, type, value, 255);
        }
    }
}
