/// <summary>
/// Light-module state with code 17 whose constructor sets the parent's bar to DarkOrange once;
/// Start and Update leave it untouched.
/// </summary>
public class LightMoudleInfoStateDarkOrange : LightMoudleInfoBaseState
{
    public LightMoudleInfoStateDarkOrange(LightMoudleInfo _parent) : base(_parent)
    {
        state = 17;
        LedBarManager.Instance.SetColorByIndex(m_parent.id, Device_LightColor.DarkOrange);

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
