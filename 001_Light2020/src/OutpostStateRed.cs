/// <summary>
/// Outpost state with logic state 4 that sends pure red, 255, 0, 0, again on every Update.
/// </summary>
public class OutpostStateRed : OutpostBaseState
{
    public OutpostStateRed(Outpost _parent) : base(_parent)
    {
        logicState = 4;
        logicStateName = "红";
    }

    /// <summary>
    /// 更新
    /// </summary>
    public override void Update()
    {
        m_parent.SetRGB(255, 0, 0);
    }
}
