/// <summary>
/// Event under GameStateChange holding an int state and a user id.
/// </summary>
public class GameStateChangeEvent : BaseEvent
{
    public int state;

    public GameStateChangeEvent(int _userid) : base(EventDef.GameStateChange, _userid)
    {

    }
}
