/// <summary>
/// Blinks the parent red: Update alternates RGB 255,0,0 and 0,0,0, beginning lit, and flips
/// isblinklight each time blinkTimer, summed from GameService.deltaTime, reaches 0.16.
/// </summary>
public class BaseLightRedBlink : BaseLightBaseState
{
    public float blinkTimer = 0;
    public float blinkTimerCircle = 160;
    public bool isblinklight = true;

    public BaseLightRedBlink(BaseRobotDevice _parent) : base(_parent)
    {
        logicState = BaseLightState.BaseLightState_RedBlink;
    }

    public override void Update()
    {
        if (isblinklight)
        {
            m_parent.SetRGB(255, 0, 0);
            blinkTimer += GameService.deltaTime;
            if (blinkTimer >= 0.16f)
            {
                // Reset to 0 discards overshoot, so a frame landing at 0.18 still starts the dark
                // phase from zero.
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
