/// <summary>
/// Base for the silo light states: it holds the owning SiloEnv and a logicState code, which each
/// subclass sets to one of the SiloLightState constants.
/// </summary>
public class SiloLightBaseState : GameServiceObject
{
    public SiloEnv m_parent;
    public byte logicState = 0;

    public SiloLightBaseState(SiloEnv _parent)
    {
        m_parent = _parent;
    }
}

public class SiloLightState
{
    public const int SiloLightState_Off = 0;
    public const int SiloLightState_On = 1;
    public const int SiloLightState_Breathe = 2;
    public const int SiloLightState_Blink = 3;
    public const int SiloLightState_SlowBlink = 4;
}
