/// <summary>
/// On state that calls the parent's default SetRGB() on every Update.
/// </summary>
public class SiloLightOn : SiloLightBaseState
{
    public SiloLightOn(SiloEnv _parent) : base(_parent) 
    {
        logicState = SiloLightState.SiloLightState_On;
    }

    public override void Update() 
    {
        m_parent.SetRGB();
    }
}
