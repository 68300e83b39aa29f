/// <summary>
/// Event carrying a post type, its url and an integer post result.
/// </summary>
public class GameSystemPostResultEvent : BaseEvent {
    public int type;
    public string url;
    public int postresult;

    public GameSystemPostResultEvent() : base(EventDef.GameSystermPostResultEvent) {
    }
}
