/// <summary>
/// Light-module state with code 12 that sets the parent's bar to White once, at construction, with
/// empty Start and Update.
/// </summary>
public class LightMoudleInfoStateWhite : LightMoudleInfoBaseState
{
    public LightMoudleInfoStateWhite(LightMoudleInfo _parent) : base(_parent)
    {
        state = 12;
        LedBarManager.Instance.SetColorByIndex(m_parent.id, Device_LightColor.White);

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
