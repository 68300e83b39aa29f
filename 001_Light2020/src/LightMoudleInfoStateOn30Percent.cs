/// <summary>
/// Light-module state with code 16 that passes 0.3f to the parent's GetTurnOnColor and sets that
/// colour once, in the constructor.
/// </summary>
public class LightMoudleInfoStateOn30Percent : LightMoudleInfoBaseState
{
    public LightMoudleInfoStateOn30Percent(LightMoudleInfo _parent) : base(_parent)
    {
        state = 16;
        LedBarManager.Instance.SetColorByIndex(m_parent.id, m_parent.GetTurnOnColor(0.3f));

    }
    /// <summary>
    /// 初始化
    /// </summary>
    public override void Start()
    {

    }

    /// <summary>
    /// 更新
    /// </summary>
    public override void Update()
    {

    }
}
