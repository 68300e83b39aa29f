/*
 * Base for the per-rune logic states: each instance holds its owning EnergyRune and the
 * DataManager singleton, records its state ID in logicState, and lets subclasses override OnHit
 * and the inherited update hooks.
 */
using System;


public class BaseEnergyRuneState : GameServiceObject
{
    public EnergyRune parent;
    public DataManager m_data;
    /// <summary>
    /// Subclasses set this in their constructors to the RuneState ID they represent.
    /// </summary>
    public byte logicState = 0;

    /// <summary>
    /// 小能量机关状态id, 与EnergyRune.SetStateById一致
    /// </summary>
    public enum LogicState
    {
        LS_ENTER = EnergyRuneConfig.RuneState.SmallRecovered,       // 可激活
        LS_ACTIVITING = EnergyRuneConfig.RuneState.SmallActivating,
        LS_ACHIEVED = EnergyRuneConfig.RuneState.SmallAchieved,
        LS_DISABLED = EnergyRuneConfig.RuneState.SmallDisable,
    }

    /// <summary>
    /// 灯臂灯效 (energy_light.effect): 0 灭, 1 击中后点亮, 2 待击打 (同EnergyRuneActivating)
    /// </summary>
    public enum LightState
    {
        Dark = 0,
        BrightAndTwinkle = 1,
        BrightAndRepeat = 2,
        DarkAndTwinkle = 3,   // 激活后, ext_var 为进度
        XFlash3b = 4,         // 渐暗, ext_var 为亮度
    }
    public BaseEnergyRuneState(EnergyRune _parent)
    {
        parent = _parent;
        m_data = DataManager.Instance;
    }

    /// <summary>
    /// Broadcasts the rune's user ID and its new state to all clients, with both values truncated
    /// to a byte.
    /// </summary>
    public void NotifyRuneStateChange(int runeState)
    {
        RuneNotify data = new RuneNotify();
        data.runeId = (byte)parent.userID;
        data.state = (byte)runeState;
        PostProto(ProtoDef.RuneNotify, data, UserID.CLIENTS_ALL);
    }

    /// <summary>
    /// 当接收受击消息
    /// 处理自身逻辑
    /// </summary>
    public virtual void OnHit(byte armorId, UInt16 hitType)
    {

    }
}
