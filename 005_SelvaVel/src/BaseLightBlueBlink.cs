/// <summary>
/// Blinks the parent blue: Update alternates RGB 0,0,255 and 0,0,0, starting lit, and flips
/// isblinklight whenever blinkTimer, summed from GameService.deltaTime, reaches 0.16.
/// </summary>
public class BaseLightBlueBlink : BaseLightBaseState
{
    public float blinkTimer = 0;
    public float blinkTimerCircle = 160;
    public bool isblinklight = true;

    public BaseLightBlueBlink(BaseRobotDevice _parent) : base(_parent)
    {
        logicState = BaseLightState.BaseLightState_BlueBlink;
    }

    public override void Update()
    {
        if (isblinklight)
        {
            m_parent.SetRGB(0, 0, 255);
            blinkTimer += GameService.deltaTime;
            if (blinkTimer >= 0.16f)
            {
                // Overshoot is discarded on reset, so a phase that ends with 0.17 accumulated
                // starts the next phase from 0.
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
