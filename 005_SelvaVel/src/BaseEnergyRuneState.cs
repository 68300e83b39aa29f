using System;


/// <summary>
/// Each state sets logicState in its constructor; EnergyRune reads it for sync packets and state
/// checks.
/// </summary>
public class BaseEnergyRuneState : GameServiceObject
{
    public EnergyRune parent;
    public DataManager m_data;
    public byte logicState = 0;
    public BaseEnergyRuneState(EnergyRune _parent)
    {
        parent = _parent;
        m_data = DataManager.Instance;
    }

    /// <summary>
    /// Every change is sent to id 195, the same target AirportSync uses.
    /// </summary>
    public void NotifyRuneStateChange(int runeState)
    {
        RuneNotify data = new RuneNotify();
        data.runeId = (byte)parent.userID;
        data.state = (byte)runeState;
        PostProto(ProtoDef.RuneNotify, data, 195);
    }

    /// <summary>
    /// 当接收受击消息
    /// 处理自身逻辑
    /// </summary>
    public virtual void OnHit(byte armorId, UInt16 hitType)
    {

    }
}
