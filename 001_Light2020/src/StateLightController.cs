/*
 * Models each bar module as a LightMoudleInfo holding at most one current state object, plus the
 * per-module states that write colors through LedBarManager.Instance.SetColorByIndex with the
 * module's id. A state is chosen by passing its Type to SetState or SetStateByForce, which build
 * it with Activator and the owning module as constructor argument. So every state class needs a
 * constructor that takes a LightMoudleInfo. Fixed-color states write their color once in the
 * constructor, while blink, breathing and timed states rewrite it on each Update using
 * GameService.deltaTime. Team colors come from Device_LightColor, and state codes map to names
 * through State2String.
 */
using System;
using System.Collections.Generic;
public class LightMoudleInfo : GameServiceObject
{
    public int teamid;
    public int id;
    public string name;
    public int decoder_id;
    public int decoder_sub_id;
    public bool isBreathing = false;

    /// <summary>
    /// Bright and dark colors are copied from Device_LightColor when the module is built. A later
    /// Device_LightColor.LoadConfig does not change them, while fixed-color states read the static
    /// fields each time they are created.
    /// </summary>
    private LedColor m_color;
    private LedColor m_darkcolor;
    private LightMoudleInfoBaseState m_lightstate = null;

    public LightMoudleInfo(int _teamid, int _id, string _name, int _decoder_id, int _decoder_sub_id)
    {
        teamid = _teamid;
        id = _id;
        name = _name;
        decoder_id = _decoder_id;
        decoder_sub_id = _decoder_sub_id;
        
        // teamid 1 uses the orange pair, 2 the cyan pair, and any other value white with black as
        // its dark end.
        if (teamid == 1)
        {
            m_color = new LedColor(Device_LightColor.Orange);
            m_darkcolor = new LedColor(Device_LightColor.DarkOrange);
        }
        else if (teamid == 2)
        {
            m_color = new LedColor(Device_LightColor.Cyan);
            m_darkcolor = new LedColor(Device_LightColor.DarkCyan);
        }
        else
        {
            m_color = new LedColor(Device_LightColor.White);
            m_darkcolor = new LedColor(Device_LightColor.Black);
        }
    }

    public uint GetTurnOnColor()
    {
        return m_color.color;
    }

    /// <summary>
    /// Always Black, whatever the team.
    /// </summary>
    public uint GetTurnOffColor()
    {
        return Device_LightColor.Black;
    }

    /// <summary>
    /// Blends each channel linearly from the dark color at rate 0 to the bright color at rate 1.
    /// For a channel with dark 40 and bright 120, rate 0.5 gives (120 - 40) * 0.5 + 40 = 80. The
    /// byte cast drops the fraction, and rates outside 0 to 1 can leave the byte range.
    /// </summary>
    public uint GetTurnOnColor(float rate)
    {
        byte r = (byte)((m_color.r - m_darkcolor.r) * rate + m_darkcolor.r);
        byte g = (byte)((m_color.g - m_darkcolor.g) * rate + m_darkcolor.g);
        byte b = (byte)((m_color.b - m_darkcolor.b) * rate + m_darkcolor.b);

        var color = new LedColor(r, g, b);
        return color.color;
    }

    /// <summary>
    /// Same blend as GetTurnOnColor(rate), but between any two packed colors passed in, independent
    /// of the module's team.
    /// </summary>
    public uint GetRateColor(uint lightcolor, uint darkcolor, float rate)
    {
        LedColor light = new LedColor(lightcolor);
        LedColor dark = new LedColor(darkcolor);

        byte r = (byte)((light.r - dark.r) * rate + dark.r);
        byte g = (byte)((light.g - dark.g) * rate + dark.g);
        byte b = (byte)((light.b - dark.b) * rate + dark.b);

        var color = new LedColor(r, g, b);
        return color.color;
    }

    public void SetDefaultColor()
    {
        if (teamid == 1)
        {
            SetStateByForce(typeof(LightMoudleInfoStateOrange));
        }
        else if (teamid == 2)
        {
            SetStateByForce(typeof(LightMoudleInfoStateCyan));
        }
        else
        {
            SetStateByForce(typeof(LightMoudleInfoStateWhite));
        }
    }

    /// <summary>
    /// Returns at once when the current state already has exactly this type, so a running blink or
    /// timer keeps its progress. Otherwise the old state is destroyed before the new one is built.
    /// The cast gives null if the type is not a LightMoudleInfoBaseState.
    /// </summary>
    public void SetState(Type type)
    {
        if (m_lightstate != null)
        {
            if (m_lightstate.GetType() == type)
            {
                return;
            }
            Destroy(m_lightstate);
        }
        m_lightstate = Activator.CreateInstance(type, this) as LightMoudleInfoBaseState;
    }

    /// <summary>
    /// Always destroys and rebuilds the state, even of the same type, which resets its timers and
    /// reruns its constructor, so a fixed color is written again.
    /// </summary>
    public void SetStateByForce(Type type)
    {
        if (m_lightstate != null)
            Destroy(m_lightstate);
        m_lightstate = Activator.CreateInstance(type, this) as LightMoudleInfoBaseState;

        // Logs the change, with the new state's name, for these four module ids only.
        if (id == 11 || id == 36 || id == 20 || id == 27)
        {
            string value = string.Format("时间{0}  ID:{1}状态改变 State:{2}", DateTime.Now.ToString(), id, GetCurentStateName());
            Shell.LogInfo(value);
        }
    }

    public override void Start()
    {
        // When started, a module enters the off state.
        SetState(typeof(LightMoudleInfoStateOff));
    }

    /// <summary>
    /// Reads the current state object, so a state must have been set first.
    /// </summary>
    public int GetCurentState()
    {
        return m_lightstate.state;
    }

    public string GetCurentStateName()
    {
        LightMoudleInfoBaseState lightBaseState = m_lightstate;
        // The name is looked up by the state's code, so a new state code needs an entry in
        // State2String too.
        return State2String.StateStringDic[lightBaseState.state];
    }
}

public class State2String
{
    /// <summary>
    /// Keys are the LightMoudleInfoStateType codes.
    /// </summary>
    public static Dictionary<int, string> StateStringDic = new Dictionary<int, string>()
    {
        { 1, "默认亮" },
        { 2, "灭" },
        { 3, "默认呼吸" },
        { 4, "默认闪烁" },
        { 6, "橙色呼吸" },
        { 7, "青色呼吸" },
        { 8, "橙色闪烁" },
        { 9, "青色闪烁" },
        { 10, "橙色" },
        { 11, "青色" },
        { 12, "白色" },
        { 13, "橙色5秒" },
        { 14, "青色5秒" },
        { 15, "闪烁3秒" },
        { 16, "30%默认亮" },
        { 17, "暗橙色" },
        { 18, "暗青色" },
        { 19, "50%暗橙色" },
        { 20, "50%暗青色" },
        { 21, "50%橙色" },
        { 22, "50%青色" },
        { 23, "红色" },
        { 24, "蓝色" },
        { 25, "红色闪烁" },
        { 26, "蓝色闪烁" },
    };
}

/// <summary>
/// Base of every module state; m_parent is the module whose id selects the LED being written.
/// </summary>
public class LightMoudleInfoBaseState : GameServiceObject
{
    public int state; //状态
    public LightMoudleInfo m_parent;

    public LightMoudleInfoBaseState(LightMoudleInfo _parent)
    {
        m_parent = _parent;
    }
}

public class LightMoudleInfoStateType
{
    public const int ON = 1; //默认亮

    public const int OFF = 2; //熄灭

    public const int BREATHING = 3; //呼吸

    public const int BLINK = 4; //闪烁

    public const int ORANGEBREATHING = 6; //橙色呼吸

    public const int CYANBREATHING = 7; //青色呼吸

    public const int ORANGEBLINK = 8; //橙色闪烁

    public const int CYANBLINK = 9; //青色闪烁

    public const int ORANGE = 10; //橙色

    public const int CYAN = 11; //青色

    public const int WHITE = 12; //白色

    public const int ORANGE5S = 13; //橙色5秒

    public const int CYAN5S = 14; //青色5秒

    public const int BLINK2S = 15; //闪烁3秒

    public const int ON30PERCENT = 16; //30%默认亮

    public const int DARKORANGE = 17; //暗橙

    public const int DARKCYAN = 18; //暗青

    public const int DARKORANGEHALF = 19; //半亮暗橙

    public const int DARKCYANHALF = 20; //半亮暗青

    public const int ORANGEHALF = 21; //半亮橙

    public const int CYANHALF = 22; //半亮青

    public const int RED = 23; //红

    public const int BLUE = 24; //蓝

    public const int REDBLINK = 25; //红色闪烁

    public const int BLUEBLINK = 26; //蓝色闪烁
}

/// <summary>
/// Alternates the team color and Black, staying at least 0.16 s in each phase, so one on/off cycle
/// takes about 0.32 s.
/// </summary>
public class LightMoudleInfoStateBlink : LightMoudleInfoBaseState // 默认灯闪烁
{
    public float blinkTimer = 0;
    public float blinkTimerCircle = 160;
    public bool isblinklight = true;
    public LightMoudleInfoStateBlink(LightMoudleInfo _parent) : base(_parent)
    {
        state = LightMoudleInfoStateType.BLINK;
    }

    public override void Start()
    {
    }

    public override void Update()
    {
        AllBlinkUpdate();
    }

    private void AllBlinkUpdate()
    {
        if (isblinklight)
        {
            // The color is written on every frame of the phase, not only at the switch, so any
            // other write to this LED is overwritten within a frame.
            LedBarManager.Instance.SetColorByIndex(m_parent.id, m_parent.GetTurnOnColor());

            blinkTimer += GameService.deltaTime;
            if (blinkTimer >= 0.16f)
            {
                blinkTimer = 0;
                isblinklight = false;
            }
        }
        else
        {
            LedBarManager.Instance.SetColorByIndex(m_parent.id, Device_LightColor.Black);

            blinkTimer += GameService.deltaTime;
            if (blinkTimer >= 0.16f)
            {
                blinkTimer = 0;
                isblinklight = true;
            }

        }
    }
}

/// <summary>
/// Shows the team color, then blinks 0.25 s on and 0.25 s off. count grows at the end of each off
/// phase, so after four cycles, about 2 s, the module switches itself to the off state.
/// </summary>
public class LightMoudleInfoStateBlink2S : LightMoudleInfoBaseState // 闪烁3秒
{
    public float blinkTimer = 0;
    public float blinkTimerCircle = 250;
    public bool isblinklight = true;
    public int count = 0;
    public LightMoudleInfoStateBlink2S(LightMoudleInfo _parent) : base(_parent)
    {
        state = LightMoudleInfoStateType.BLINK2S;
        // Writing the color in the constructor lights the LED at once, before the first Update.
        LedBarManager.Instance.SetColorByIndex(m_parent.id, m_parent.GetTurnOnColor());
    }

    public override void Start()
    {
    }

    public override void Update()
    {
        AllBlinkUpdate();
    }

    private void AllBlinkUpdate()
    {
        if (count >= 4)
        {
            // Returns right after handing over to the off state, so this object writes no more
            // colors.
            m_parent.SetState(typeof(LightMoudleInfoStateOff));
            return;
        }

        if (isblinklight)
        {
            LedBarManager.Instance.SetColorByIndex(m_parent.id, m_parent.GetTurnOnColor());

            blinkTimer += GameService.deltaTime;
            if (blinkTimer >= 0.25f)
            {
                blinkTimer = 0;
                isblinklight = false;
            }
        }
        else
        {
            LedBarManager.Instance.SetColorByIndex(m_parent.id, Device_LightColor.Black);

            blinkTimer += GameService.deltaTime;
            if (blinkTimer >= 0.25f)
            {
                blinkTimer = 0;
                isblinklight = true;
                count++;
            }

        }
    }
}

/// <summary>
/// Writes Blue once when created; the empty Update leaves the LED alone until another state writes
/// it.
/// </summary>
public class LightMoudleInfoStateBlue : LightMoudleInfoBaseState // 蓝色
{
    public LightMoudleInfoStateBlue(LightMoudleInfo _parent) : base(_parent)
    {
        state = LightMoudleInfoStateType.BLUE;

        LedBarManager.Instance.SetColorByIndex(m_parent.id, Device_LightColor.Blue);
    }

    public override void Start()
    {
    }

    public override void Update()
    {
    }
}

/// <summary>
/// Same 0.16 s on/off rhythm as the default blink, but with Blue instead of the team color.
/// </summary>
public class LightMoudleInfoStateBlueBlink : LightMoudleInfoBaseState // 蓝色闪烁
{
    public float blinkTimer = 0;
    public float blinkTimerCircle = 160;
    public bool isblinklight = true;
    public LightMoudleInfoStateBlueBlink(LightMoudleInfo _parent) : base(_parent)
    {
        state = LightMoudleInfoStateType.BLUEBLINK;
    }

    public override void Start()
    {
    }

    public override void Update()
    {
        AllBlinkUpdate();
    }

    private void AllBlinkUpdate()
    {
        if (isblinklight)
        {
            LedBarManager.Instance.SetColorByIndex(m_parent.id, Device_LightColor.Blue);

            blinkTimer += GameService.deltaTime;
            if (blinkTimer >= 0.16f)
            {
                blinkTimer = 0;
                isblinklight = false;
            }
        }
        else
        {
            LedBarManager.Instance.SetColorByIndex(m_parent.id, Device_LightColor.Black);

            blinkTimer += GameService.deltaTime;
            if (blinkTimer >= 0.16f)
            {
                blinkTimer = 0;
                isblinklight = true;
            }

        }
    }
}

/// <summary>
/// Pulses the module between its dark and bright team colors; SetLightRate turns the elapsed time
/// into the rate passed to GetTurnOnColor(rate).
/// </summary>
public class LightMoudleInfoStateBreathing : LightMoudleInfoBaseState // 默认灯呼吸
{
    public float setLightRateTimer;
    public float rate;

    public float circle_time = 2.0f;
    public LightMoudleInfoStateBreathing(LightMoudleInfo _parent) : base(_parent)
    {
        state = LightMoudleInfoStateType.BREATHING;
    }

    public override void Start()
    {
    }

    public override void Update()
    {
        AllBreathingUpdate();
    }

    private void AllBreathingUpdate()
    {
        SetLightRate();
        LedBarManager.Instance.SetColorByIndex(m_parent.id, m_parent.GetTurnOnColor(rate));
    }

    /// <summary>
    /// Builds a triangle wave over circle_time. With the default 2 s, the rate climbs from 0 to 1
    /// during the first second and falls back during the second, so it is 0.5 at both 0.5 s and 1.5
    /// s. Once the timer reaches circle_time, the timer and rate reset to 0 and the cycle repeats.
    /// </summary>
    public void SetLightRate()
    {
        this.setLightRateTimer = this.setLightRateTimer + GameService.deltaTime;
        float num = this.circle_time / 2f;
        if (this.setLightRateTimer < num)
        {
            this.rate = this.setLightRateTimer / num;
        }
        else if (this.setLightRateTimer > num && this.setLightRateTimer < this.circle_time)
        {
            this.rate = (this.circle_time - this.setLightRateTimer) / num;
        }
        else
        {
            this.setLightRateTimer = 0f;
            this.rate = 0f;
        }
    }
}

/// <summary>
/// Writes Cyan once, reading the static field at construction so a color loaded by
/// Device_LightColor.LoadConfig applies.
/// </summary>
public class LightMoudleInfoStateCyan : LightMoudleInfoBaseState // 青色
{
    public LightMoudleInfoStateCyan(LightMoudleInfo _parent) : base(_parent)
    {
        state = LightMoudleInfoStateType.CYAN;

        LedBarManager.Instance.SetColorByIndex(m_parent.id, Device_LightColor.Cyan);
    }

    public override void Start()
    {
    }

    public override void Update()
    {
    }
}

/// <summary>
/// Shows Cyan for lasttime seconds, 5 by default, then returns to the team default: the Orange
/// state for teamid 1, the Cyan state for any other team.
/// </summary>
public class LightMoudleInfoStateCyan5S : LightMoudleInfoBaseState // 青色5秒
{
    public float deltatime;

    public float lasttime = 5.0f;
    public LightMoudleInfoStateCyan5S(LightMoudleInfo _parent) : base(_parent)
    {
        state = LightMoudleInfoStateType.CYAN5S;

        LedBarManager.Instance.SetColorByIndex(m_parent.id, Device_LightColor.Cyan);
    }

    public override void Start()
    {
    }

    public override void Update()
    {
        deltatime += GameService.deltaTime;
        if (deltatime >= lasttime)
        {
            if (m_parent.teamid == 1)
            {
                m_parent.SetState(typeof(LightMoudleInfoStateOrange));
            }
            else
            {
                // For other teams this becomes the plain Cyan state, whose constructor writes Cyan
                // again.
                m_parent.SetState(typeof(LightMoudleInfoStateCyan));
            }
        }
    }
}

/// <summary>
/// Cyan counterpart of the blue blink, with the same 0.16 s phases.
/// </summary>
public class LightMoudleInfoStateCyanBlink : LightMoudleInfoBaseState // 青色闪烁
{
    public float blinkTimer = 0;
    public float blinkTimerCircle = 160;
    public bool isblinklight = true;
    public LightMoudleInfoStateCyanBlink(LightMoudleInfo _parent) : base(_parent)
    {
        state = LightMoudleInfoStateType.CYANBLINK;
    }

    public override void Start()
    {
    }

    public override void Update()
    {
        AllBlinkUpdate();
    }

    private void AllBlinkUpdate()
    {
        if (isblinklight)
        {
            LedBarManager.Instance.SetColorByIndex(m_parent.id, Device_LightColor.Cyan);

            blinkTimer += GameService.deltaTime;
            if (blinkTimer >= 0.16f)
            {
                blinkTimer = 0;
                isblinklight = false;
            }
        }
        else
        {
            LedBarManager.Instance.SetColorByIndex(m_parent.id, Device_LightColor.Black);

            blinkTimer += GameService.deltaTime;
            if (blinkTimer >= 0.16f)
            {
                blinkTimer = 0;
                isblinklight = true;
            }

        }
    }
}

/// <summary>
/// Unlike the default breathing, its ends are the fixed Cyan and DarkCyan values rather than the
/// module's team pair, so every team breathes cyan.
/// </summary>
public class LightMoudleInfoStateCyanBreathing : LightMoudleInfoBaseState // 青色呼吸
{
    public float setLightRateTimer;
    public float rate;

    public float circle_time = 2.0f;
    public LightMoudleInfoStateCyanBreathing(LightMoudleInfo _parent) : base(_parent)
    {
        state = LightMoudleInfoStateType.CYANBREATHING;
    }

    public override void Start()
    {
    }

    public override void Update()
    {
        AllBreathingUpdate();
    }

    private void AllBreathingUpdate()
    {
        SetLightRate();
        // Blends from DarkCyan toward Cyan.
        LedBarManager.Instance.SetColorByIndex(m_parent.id, m_parent.GetRateColor(Device_LightColor.Cyan, Device_LightColor.DarkCyan, rate));
    }

    public void SetLightRate()
    {
        this.setLightRateTimer = this.setLightRateTimer + GameService.deltaTime;
        float num = this.circle_time / 2f;
        if (this.setLightRateTimer < num)
        {
            this.rate = this.setLightRateTimer / num;
        }
        else if (this.setLightRateTimer > num && this.setLightRateTimer < this.circle_time)
        {
            this.rate = (this.circle_time - this.setLightRateTimer) / num;
        }
        else
        {
            this.setLightRateTimer = 0f;
            this.rate = 0f;
        }
    }
}

/// <summary>
/// Writes CyanHalf once at construction; Update changes nothing.
/// </summary>
public class LightMoudleInfoStateCyanHalf : LightMoudleInfoBaseState // 半亮青
{
    public LightMoudleInfoStateCyanHalf(LightMoudleInfo _parent) : base(_parent)
    {
        state = LightMoudleInfoStateType.CYANHALF;

        LedBarManager.Instance.SetColorByIndex(m_parent.id, Device_LightColor.CyanHalf);
    }

    public override void Start()
    {
    }

    public override void Update()
    {
    }
}

/// <summary>
/// Writes DarkCyan once at construction, the same dark end that cyan breathing uses.
/// </summary>
public class LightMoudleInfoStateDarkCyan : LightMoudleInfoBaseState // 暗青
{
    public LightMoudleInfoStateDarkCyan(LightMoudleInfo _parent) : base(_parent)
    {
        state = LightMoudleInfoStateType.DARKCYAN;

        LedBarManager.Instance.SetColorByIndex(m_parent.id, Device_LightColor.DarkCyan);
    }

    public override void Start()
    {
    }

    public override void Update()
    {
    }
}
