/// <summary>
/// Base for the win-rule strategies. Each subclass overrides ExcCalculateGameResult to write the
/// outcome into the shared DataManager instance. The base method does nothing.
/// </summary>
public abstract class BaseResultCondition
{
    protected DataManager m_data;

    private RobotManager m_robotMgr;

    public BaseResultCondition()
    {
        m_data = DataManager.Instance;
        m_robotMgr = RobotManager.Instance;
    }

    public virtual void ExcCalculateGameResult()
    {

    }
}
