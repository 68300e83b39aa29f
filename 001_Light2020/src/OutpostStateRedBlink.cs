/// <summary>
/// Outpost state with logic state 6 that alternates red 255, 0, 0 with black, changing phase each
/// time about 0.16 s of frame time has accumulated.
/// </summary>
public class OutpostStateRedBlink : OutpostBaseState
{
    public float blinkTimer = 0;
    public float blinkTimerCircle = 160;
    public bool isblinklight = true;
    public OutpostStateRedBlink(Outpost _parent) : base(_parent)
    {
        logicState = 6;
        logicStateName = "红色闪烁";
    }

    /// <summary>
    /// 更新
    /// </summary>
    public override void Update()
    {
        if (isblinklight)
        {
            // Colours are sent on every frame, and the constructor sets none, so the first Update
            // shows red.
            m_parent.SetRGB(255, 0, 0);
            blinkTimer += GameService.deltaTime;
            if (blinkTimer >= 0.16f)
            {
                blinkTimer = 0;
                isblinklight = false;
            }
        }
        else
        {
            m_parent.SetRGB(0, 0, 0);
            blinkTimer += GameService.deltaTime;
            if (blinkTimer >= 0.16f)
            {
                blinkTimer = 0;
                isblinklight = true;
            }
        }
    }
}
