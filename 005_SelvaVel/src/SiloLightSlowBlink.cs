/// <summary>
/// Slow-blink state: it alternates the parent's default colour with black, switching whenever
/// blinkTimer reaches blinkTimerCircle, which is 0.249 s by default. One on-off cycle therefore
/// lasts about 0.5 s, and since the fields are public, callers can change the period or phase.
/// </summary>
public class SiloLightSlowBlink : SiloLightBaseState
{
    public float blinkTimer = 0f;
    public float blinkTimerCircle = 0.249f;

    public bool isblinklight = true;
    public SiloLightSlowBlink(SiloEnv _parent) : base(_parent) 
    {
        logicState = SiloLightState.SiloLightState_SlowBlink;
    }

    public override void Update()
    {
        if (isblinklight)
        {
            m_parent.SetRGB();
            blinkTimer += GameService.deltaTime;
            if (blinkTimer >= blinkTimerCircle)
            {
                blinkTimer = 0;
                isblinklight = false;
            }
        }
        else
        {
            m_parent.SetRGB(0, 0, 0);
            blinkTimer += GameService.deltaTime;
            if (blinkTimer >= blinkTimerCircle)
            {
                blinkTimer = 0;
                isblinklight = true;
            }
        }
    }
}
