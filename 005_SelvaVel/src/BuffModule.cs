/// <summary>
/// Stores the owning Robot passed to the constructor and defines no other behavior.
/// </summary>
public class BuffModule : GameServiceObject
{
    private Robot m_robot; //父亲结构	
    public BuffModule(Robot robot)
    {
        m_robot = robot;
    }
}
