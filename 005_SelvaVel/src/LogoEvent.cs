//T 上传LOGO
public class LogoEvent : BaseEvent
{
    public int teamId;
    /// <summary>
    /// Logo image bytes uploaded for teamId, held as given.
    /// </summary>
    public byte[] logoData;

    public LogoEvent()
        : base(EventDef.LogoEvent)
    {
    }
}
