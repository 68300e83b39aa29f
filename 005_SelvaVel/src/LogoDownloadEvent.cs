/// <summary>
/// Event under DownloadEvent carrying a url and the team id it is for.
/// </summary>
public class LogoDownloadEvent : BaseEvent {
    public string url;
    public int teamId;

    public LogoDownloadEvent() : base(EventDef.DownloadEvent) {
    }
}
