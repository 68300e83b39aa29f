/// <summary>
/// Light-module state with code 2 that shows whatever GetTurnOffColor returns for the parent, set
/// once in the constructor with no per-frame work.
/// </summary>
public class LightMoudleInfoStateOff : LightMoudleInfoBaseState
{
    public LightMoudleInfoStateOff(LightMoudleInfo _parent) : base(_parent)
    {
        state = 2;
        LedBarManager.Instance.SetColorByIndex(m_parent.id, m_parent.GetTurnOffColor());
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
