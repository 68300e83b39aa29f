/// <summary>
/// Light-module state with code 19 that sets the parent's bar to DarkOrangeHalf once, at
/// construction, with no per-frame work afterwards.
/// </summary>
public class LightMoudleInfoStateDarkOrangeHalf : LightMoudleInfoBaseState
{
    public LightMoudleInfoStateDarkOrangeHalf(LightMoudleInfo _parent) : base(_parent)
    {
        state = 19;
        LedBarManager.Instance.SetColorByIndex(m_parent.id, Device_LightColor.DarkOrangeHalf);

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
