/// <summary>
/// Event payloads for the BaseEvent system. Each constructor hands its EventDef id to the base,
/// plus the user id for robot-bound events. RobotBeAttackEvent, BuffEvent, WeaponFireEvent and
/// IslandEnergyUpdateEvent take their data as constructor arguments. IOCtrTriggerEvent, SwitchEvent
/// and MissileHitEvent leave their public fields for the sender to set after construction, and
/// IslandEnergyUpdateEvent and IOCtrTriggerEvent pass no user id.
/// </summary>
public class RobotBeAttackEvent : BaseEvent
{
    public int hittype;
    public int hitVal;

    public RobotBeAttackEvent(int _userid, int _hittype, int _hitVal)
        : base(EventDef.RobotBeAttack, _userid)
    {
        hittype = _hittype;
        hitVal = _hitVal;
    }
}

public class BuffEvent : BaseEvent
{
    public int eventType;
    public string buffkey;
    public BuffEvent(int _userid, int _eventType, string _buffkey) : base(EventDef.BuffEvent, _userid)
    {
        eventType = _eventType;
        buffkey = _buffkey;
    }
}

//T 枪口激活
public class WeaponFireEvent : BaseEvent
{
    /// <summary>
    /// This request is untyped, so handlers must cast it back to whatever type the sender stored.
    /// </summary>
    public object req;
    public WeaponFireEvent(int _userid, object _req) : base(EventDef.WeaponFireEvent, _userid)
    {
       req = _req ;
    }

}

public class IslandEnergyUpdateEvent : BaseEvent
{
    public TeamID teamid;
    public float value;
    public IslandEnergyUpdateEvent(TeamID _teamid,float _value): base(EventDef.IslandEnergyUpdate )
    {
        teamid = _teamid;
        value = _value;
    }
}

public class IOCtrTriggerEvent : BaseEvent
{
    public int robotID;
    public byte dpNum;
    public byte ioNum;
    public byte beforeVal;
    public byte afterVal;
    public float triggerTime;
    public IOCtrTriggerEvent(): base(EventDef.IOCtrTriggerEvent)
    {
    }
}

public class SwitchEvent : BaseEvent
{
    public byte moduleID;
    public byte dpID;
    public byte ioID;
    public float time;
    public SwitchEvent(int _userid) : base(EventDef.SwitchEvent, _userid)
    {
    }
}

public class MissileHitEvent : BaseEvent
{
    public int HitRobotID;
    public int Damage;
    public int IsValid;
    public MissileHitEvent(int _userid) : base(EventDef.MissileHitEvent, _userid)
    {

    }
}
