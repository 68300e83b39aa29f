/// <summary>
/// Outpost state with logic state 7 that alternates blue 0, 0, 255 with black, changing phase once
/// about 0.16 s of frame time has built up.
/// </summary>
public class OutpostStateBlueBlink : OutpostBaseState
{

    public float blinkTimer = 0;
    public float blinkTimerCircle = 160;
    public bool isblinklight = true;
    public OutpostStateBlueBlink(Outpost _parent) : base(_parent)
    {
        logicState = 7;
        logicStateName = "蓝色闪烁";
    }

    /// <summary>
    /// 更新
    /// </summary>
    public override void Update()
    {
        if (isblinklight)
        {
            m_parent.SetRGB(0, 0, 255);
            blinkTimer += GameService.deltaTime;
            // Overshoot is discarded on reset, so with 0.05 s frames each phase lasts 0.20 s
            // instead of 0.16 s.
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
