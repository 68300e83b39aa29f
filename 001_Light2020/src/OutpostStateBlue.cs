/// <summary>
/// Outpost state with logic state 5 that sends pure blue, 0, 0, 255, again on every Update.
/// </summary>
public class OutpostStateBlue : OutpostBaseState
{
    public OutpostStateBlue(Outpost _parent) : base(_parent)
    {
        logicState = 5;
        logicStateName = "蓝";
    }

    /// <summary>
    /// 更新
    /// </summary>
    public override void Update()
    {
        m_parent.SetRGB(0, 0, 255);
    }
}
