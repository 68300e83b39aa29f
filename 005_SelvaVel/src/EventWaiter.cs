/// <summary>
/// 网关会话的等待对象(GateSession.wait), 没有成员
/// </summary>
public class EventWaiter
{
}
