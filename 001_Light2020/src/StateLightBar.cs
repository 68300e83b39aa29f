/// <summary>
/// Implements the whole-bar lighting modes as state objects, each holding the owning LedBarManager
/// and driving its modules and chunks. The on, off, blink and breathing modes act once in their
/// constructor by pushing a per-module state onto every entry of m_parent.bararray; after that each
/// module animates itself. The red-win, blue-win and draw modes run a frame-driven sequence in
/// Update. That sequence steps chunk lights on a GameService.deltaTime timer, then switches
/// modules, outposts, airports and bases to blinking, and finally restores full brightness. The
/// countdown mode relights areas in timed steps after blanking every chunk.
/// </summary>
public class LightBaseState : GameServiceObject
{
    public int state; //状态
    public LedBarManager m_parent;

    public LightBaseState(LedBarManager _parent)
    {
        m_parent = _parent;
    }
}

/// <summary>
/// Codes stored in LightBaseState.state; LightLEDState has the same values 1 to 8, plus 9 and 10.
/// </summary>
public class LightBaseStateType
{
    public const int ON = 1; //默认亮

    public const int OFF = 2; //熄灭

    public const int BREATHING = 3; //呼吸

    public const int BLINK = 4; //闪烁

    public const int COUNTDOWN10 = 5;

    public const int REDWIN = 6;

    public const int BLUEWIN = 7;

    public const int DRAW = 8;
}

/// <summary>
/// Blinking starts when this object is constructed, not at Start, because the constructor forces
/// LightMoudleInfoStateBlink onto every module.
/// </summary>
public class LightBarStateBlink : LightBaseState
{
    public float blinkTimer = 0;
    public float blinkTimerCircle = 160;
    public bool isblinklight = true;
    public LightBarStateBlink(LedBarManager _parent) : base(_parent)
    {
        state = LightBaseStateType.BLINK;
        foreach (LightMoudleInfo lightmoudle in m_parent.bararray)
        {
            // SetStateByForce rebuilds the module state even if it is already blinking, so all
            // modules restart their blink phase together.
            lightmoudle.SetStateByForce(typeof(LightMoudleInfoStateBlink));
        }
    }

    public override void Start()
    {
    }
}

/// <summary>
/// Plays the blue-win show. Five sweeps of chunk lighting take about 3 s each. Then all modules,
/// the outposts, the airports and both bases switch once to blue blinking. From 2 s later,
/// SetAllBright is called on every frame.
/// </summary>
public class LightBarStateBlueWin : LightBaseState
{
    public float timecounter;
    public int flag = 0;
    public int circle_count = 0;
    public float blinkTimer = 0;
    public float blinkTimerCircle = 160;
    public bool isblinklight = true;
    public int blink_count = 0;
    public LightBarStateBlueWin(LedBarManager _parent) : base(_parent)
    {
        state = LightBaseStateType.BLUEWIN;
    }

    public override void Start()
    {
        timecounter = 0;
        flag = 0;
    }

    public override void Update()
    {
        // Only CircleLight advances circle_count, so the sweep phase lasts five full cycles, about
        // 15 s at the timings below.
        if (circle_count < 5)
        {
            CircleLight();
        }
        else
        {
            // blinkTimer is exactly 0 only on the first frame after the sweeps, because it is
            // increased right after this check, so AllBlinkUpdate runs once rather than every
            // frame.
            if (blinkTimer == 0)
            {
                AllBlinkUpdate();
            }

            blinkTimer += GameService.deltaTime;
            // Once blinkTimer passes 2 s this stays true, so SetAllBright is called again on each
            // later frame.
            if (blinkTimer > 2)
            {
                m_parent.SetAllBright();
            }
        }
    }

    public void CircleLight()
    {
        // flag moves from 0 to 5 as timecounter crosses 0, 0.6, 1.2, 1.8, 2.4 and 3 s. The else-if
        // chain takes at most one step per frame, so a long frame that crosses two thresholds
        // still takes them on two consecutive frames.
        timecounter += GameService.deltaTime;

        if (timecounter >= 0 && flag == 0)
        {
            m_parent.SeChunkLight(1, LightLEDState.OFF);
            m_parent.SeChunkLight(2, LightLEDState.OFF);
            m_parent.SeChunkLight(3, LightLEDState.OFF);
            m_parent.SeChunkLight(4, LightLEDState.OFF);
            m_parent.SeChunkLight(5, LightLEDState.OFF);
            m_parent.SeChunkLight(6, LightLEDState.OFF);
            m_parent.SeChunkLight(7, LightLEDState.OFF);

            flag = 1;
        }
        else if (timecounter >= 0.6f && flag == 1)
        {
            // Chunk 1 lights alone; chunks 2 and 5, then 3 and 6, then 4 and 7 follow together,
            // 0.6 s apart.
            m_parent.SeChunkLight(1, LightLEDState.BLUEWIN);

            flag = 2;
        }
        else if (timecounter >= 1.2f && flag == 2)
        {
            m_parent.SeChunkLight(2, LightLEDState.BLUEWIN);
            m_parent.SeChunkLight(5, LightLEDState.BLUEWIN);

            flag = 3;
        }
        else if (timecounter >= 1.8f && flag == 3)
        {
            m_parent.SeChunkLight(3, LightLEDState.BLUEWIN);
            m_parent.SeChunkLight(6, LightLEDState.BLUEWIN);

            flag = 4;
        }
        else if (timecounter >= 2.4f && flag == 4)
        {
            m_parent.SeChunkLight(4, LightLEDState.BLUEWIN);
            m_parent.SeChunkLight(7, LightLEDState.BLUEWIN);

            flag = 5;
        }
        else if (timecounter >= 3f && flag == 5)
        {
            // Resetting timecounter and flag makes the next Update start a fresh sweep, turning
            // all seven chunks off again.
            circle_count++;
            timecounter = 0;
            flag = 0;
        }
    }

    private void AllBlinkUpdate()
    {
        foreach (LightMoudleInfo lightInfo in m_parent.bararray)
        {
            lightInfo.SetState(typeof(LightMoudleInfoStateBlueBlink));
        }
        // Outposts and airports are reached through the LEDManager singleton, and both bases
        // through the LedBarManager singleton rather than m_parent.
        LEDManager.Instance.outpost1.SetState(typeof(OutpostStateBlueBlink));
        LEDManager.Instance.outpost2.SetState(typeof(OutpostStateBlueBlink));
        LEDManager.Instance.airport1.SetState(typeof(AirportStateBlueBlink));
        LEDManager.Instance.airport2.SetState(typeof(AirportStateBlueBlink));
        // Both bases get 10 here; the red-win mode passes 9 for both, and the draw mode passes 9
        // and 10.
        LedBarManager.Instance.SetBaseOrder(1, 10);
        LedBarManager.Instance.SetBaseOrder(2, 10);
    }
}

/// <summary>
/// Acts only in its constructor by forcing the breathing state onto every module, which restarts
/// all breathing cycles from zero together.
/// </summary>
public class LightBarStateBreathing : LightBaseState
{
    public float setLightRateTimer;
    public float rate;

    public float circle_time = 2.0f;
    public LightBarStateBreathing(LedBarManager _parent) : base(_parent)
    {
        state = LightBaseStateType.BREATHING;

        foreach (LightMoudleInfo lightmoudle in m_parent.bararray)
        {
            lightmoudle.SetStateByForce(typeof(LightMoudleInfoStateBreathing));
        }
    }

    public override void Start()
    {
    }
}

/// <summary>
/// After Start turns all seven chunks off, lights the bar back up in five steps 2 s apart, reaching
/// area 1 at 10 s and doing nothing further.
/// </summary>
public class LightBarStateCountDown10 : LightBaseState
{
    public float timecounter;
    public int flag = 0;
    public LightBarStateCountDown10(LedBarManager _parent) : base(_parent)
    {
        state = LightBaseStateType.COUNTDOWN10;
    }

    /// <summary>
    /// Resets the timer and step counter and blanks all chunks, so calling Start again restarts the
    /// countdown from a dark bar.
    /// </summary>
    public override void Start()
    {
        timecounter = 0;
        flag = 0;
        m_parent.SeChunkLight(1, LightLEDState.OFF);
        m_parent.SeChunkLight(2, LightLEDState.OFF);
        m_parent.SeChunkLight(3, LightLEDState.OFF);
        m_parent.SeChunkLight(4, LightLEDState.OFF);
        m_parent.SeChunkLight(5, LightLEDState.OFF);
        m_parent.SeChunkLight(6, LightLEDState.OFF);
        m_parent.SeChunkLight(7, LightLEDState.OFF);
    }

    public override void Update()
    {
        timecounter += GameService.deltaTime;

        if (timecounter >= 2 && flag == 0)
        {
            // Each area is set with second argument 1 and 2. The order is areas 6 and 7, then 5,
            // then 3 and 4, then 2, and finally area 1 with argument 1 only.
            m_parent.SetAreaLightWithEnv(6, 1, LightMoudleInfoStateType.ON);
            m_parent.SetAreaLightWithEnv(6, 2, LightMoudleInfoStateType.ON);
            m_parent.SetAreaLightWithEnv(7, 1, LightMoudleInfoStateType.ON);
            m_parent.SetAreaLightWithEnv(7, 2, LightMoudleInfoStateType.ON);
            flag = 1;
        }
        else if (timecounter >= 4 && flag == 1)
        {
            m_parent.SetAreaLightWithEnv(5, 1, LightMoudleInfoStateType.ON);
            m_parent.SetAreaLightWithEnv(5, 2, LightMoudleInfoStateType.ON);
            flag = 2;
        }
        else if (timecounter >= 6 && flag == 2)
        {
            m_parent.SetAreaLightWithEnv(3, 1, LightMoudleInfoStateType.ON);
            m_parent.SetAreaLightWithEnv(3, 2, LightMoudleInfoStateType.ON);
            m_parent.SetAreaLightWithEnv(4, 1, LightMoudleInfoStateType.ON);
            m_parent.SetAreaLightWithEnv(4, 2, LightMoudleInfoStateType.ON);
            flag = 3;
        }
        else if (timecounter >= 8 && flag == 3)
        {
            m_parent.SetAreaLightWithEnv(2, 1, LightMoudleInfoStateType.ON);
            m_parent.SetAreaLightWithEnv(2, 2, LightMoudleInfoStateType.ON);
            flag = 4;
        }
        else if (timecounter >= 10 && flag == 4)
        {
            // No branch matches flag 5, so after this step Update only keeps adding to
            // timecounter.
            m_parent.SetAreaLightWithEnv(1, 1, LightMoudleInfoStateType.ON);
            flag = 5;
        }
    }
}

/// <summary>
/// Uses the same timing as the win modes, but splits the colors. Modules bararray[0] to [3]
/// alternate red and blue, and chunks 2 to 4 take REDWIN while 5 to 7 take BLUEWIN. It indexes
/// bararray up to 3, so the array must hold at least four modules.
/// </summary>
public class LightBarStateDraw : LightBaseState
{
    public float timecounter;
    public int flag = 0;
    public int circle_count = 0;
    public float blinkTimer = 0;
    public float blinkTimerCircle = 160;
    public bool isblinklight = true;
    public int blink_count = 0;
    public LightBarStateDraw(LedBarManager _parent) : base(_parent)
    {
        state = LightBaseStateType.DRAW;
    }

    public override void Start()
    {
        timecounter = 0;
        flag = 0;
    }

    public override void Update()
    {
        if (circle_count < 5)
        {
            CircleLight();
        }
        else
        {
            if (blinkTimer == 0)
            {
                AllBlinkUpdate();
            }

            blinkTimer += GameService.deltaTime;
            if (blinkTimer > 2)
            {
                m_parent.SetAllBright();
            }
        }
    }

    public void CircleLight()
    {
        timecounter += GameService.deltaTime;

        if (timecounter >= 0 && flag == 0)
        {
            m_parent.SeChunkLight(1, LightLEDState.OFF);
            m_parent.SeChunkLight(2, LightLEDState.OFF);
            m_parent.SeChunkLight(3, LightLEDState.OFF);
            m_parent.SeChunkLight(4, LightLEDState.OFF);
            m_parent.SeChunkLight(5, LightLEDState.OFF);
            m_parent.SeChunkLight(6, LightLEDState.OFF);
            m_parent.SeChunkLight(7, LightLEDState.OFF);

            flag = 1;
        }
        else if (timecounter >= 0.6f && flag == 1)
        {
            // Instead of lighting chunk 1, this step colors the first four modules directly;
            // SetState skips a module already in the requested state type.
            m_parent.bararray[0].SetState(typeof(LightMoudleInfoStateRed));
            m_parent.bararray[1].SetState(typeof(LightMoudleInfoStateBlue));
            m_parent.bararray[2].SetState(typeof(LightMoudleInfoStateRed));
            m_parent.bararray[3].SetState(typeof(LightMoudleInfoStateBlue));
            
            flag = 2;
        }
        else if (timecounter >= 1.2f && flag == 2)
        {
            m_parent.SeChunkLight(2, LightLEDState.REDWIN);
            m_parent.SeChunkLight(5, LightLEDState.BLUEWIN);

            flag = 3;
        }
        else if (timecounter >= 1.8f && flag == 3)
        {
            m_parent.SeChunkLight(3, LightLEDState.REDWIN);
            m_parent.SeChunkLight(6, LightLEDState.BLUEWIN);

            flag = 4;
        }
        else if (timecounter >= 2.4f && flag == 4)
        {
            m_parent.SeChunkLight(4, LightLEDState.REDWIN);
            m_parent.SeChunkLight(7, LightLEDState.BLUEWIN);

            flag = 5;
        }
        else if (timecounter >= 3f && flag == 5)
        {
            circle_count++;
            timecounter = 0;
            flag = 0;
        }
    }

    private void AllBlinkUpdate()
    {
        // The blink phase keeps the same split. Modules 0 and 2, chunks 2 to 4, outpost1 and
        // airport1 blink red. Modules 1 and 3, chunks 5 to 7, outpost2 and airport2 blink blue.
        m_parent.bararray[0].SetState(typeof(LightMoudleInfoStateRedBlink));
        m_parent.bararray[1].SetState(typeof(LightMoudleInfoStateBlueBlink));
        m_parent.bararray[2].SetState(typeof(LightMoudleInfoStateRedBlink));
        m_parent.bararray[3].SetState(typeof(LightMoudleInfoStateBlueBlink));

        m_parent.SeChunkLight(2, LightLEDState.REDBLINK);
        m_parent.SeChunkLight(3, LightLEDState.REDBLINK);
        m_parent.SeChunkLight(4, LightLEDState.REDBLINK);
        m_parent.SeChunkLight(5, LightLEDState.BLUEBLINK);
        m_parent.SeChunkLight(6, LightLEDState.BLUEBLINK);
        m_parent.SeChunkLight(7, LightLEDState.BLUEBLINK);

        LEDManager.Instance.outpost1.SetState(typeof(OutpostStateRedBlink));
        LEDManager.Instance.outpost2.SetState(typeof(OutpostStateBlueBlink));
        LEDManager.Instance.airport1.SetState(typeof(AirportStateRedBlink));
        LEDManager.Instance.airport2.SetState(typeof(AirportStateBlueBlink));
        LedBarManager.Instance.SetBaseOrder(1, 9);
        LedBarManager.Instance.SetBaseOrder(2, 10);
    }
}

public class LightBarStateOff : LightBaseState
{
    public LightBarStateOff(LedBarManager _parent) : base(_parent)
    {
        state = LightBaseStateType.OFF;
        foreach (LightMoudleInfo lightmoudle in m_parent.bararray)
        {
            // Forcing the off state on every module makes the bar go dark as soon as this mode is
            // created.
            lightmoudle.SetStateByForce(typeof(LightMoudleInfoStateOff));
        }
    }

    public override void Start()
    {
    }

    public override void Update()
    {
    }
}

public class LightBarStateOn : LightBaseState
{
    public LightBarStateOn(LedBarManager _parent) : base(_parent)
    {
        state = LightBaseStateType.ON;
        foreach (LightMoudleInfo lightmoudle in m_parent.bararray)
        {
            // SetDefaultColor forces the Orange, Cyan or White state by teamid, so entering this
            // mode rewrites every module's color even where nothing changed.
            lightmoudle.SetDefaultColor();
        }
    }

    public override void Start()
    {
    }

    public override void Update()
    {
    }
}

/// <summary>
/// Red counterpart of the blue-win mode with identical timing: every chunk takes REDWIN, and after
/// five sweeps all modules, outposts, airports and both bases switch to red blinking.
/// </summary>
public class LightBarStateRedWin : LightBaseState
{
    public float timecounter;
    public int flag = 0;
    public int circle_count = 0;
    public float blinkTimer = 0;
    public float blinkTimerCircle = 160;
    public bool isblinklight = true;
    public int blink_count = 0;
    public LightBarStateRedWin(LedBarManager _parent) : base(_parent)
    {
        state = LightBaseStateType.REDWIN;
    }

    public override void Start()
    {
        timecounter = 0;
        flag = 0;
    }

    public override void Update()
    {
        if (circle_count < 5)
        {
            CircleLight();
        }
        else
        {
            if (blinkTimer == 0)
            {
                AllBlinkUpdate();
            }

            blinkTimer += GameService.deltaTime;
            if (blinkTimer > 2)
            {
                m_parent.SetAllBright();
            }
        }
    }

    public void CircleLight()
    {
        timecounter += GameService.deltaTime;

        if (timecounter >= 0 && flag == 0)
        {
            m_parent.SeChunkLight(1, LightLEDState.OFF);
            m_parent.SeChunkLight(2, LightLEDState.OFF);
            m_parent.SeChunkLight(3, LightLEDState.OFF);
            m_parent.SeChunkLight(4, LightLEDState.OFF);
            m_parent.SeChunkLight(5, LightLEDState.OFF);
            m_parent.SeChunkLight(6, LightLEDState.OFF);
            m_parent.SeChunkLight(7, LightLEDState.OFF);

            flag = 1;
        }
        else if (timecounter >= 0.6f && flag == 1)
        {
            m_parent.SeChunkLight(1, LightLEDState.REDWIN);

            flag = 2;
        }
        else if (timecounter >= 1.2f && flag == 2)
        {
            m_parent.SeChunkLight(2, LightLEDState.REDWIN);
            m_parent.SeChunkLight(5, LightLEDState.REDWIN);

            flag = 3;
        }
        else if (timecounter >= 1.8f && flag == 3)
        {
            m_parent.SeChunkLight(3, LightLEDState.REDWIN);
            m_parent.SeChunkLight(6, LightLEDState.REDWIN);

            flag = 4;
        }
        else if (timecounter >= 2.4f && flag == 4)
        {
            m_parent.SeChunkLight(4, LightLEDState.REDWIN);
            m_parent.SeChunkLight(7, LightLEDState.REDWIN);

            flag = 5;
        }
        else if (timecounter >= 3f && flag == 5)
        {
            circle_count++;
            timecounter = 0;
            flag = 0;
        }
    }

    private void AllBlinkUpdate()
    {
        foreach (LightMoudleInfo lightInfo in m_parent.bararray)
        {
            lightInfo.SetState(typeof(LightMoudleInfoStateRedBlink));
        }
        LEDManager.Instance.outpost1.SetState(typeof(OutpostStateRedBlink));
        LEDManager.Instance.outpost2.SetState(typeof(OutpostStateRedBlink));
        LEDManager.Instance.airport1.SetState(typeof(AirportStateRedBlink));
        LEDManager.Instance.airport2.SetState(typeof(AirportStateRedBlink));
        // Both bases get 9 here, compared with 10 in the blue-win mode.
        LedBarManager.Instance.SetBaseOrder(1, 9);
        LedBarManager.Instance.SetBaseOrder(2, 9);
    }
}
