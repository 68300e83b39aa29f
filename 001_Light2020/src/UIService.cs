/// <summary>
/// UI服务core
/// </summary>
public class UIService : BaseService
{
    UIManager m_gameMgr;

    public UIService()
        : base(ServiceID.UI)
    {

    }

    /// <summary>
    /// Creates the UIManager singleton when ServiceManager.Init initialises the services.
    /// </summary>
    public override void Init()
    {
        m_gameMgr = UIManager.Instance;
    }
}
