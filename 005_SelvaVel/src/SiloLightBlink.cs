/// <summary>
/// Blink state: each Update sets the parent's default colour for 0.16 s and then black for 0.16 s,
/// alternating. blinkTimer is zeroed at each switch, so time beyond 0.16 s in a frame is dropped.
/// </summary>
public class SiloLightBlink : SiloLightBaseState
{
    public float blinkTimer = 0f;
    public float blinkTimerCircle = 160f;

    public bool isblinklight = true;

    public SiloLightBlink(SiloEnv _parent) : base(_parent) 
    { 
        logicState = SiloLightState.SiloLightState_Blink;
    }

    public override void Update()
    {
        if (isblinklight)
        {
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
