/// <summary>
/// Outpost state with logic state 3 that alternates the parent's argument-less SetRGB() with
/// SetRGB(0, 0, 0), switching each time about 0.16 s has accumulated.
/// </summary>
public class OutpostStateBlink : OutpostBaseState
{
    public float blinkTimer = 0;
    public float blinkTimerCircle = 160;
    public bool isblinklight = true;
    public OutpostStateBlink(Outpost _parent) : base(_parent)
    {
        logicState = 3;
        logicStateName = "闪烁";
    }

    /// <summary>
    /// 更新
    /// </summary>
    public override void Update()
    {
        if (isblinklight)
        {
            // Called on every frame of the lit phase; the constructor sets no colour, so the first
            // Update lights it.
            m_parent.SetRGB();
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
