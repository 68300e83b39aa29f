/// <summary>
/// Light-module state with code 23 that sets the parent's bar to Red once, in its constructor;
/// Update does nothing.
/// </summary>
public class LightMoudleInfoStateRed : LightMoudleInfoBaseState
{
    public LightMoudleInfoStateRed(LightMoudleInfo _parent) : base(_parent)
    {
        state = 23;
        LedBarManager.Instance.SetColorByIndex(m_parent.id, Device_LightColor.Red);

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
