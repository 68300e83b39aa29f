/// <summary>
/// Light-module state with code 1 that sets the parent's bar to its GetTurnOnColor result once, at
/// construction; Update does nothing.
/// </summary>
public class LightMoudleInfoStateOn : LightMoudleInfoBaseState
{
    public LightMoudleInfoStateOn(LightMoudleInfo _parent) : base(_parent)
    {
        state = 1;
        LedBarManager.Instance.SetColorByIndex(m_parent.id, m_parent.GetTurnOnColor());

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
