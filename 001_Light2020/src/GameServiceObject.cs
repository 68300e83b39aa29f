/// <summary>
/// 游戏会话对象，一个会话有多个对象
/// </summary>
public class GameServiceObject : ServiceObject
{
    /// <summary>
    /// Fixes the service id to ServiceID.Game for every subclass, such as LEDManager.
    /// </summary>
    public GameServiceObject()
        : base(ServiceID.Game)
    {

    }
}
