/// <summary>
/// Light-module state with code 21 that sets the parent's bar to OrangeHalf once, at construction,
/// with empty Start and Update.
/// </summary>
public class LightMoudleInfoStateOrangeHalf : LightMoudleInfoBaseState
{
    public LightMoudleInfoStateOrangeHalf(LightMoudleInfo _parent) : base(_parent)
    {
        state = 21;
        LedBarManager.Instance.SetColorByIndex(m_parent.id, Device_LightColor.OrangeHalf);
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
