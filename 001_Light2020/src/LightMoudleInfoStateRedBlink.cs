/// <summary>
/// Light-module state with code 25 that flashes the parent's bar between Red and Black, switching
/// phase once about 0.16 s has accumulated.
/// </summary>
public class LightMoudleInfoStateRedBlink : LightMoudleInfoBaseState
{
    public float blinkTimer = 0;
    public float blinkTimerCircle = 160;
    public bool isblinklight = true;
    public LightMoudleInfoStateRedBlink(LightMoudleInfo _parent) : base(_parent)
    {
        state = 25;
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
        // Both phases send their colour on every frame; the constructor sets none, so nothing is
        // lit until the first Update.
        if (isblinklight)
        {
            LedBarManager.Instance.SetColorByIndex(m_parent.id, Device_LightColor.Red);
            blinkTimer += GameService.deltaTime;
            if (blinkTimer >= 0.16f)
            {
                // The timer is zeroed rather than reduced, so with 0.05 s frames each phase lasts
                // 0.20 s.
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
