/// <summary>
/// Base of the progress phases, binding each to the GameProgress singleton and the shared
/// DataManager at construction.
/// </summary>
public class ProgressBaseState: GameServiceObject
{
    public GameProgress m_parent;
    public DataManager m_data;
    
    public ProgressBaseState()
    {
        m_parent = GameProgress.Instance;
        m_data = DataManager.Instance;
    }


}
