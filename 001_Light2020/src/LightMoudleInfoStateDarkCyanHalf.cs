/// <summary>
/// Light-module state with code 20 that paints the parent's LED bar DarkCyanHalf once, in its
/// constructor, while Start and Update do nothing.
/// </summary>
public class LightMoudleInfoStateDarkCyanHalf: LightMoudleInfoBaseState
{
    public LightMoudleInfoStateDarkCyanHalf(LightMoudleInfo _parent) : base(_parent)
    {
        state = 20;
        LedBarManager.Instance.SetColorByIndex(m_parent.id, Device_LightColor.DarkCyanHalf);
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
