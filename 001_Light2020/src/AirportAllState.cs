/// <summary>
/// Defines the light states of an Airport: each constructor records its AirportState value and
/// display name, and each Update call pushes a colour to the parent through SetRGB. Steady states
/// write one fixed colour on every call. Blink states switch between a colour and black, using a
/// per-instance timer fed by GameService.deltaTime and a lit flag that flips once the timer reaches
/// 0.16.
/// </summary>
public class AirportStateBlink : AirportBaseState
{
    public float blinkTimer = 0;//闪烁间隔计时器
    public float blinkTimerCircle = 0.16f * 1000;//闪烁间隔
    public bool isblinklight = true;//当前是亮还是灭

    public AirportStateBlink(Airport _parent) : base(_parent)
    {
        this.logicState = (int)AirportState.Blink;
        this.logicStateName = "闪烁";
    }

    /// <summary>
    /// The current phase is painted before the timer advances, so the call that crosses 0.16 still
    /// shows the old colour. The timer resets to zero instead of subtracting 0.16, so any overshoot
    /// is dropped. For example, with deltaTime 0.1 the timer reads 0.1 and then 0.2, so each phase
    /// lasts two calls, or 0.2.
    /// </summary>
    public override void Update()
    {
        if (isblinklight == true)
        {
            // The lit phase calls SetRGB with no arguments, so Airport decides the colour.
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

public class AirportStateBlue : AirportBaseState
{

    public AirportStateBlue(Airport _parent) : base(_parent)
    {
        this.logicState = (int)AirportState.Blue;
        this.logicStateName = "蓝";
    }

    public override void Update()
    {
        m_parent.SetRGB(0, 0, 255);
    }
}

public class AirportStateBlueBlink : AirportBaseState
{
    public float blinkTimer = 0;//闪烁间隔计时器
    public float blinkTimerCircle = 0.16f * 1000;//闪烁间隔
    public bool isblinklight = true;//当前是亮还是灭

    public AirportStateBlueBlink(Airport _parent) : base(_parent)
    {
        this.logicState = (int)AirportState.BlueBlink;
        this.logicStateName = "蓝色闪烁";
    }

    /// <summary>
    /// Uses the same timing as AirportStateBlink, with blue (0, 0, 255) when lit and black when
    /// dark.
    /// </summary>
    public override void Update()
    {
        if (isblinklight == true)
        {
            m_parent.SetRGB(0, 0, 255);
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

public class AirportStateRed : AirportBaseState
{

    public AirportStateRed(Airport _parent) : base(_parent)
    {
        this.logicState = (int)AirportState.Red;
        this.logicStateName = "红";
    }

    public override void Update()
    {
        m_parent.SetRGB(255, 0, 0);
    }


}

public class AirportStateRedBlink : AirportBaseState
{
    public float blinkTimer = 0;//闪烁间隔计时器
    public float blinkTimerCircle = 0.16f * 1000;//闪烁间隔
    public bool isblinklight = true;//当前是亮还是灭

    public AirportStateRedBlink(Airport _parent) : base(_parent)
    {
        this.logicState = (int)AirportState.RedBlink;
        this.logicStateName = "红色闪烁";
    }

    /// <summary>
    /// Uses the same timing as AirportStateBlink, with red (255, 0, 0) when lit and black when
    /// dark.
    /// </summary>
    public override void Update()
    {
        if (isblinklight == true)
        {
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
