/// <summary>
/// Light-module state with code 8 that blinks the parent's bar between Orange and Black, each phase
/// lasting about 0.16 s.
/// </summary>
public class LightMoudleInfoStateOrangeBlink : LightMoudleInfoBaseState
{
    public float blinkTimer = 0;
    public float blinkTimerCircle = 160;
    public bool isblinklight = true;
    public LightMoudleInfoStateOrangeBlink(LightMoudleInfo _parent) : base(_parent)
    {
        state = 8;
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

        AllBlinkUpdate();
    }



    private void AllBlinkUpdate()
    {

        // The colour is sent again on every frame, not only on toggles; the constructor sets none,
        // so the first Update shows the first colour.
        if (isblinklight)
        {
            LedBarManager.Instance.SetColorByIndex(m_parent.id, Device_LightColor.Orange);
            blinkTimer += GameService.deltaTime;
            if (blinkTimer >= 0.16f)
            {
                // Resetting to 0 drops any overshoot, so with 0.05 s frames a phase lasts 0.20 s
                // rather than 0.16 s.
                blinkTimer = 0;
                isblinklight = false;
            }
        }
        else
        {
            LedBarManager.Instance.SetColorByIndex(m_parent.id, Device_LightColor.Black);
            blinkTimer += GameService.deltaTime;
            if (blinkTimer >= 0.16f)
            {
                blinkTimer = 0;
                isblinklight = true;
            }
        }
    }
}
