/// <summary>
/// Light-module state with code 13 that shows Orange, then after 5 seconds of accumulated frame
/// time moves team 1 to the Orange state and any other team to Cyan.
/// </summary>
public class LightMoudleInfoStateOrange5S : LightMoudleInfoBaseState
{
    public float deltatime;
    public float lasttime = 5;
    public LightMoudleInfoStateOrange5S(LightMoudleInfo _parent) : base(_parent)
    {
        state = 13;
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
        // With 0.02 s frames, about 250 updates reach lasttime.
        deltatime += GameService.deltaTime;
        if (deltatime >= lasttime)
        {
            if (m_parent.teamid == 1)
            {
                m_parent.SetState(typeof(LightMoudleInfoStateOrange));
            }
            else
            {
                m_parent.SetState(typeof(LightMoudleInfoStateCyan));
            }
        }

    }
}
