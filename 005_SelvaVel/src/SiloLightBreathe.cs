/// <summary>
/// Breathing state that sets the parent's colour scaled by the parent's current rate on every
/// Update.
/// </summary>
public class SiloLightBreathe : SiloLightBaseState
{
    public SiloLightBreathe(SiloEnv _parent) : base(_parent) 
    {
        logicState = SiloLightState.SiloLightState_Breathe;

    }

    public override void Update()
    {
        m_parent.SetRGBWithRate(m_parent.rate);
    }
}
