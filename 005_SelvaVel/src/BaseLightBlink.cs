/// <summary>
/// Blinks the parent's light: Update alternates the parent's argument-less SetRGB with RGB 0,0,0,
/// starting lit, and flips phase once blinkTimer, summed from GameService.deltaTime, reaches 0.16.
/// </summary>
public class BaseLightBlink : BaseLightBaseState
{
    public float blinkTimer = 0;
    public float blinkTimerCircle = 160;
    public bool isblinklight = true;

    public BaseLightBlink(BaseRobotDevice _parent) : base(_parent)
    {
        logicState = BaseLightState.BaseLightState_Blink;
    }

    public override void Update()
    {
        if (isblinklight)
        {
            m_parent.SetRGB();
            blinkTimer += GameService.deltaTime;
            if (blinkTimer >= 0.16f)
            {
                // Resetting to 0 drops any overshoot, so each phase lasts at least 0.16.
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
