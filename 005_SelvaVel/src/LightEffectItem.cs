/// <summary>
///单个机器人的灯光效果
///兼用检查器，便于程序debug
/// </summary>
public class LightEffectItem :GameServiceObject
{
    /// <summary>
    /// Used as the index into DataManager robots and for the team lookup; it is set only through
    /// RobotID.
    /// </summary>
    private int m_robotUserid = 0;

    // 显式使用状态机mask
    private uint m_lightMask=0;

    /// <summary>
    /// Cached in Start and null until then.
    /// </summary>
    private DataManager m_data =null;

    //光效cnt统计
    private int m_defendBuffCnt =0;
    /// <summary>
    /// These are counters, not flags: each add is +1 and each remove is -1, so overlapping sources
    /// keep the light on until all of them are removed. Defence and cooling share one bit.
    /// </summary>
    private int m_coolingBuffCnt = 0;
    private int m_attackBuffLv1Cnt = 0;
    private int m_attackBuffLv2Cnt = 0;

    /// <summary>
    /// Single on/off states: a later set overwrites the value, and nothing is counted.
    /// </summary>
    private bool m_restoreSapperHpBuffCnt;
    private bool m_restoreHpBuffCnt;
    private bool m_baseInventedShield;
    private bool m_outpostAlive;
    /// <summary>
    /// Normal death, death from a server penalty, reliving and invincibility after revival each map
    /// to their own bit in FitEffectToMask.
    /// </summary>
    private bool m_bDeathNormal;
    private bool m_bDeathByServer;
    private bool m_bReliving;
    private bool m_bResurgencedAndInvincible;
    /// <summary>
    /// Counted like the buffs, so overlapping warnings need the same number of removals.
    /// </summary>
    public int m_warning=0;
    /// <summary>
    /// Public so other code can read it; it changes through the FirstBlood case of the setter or
    /// the clear method.
    /// </summary>
    public bool m_firstBlood = false;

    /// <summary>
    /// Write-only; LightEffectManager sets it right after creating the item.
    /// </summary>
    public int RobotID
    {
        set { m_robotUserid = value;}
    }
    public LightEffectItem()
    {
    }

    /// <summary>
    /// Start must run before Update, which reads m_data.
    /// </summary>
    public override void Start()
    {
        m_data = DataManager.Instance;
    }
    /// <summary>
    /// Copies the local mask into the shared robot data whenever the two differ, so this item's
    /// mask replaces whatever the data layer holds for its robot.
    /// </summary>
    public override void Update()
    {
        //重置光效
        if (m_data.progress ==GameProgressType.BATTLE)
        {
            // During battle, the outpost bit follows the team outpost's current hp directly
            // without touching m_outpostAlive, and the next FitEffectToMask sets the bit from that
            // field again. Team ids other than 1 and 2 skip this step.
            if(RobotManager.GetTeamId(m_robotUserid)==1)
            {
                SetBitInUInt16(lightEffect_t.LIGHTEFFECT_OUTPOST_ALIVE, m_data.robots[RobotManager.RedOutPostRobotId].curhp != 0);
            }
            else if(RobotManager.GetTeamId(m_robotUserid)==2)
            {
                SetBitInUInt16(lightEffect_t.LIGHTEFFECT_OUTPOST_ALIVE, m_data.robots[RobotManager.BlueOutPostRobotId].curhp != 0);
            }

            if (m_data.robots[m_robotUserid].lightEffectMask != m_lightMask)
            {
                //数据层做减法重置，避免被覆盖
                m_data.robots[m_robotUserid].lightEffectMask = m_lightMask;
            }
        }
        else
        {
            //设置前哨站存活为false
            if(RobotManager.GetTeamId(m_robotUserid) ==1)
            {
                // Outside battle, the outpost bit is forced off for both teams.
                SetBitInUInt16(lightEffect_t.LIGHTEFFECT_OUTPOST_ALIVE, false);
            }
            else if(RobotManager.GetTeamId(m_robotUserid) ==2)
            {
                SetBitInUInt16(lightEffect_t.LIGHTEFFECT_OUTPOST_ALIVE, false);
            }

            //数据层减法重置
            if (m_data.robots[m_robotUserid].lightEffectMask != m_lightMask)
            {
                //数据层做减法重置，避免被覆盖
                m_data.robots[m_robotUserid].lightEffectMask = m_lightMask;
            }
        }
    }
    /// <summary>
    /// 光效设置
    /// </summary>
    /// <param name="_whitchLightEffe"></param>
    /// <param name="_bAddOrRm"></param>
    public void LightEffetSetter(LightEffetEnum _whitchLightEffe, bool _bAddOrRm)
    {
        //true 正1反-1
        int i = 1;
        // For counters, true adds one and false subtracts one; for the flag cases, the bool is
        // stored as it is.
        if (!_bAddOrRm) i = -1;

        // Unknown values fall to default and change nothing, but the mask is still rebuilt.
        switch (_whitchLightEffe)
        {
            case LightEffetEnum.Defendence://防御保护
                {
                    // For example, two Defendence adds followed by one remove leaves the count at
                    // 1, so the defence bit stays lit.
                    m_defendBuffCnt += i;
                    break;
                }
            case LightEffetEnum.Cooling:
                {
                    m_coolingBuffCnt += i;
                    break;
                }
            case LightEffetEnum.AttackLv1:
                {
                    m_attackBuffLv1Cnt += i;
                    break;
                }
            case LightEffetEnum.AttackLv2:
                {
                    m_attackBuffLv2Cnt += i;
                    break;
                }
            case LightEffetEnum.Restore:
                {
                    // Restore and the other flag effects are not counted, so one false turns them
                    // off even after two trues.
                    m_restoreHpBuffCnt = _bAddOrRm;
                    break;
                }
            case LightEffetEnum.SapperSelfRestore:
                {
                    m_restoreSapperHpBuffCnt = _bAddOrRm;
                    break;
                }
            case LightEffetEnum.DeathAlready://机器人死亡
                {
                    m_bDeathNormal = _bAddOrRm;
                    break;
                }
            case LightEffetEnum.DeathByServer://服务惩罚导致死亡
                {
                    m_bDeathByServer = _bAddOrRm;
                    break;
                }
            case LightEffetEnum.RtReliving://出场复活
                {
                    m_bReliving = _bAddOrRm;
                    break;
                }
            case LightEffetEnum.ResurgeInVincible://复活无敌
                {
                    m_bResurgencedAndInvincible = _bAddOrRm;
                    break;
                }

            case LightEffetEnum.Warning:
                {
                    m_warning += i;
                    break;
                }
            case LightEffetEnum.FirstBlood:
                {
                    m_firstBlood = _bAddOrRm;
                    break;
                }

            case LightEffetEnum.BaseInventedShield://基地无敌光效
                {
                    m_baseInventedShield = _bAddOrRm;
                    break;
                }
            case LightEffetEnum.OutpostAlive:
                {
                    m_outpostAlive = _bAddOrRm;
                    break;
                }
            default:
                break;
        }


        // Rebuilds every bit from the fields, so a bit set directly earlier, such as the outpost
        // bit from Update, is replaced by the field's value.
        FitEffectToMask();
    }

    /// <summary>
    /// Sets a counter to zero or turns a flag off regardless of its count, then rebuilds the mask;
    /// for example, a Warning count of 3 goes straight to 0.
    /// </summary>
    public void LightEffetClear(LightEffetEnum _whitchLightEffe)
    {
        switch (_whitchLightEffe)
        {
            //防御
            case LightEffetEnum.Defendence:
                {
                    m_defendBuffCnt = 0;
                    break;
                }
            //冷却
            case LightEffetEnum.Cooling:
                {
                    m_coolingBuffCnt = 0;
                    break;
                }
            case LightEffetEnum.AttackLv1:
                {
                    m_attackBuffLv1Cnt = 0;
                    break;
                }
            case LightEffetEnum.AttackLv2:
                {
                    m_attackBuffLv2Cnt = 0;
                    break;
                }
            case LightEffetEnum.Restore:
                {
                    m_restoreHpBuffCnt = false;
                    break;
                }
            case LightEffetEnum.SapperSelfRestore:
                {
                    m_restoreSapperHpBuffCnt = false;
                    break;
                }
            case LightEffetEnum.DeathAlready:
                {
                    m_bDeathNormal = false;
                    break;
                }
            case LightEffetEnum.DeathByServer:
                {
                    m_bDeathByServer = false;
                    break;
                }
            case LightEffetEnum.RtReliving:
                {
                    m_bReliving = false;
                    break;
                }
            case LightEffetEnum.ResurgeInVincible:
                {
                    m_bResurgencedAndInvincible = false;
                    break;
                }
            case LightEffetEnum.Warning:
                {
                    m_warning = 0;
                    break;
                }
            case LightEffetEnum.FirstBlood:
                {
                    m_firstBlood = false;
                    break;
                }

            //基地无敌增益符
            case LightEffetEnum.BaseInventedShield:
                {
                    m_baseInventedShield = false;
                    break;
                }

            //基地存活
            case LightEffetEnum.OutpostAlive:
                {
                    m_outpostAlive = false;
                    break;
                }

            default:
                break;
        }

        FitEffectToMask();
    }

    public void FitEffectToMask()
    {
        // Lit when either the defence counter or the cooling counter is nonzero; for example,
        // defence 0 and cooling 2 keeps it on.
        if ((m_defendBuffCnt == 0) && (m_coolingBuffCnt == 0))
            SetBitInUInt16(lightEffect_t.LIGHTEFFECT_DEFENCE_BUFF, false);
        else
            SetBitInUInt16(lightEffect_t.LIGHTEFFECT_DEFENCE_BUFF, true);

        SetBitInUInt16(lightEffect_t.LIGHTEFFECT_ATTACK_BUFF1, m_attackBuffLv1Cnt != 0);
        SetBitInUInt16(lightEffect_t.LIGHTEFFECT_ATTACK_BUFF2, m_attackBuffLv2Cnt != 0);
        // Either restore source lights the same bit.
        SetBitInUInt16(lightEffect_t.LIGHTEFFECT_BEGAIN_BUFF, m_restoreHpBuffCnt || m_restoreSapperHpBuffCnt);
        SetBitInUInt16(lightEffect_t.LIGHTEFFECT_ROBOT_DEAD, m_bDeathNormal);

        SetBitInUInt16(lightEffect_t.LIGHTEFFECT_ROBOT_PUNISH_DEAD, m_bDeathByServer);
        SetBitInUInt16(lightEffect_t.LIGHTEFFECT_ROBOT_REGAINNING, m_bReliving);
        SetBitInUInt16(lightEffect_t.LIGHTEFFECT_GOD_MODE, m_bResurgencedAndInvincible);
        SetBitInUInt16(lightEffect_t.LIGHTEFFECT_ROBOT_WARNING, m_warning != 0);

        // LightEffectManager sets FirstBlood whenever progress changes, on when entering 5 and off
        // otherwise.
        SetBitInUInt16(lightEffect_t.LIGHTEFFECT_FIRST_BLOOD, m_firstBlood);

        SetBitInUInt16(lightEffect_t.LIGHTEFFECT_BASE_INVENTED_SHIELD, m_baseInventedShield);
        SetBitInUInt16(lightEffect_t.LIGHTEFFECT_OUTPOST_ALIVE, m_outpostAlive);
    }

    /// <summary>
    /// Sets or clears the given bit in m_lightMask; for example, clearing bit value 4 from mask 7
    /// leaves 3.
    /// </summary>
    private void SetBitInUInt16(lightEffect_t _EffectbitCtrl, bool status)
    {
        if (status)
        {
            // The mask is 32-bit, and each lightEffect_t value is used as its own bit pattern.
            m_lightMask |= (uint)_EffectbitCtrl;
        }
        else
        {
            m_lightMask &= ~(uint)_EffectbitCtrl;
        }
    }

    /// <summary>
    ///清除状态机效果
    /// </summary>
    public void ClearAllLightEffect()
    {
        //将各种效果都重置为0
        m_defendBuffCnt = 0;
        m_coolingBuffCnt = 0;
        m_attackBuffLv1Cnt = 0;
        m_attackBuffLv2Cnt = 0;
        m_restoreSapperHpBuffCnt = false;
        m_restoreHpBuffCnt = false;
        m_baseInventedShield = false;
        m_outpostAlive = false;
        m_bDeathNormal = false;
        m_bDeathByServer = false;
        m_bReliving = false;
        m_bResurgencedAndInvincible = false;
        m_warning = 0;
        m_firstBlood = false;
        // The mask is set to zero directly rather than rebuilt, which matches the fields that were
        // all just cleared; the data-layer copy catches up on the next Update.
        m_lightMask = 0;
    }

    /// <summary>
    /// Updates both the field and the bit, so a later FitEffectToMask keeps the same value.
    /// </summary>
    public void SetOutpostAlive(bool isalive)
    {
        m_outpostAlive = isalive;
        SetBitInUInt16(lightEffect_t.LIGHTEFFECT_OUTPOST_ALIVE, m_outpostAlive);
    }
}
