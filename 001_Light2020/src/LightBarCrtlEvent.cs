/// <summary>
/// Holds the event payloads for light-bar control. Each class passes its own EventDef code to
/// BaseEvent and carries a cmd, addressed by team and id, by id alone, or by team and area.
/// </summary>
public class LightBarCrtlEvent : BaseEvent
{
    public int teamid;
    public int id;
    public int cmd;

    public LightBarCrtlEvent() : base(EventDef.LedBarCtrl)
    {

    }
}

public class LightBarCrtlEventByIndex : BaseEvent
{
    public int id;
    public int cmd;

    public LightBarCrtlEventByIndex() : base(EventDef.LedBarCtrlByIndex)
    {

    }
}

public class AreaLightCrtlEvent : BaseEvent
{
    public int teamid;
    public int area_id;
    public int cmd;

    public AreaLightCrtlEvent() : base(EventDef.AreaLedBarCtrl)
    {

    }
}
