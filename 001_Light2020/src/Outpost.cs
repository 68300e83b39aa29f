/*
 * Drives an LED strip that shows a remaining-HP bar. Update turns current_hp out of fix_hp into a
 * count of lit LEDs and switches between state objects; the active state's Update writes per-LED
 * RGB values and flushes them. SetState builds each state from its Type, and SetStateById compares
 * logicState, so a state is rebuilt only when the wanted id changes. Start must run before Update,
 * because SetStateById reads curState. When the client is not logged in, the count is set to the
 * whole strip and the state is left unchanged.
 */
using System;
using System.Windows.Media;

/// <summary>
/// 前哨战
/// </summary>
public class Outpost : BaseLED
{
    /// <summary>
    /// 当前hp
    /// </summary>
    public int current_hp;
    /// <summary>
    /// 总和
    /// </summary>
    public int fix_hp;
    /// <summary>
    /// 当前状态
    /// </summary>
    public OutpostBaseState curState = null;
    /// <summary>
    /// 灯光颜色
    /// </summary>
    public Color m_color;
    public Outpost(int id, LightDevice lightconfig)
        : base(id, lightconfig)
    {
        g_RGBBuf = new byte[4140];
        SetColor(lightconfig.r, lightconfig.g, lightconfig.b);
    }

    public void SetColor(byte r, byte g, byte b)
    {
        m_color = Color.FromArgb(255, r, g, b);
    }

    public override void Start()
    {
        SetState(typeof(OutpostStateOff));
    }

    public override void Update()
    {
        if (DataManager.Instance.LoginStatus == DataManager.LOGIN_STATUS_LOGINED)
        {
            // The count is truncated: LEDNum 60, current_hp 300 and fix_hp 1000 give 18 lit LEDs.
            // A fix_hp of 0 gives 0 instead of dividing by zero.
            if (fix_hp != 0)
            {
                needBrightNum = (int)(LEDNum * (current_hp * 1.0f / fix_hp));
            }
            else
            {
                needBrightNum = 0;
            }

            // HP above fix_hp would otherwise light more LEDs than the strip has.
            if (needBrightNum > LEDNum)
                needBrightNum = LEDNum;

            if (needBrightNum == 0)
            {
                SetStateById(OutpostState.Outpost_Off);
            }
            else
            {
                SetStateById(OutpostState.Outpost_On);
            }
        }
        else
        {
            needBrightNum = LEDNum;
        }
    }
    /// <summary>
    /// 设置当前state
    /// </summary>
    /// <param name="type"></param>
    public void SetState(Type type)
    {
        // The old state is destroyed before its replacement is built. The type needs a constructor
        // taking an Outpost, and construction errors are discarded.
        ServiceObject.Destroy(curState);
        try
        {
            curState = Activator.CreateInstance(type, this) as OutpostBaseState;
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// 根据逻辑状态来设置管状态
    /// </summary>
    /// <param name="status_id"></param>
    public void SetStateById(int status_id)
    {
        // Skipping an unchanged id keeps the per-frame Update from rebuilding the state each time,
        // which would also restart OutpostStateBreathe's timer.
        if (status_id == curState.logicState) return;
        switch (status_id)
        {
            // Unknown ids leave the current state in place.
            default:
                return;
            case OutpostState.Outpost_Off: SetState(typeof(OutpostStateOff)); break;
            case OutpostState.Outpost_On: SetState(typeof(OutpostStateOn)); break;
            case OutpostState.Outpost_Breathe: SetState(typeof(OutpostStateBreathe)); break;
        }
    }
}

/// <summary>
/// Pulses red over a cycle of 1.0 GameService.deltaTime units. It lights the first needBrightNum
/// LEDs from index 0 and blanks the rest up to LEDNum.
/// </summary>
public class OutpostStateBreathe :OutpostBaseState
{
    private float deletatime = 0.0f;
    private float circle_time = 1.0f;
    private float half_circle_time = 0.0f;

    public OutpostStateBreathe(Outpost _parent)
        : base(_parent)
    {
        this.logicState = OutpostState.Outpost_Breathe;
        this.half_circle_time = circle_time / 2f;
    }

    public override void Update()
    {
        deletatime = deletatime + GameService.deltaTime;

        byte temp_r = 0;
        if (deletatime < half_circle_time)
        {
            // Example: at 0.25 into the cycle the level is 255 × 0.25 / 0.5 = 127. At 0.75 it is
            // 255 × 0.25 / 0.5 = 127 again, on the way down.
            temp_r = (byte)(255.0f * deletatime / half_circle_time);
        }
        else if (deletatime > half_circle_time && deletatime < circle_time)
        {
            temp_r = (byte)(255.0f * (circle_time - deletatime) / half_circle_time);
        }
        else
        {
            // Reached at or past the full cycle and also at exactly the half point; either way the
            // cycle restarts dark.
            deletatime = 0;
            temp_r = 0;
        }
        for (int i = 0; i < m_parent.needBrightNum; i++)
        {
            m_parent.Set_SPI_RGB_Value(i, temp_r, 0, 0);
        }
        for (int i = m_parent.needBrightNum; i < m_parent.LEDNum; i++)
        {
            m_parent.Set_SPI_RGB_Value(i, 0, 0, 0);
        }

        m_parent.SPI_RGB_Value_Flush(0, 1);
    }
}

public class OutpostStateOff : OutpostBaseState
{
    public OutpostStateOff(Outpost _parent) : base(_parent)
    {
        logicState = OutpostState.Outpost_Off;
    }
    /// <summary>
    /// Blanks all LEDNum entries from index 0 before flushing.
    /// </summary>
    public override void Update()
    {
        //Update用于刷新颜色
        m_parent.ClearLight();

        for (int i = 0; i < m_parent.LEDNum; i++)
        {
            m_parent.Set_SPI_RGB_Value(i, 0, 0, 0);
        }

        m_parent.SPI_RGB_Value_Flush(0, 1);
    }
}

public class OutpostStateOn : OutpostBaseState
{
    public OutpostStateOn(Outpost _parent) : base(_parent)
    {
        logicState = OutpostState.Outpost_On;
    }
    public override void Update()
    {
        //Update用于刷新颜色
        m_parent.ClearLight();

        // Lays the bar out from startIndex: LEDs below it stay dark, the next needBrightNum take
        // m_color, and the rest up to startIndex + LEDNum stay dark. Example: startIndex 10,
        // LEDNum 60 and 18 lit give 0–9 dark, 10–27 lit and 28–69 dark.
        for (int i = 0; i < m_parent.startIndex; i++)
        {
            m_parent.Set_SPI_RGB_Value(i, 0, 0, 0);
        }

        for (int i = m_parent.startIndex; i < m_parent.startIndex+m_parent.needBrightNum; i++)
        {
            m_parent.Set_SPI_RGB_Value(i, m_parent.m_color.R, m_parent.m_color.G, m_parent.m_color.B);
        }

        for (int i = m_parent.startIndex+m_parent.needBrightNum; i < m_parent.startIndex + m_parent.LEDNum; i++)
        {
            m_parent.Set_SPI_RGB_Value(i, 0, 0, 0);
        }

        m_parent.SPI_RGB_Value_Flush(0, 1);
    }
}

/// <summary>
/// Holds the owning Outpost and the logicState id that SetStateById compares against.
/// </summary>
public class OutpostBaseState : GameServiceObject
{
    public Outpost m_parent;
    /// <summary>
    /// 逻辑状态
    /// </summary>
    public byte logicState = OutpostState.Outpost_Off;
    public OutpostBaseState(Outpost _parent)
    {
        m_parent = _parent;
    }
}

/// <summary>
/// 前哨战状态id
/// </summary>
public class OutpostState
{
    /// <summary>
    /// 前哨战图标关闭
    /// </summary>
    public const int Outpost_Off = 0;
    /// <summary>
    /// 前哨战图标打开
    /// </summary>
    public const int Outpost_On = 1;
    /// <summary>
    /// 前哨战图标呼吸灯
    /// </summary>
    public const int Outpost_Breathe = 2;
}
