/// <summary>
/// Light-module state with code 10 that sets the parent's bar to Orange once, at construction,
/// while Start and Update stay empty.
/// </summary>
public class LightMoudleInfoStateOrange : LightMoudleInfoBaseState
{
    public LightMoudleInfoStateOrange(LightMoudleInfo _parent) : base(_parent)
    {
        state = 10;
        LedBarManager.Instance.SetColorByIndex(m_parent.id, Device_LightColor.Orange);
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
