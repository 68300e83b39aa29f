/// <summary>
/// Light-module state with code 6 that on each frame advances a triangle-wave rate and sends the
/// parent's GetRateColor of Orange, DarkOrange and that rate to the bar.
/// </summary>
public class LightMoudleInfoStateOrangeBreathing : LightMoudleInfoBaseState
{
    public float setLightRateTimer = 0;
    public float rate;
    public float circle_time = 2;
    public LightMoudleInfoStateOrangeBreathing(LightMoudleInfo _parent) : base(_parent)
    {
        state = 6;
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

        AllBreathingUpdate();
    }

    private void AllBreathingUpdate()
    {
        SetLightRate();
        LedBarManager.Instance.SetColorByIndex(m_parent.id, m_parent.GetRateColor(Device_LightColor.Orange, Device_LightColor.DarkOrange, rate));
    }
    public void SetLightRate()
    {
        setLightRateTimer += GameService.deltaTime;
        // With circle_time 2 the half period is 1 s: a timer of 0.5 gives rate 0.5 rising, and 1.5
        // gives (2 − 1.5) / 1 = 0.5 falling.
        var halfcircle_time = circle_time / 2;
        if (setLightRateTimer < halfcircle_time)
        {
            rate = setLightRateTimer / halfcircle_time;
        }
        else if (setLightRateTimer > halfcircle_time && setLightRateTimer < circle_time)
        {
            rate = (circle_time - setLightRateTimer) / halfcircle_time;
        }
        else
        {
            // At or past the full period the timer restarts and rate returns to 0.
            setLightRateTimer = 0;
            rate = 0;
        }
    }
}
