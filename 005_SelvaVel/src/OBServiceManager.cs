/// <summary>
/// Lazily created singleton that starts the HTTP handler's preheat in Start. Once a
/// PreheatEndNofity event arrives, it initialises the handler and posts a fresh
/// PreheatEndNotifyEvent to m_svcArr[2], addressed to the Game service.
/// </summary>
internal class OBServiceManager : OBServiceObject
{
  private static OBServiceManager m_instance = null;
  public static OBServiceManager Instance
  {
    get
    {
      if (m_instance == null)
      {
        m_instance = new OBServiceManager();
      }
      return m_instance;
    }
  }
  public HttpHandler m_httpHandler = null;

  private OBServiceManager()
  {
    AddEvent(EventDef.PreheatEndNofity, OnHTTPHandlerPreheatEnd);
  }
  private void OnHTTPHandlerPreheatEnd(PreheatEndNotifyEvent obj)
  {
    Shell.LogSuc_Game(LogType.Log_GameProc, 0, "HTTP 预热结束, 开始初始化网管服HTTP Handler");
    m_httpHandler.InitHttpHandler();

    PreheatEndNotifyEvent ev = new PreheatEndNotifyEvent();
    ServiceManager.Instance.m_svcArr[2].PostEvent(ServiceID.Game, ev);
  }

  public override void Start()
  {
    m_httpHandler = new HttpHandler();
    m_httpHandler.ManualPreheat();
  }
}
