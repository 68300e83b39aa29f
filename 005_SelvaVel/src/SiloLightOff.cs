/// <summary>
/// Off state that writes RGB 0, 0, 0 to the parent on every Update.
/// </summary>
public class SiloLightOff : SiloLightBaseState
{
    public SiloLightOff(SiloEnv _parent) : base(_parent) 
    {
        logicState = SiloLightState.SiloLightState_Off;
    }

    public override void Update() 
    {
        m_parent.SetRGB(0, 0, 0);
    }
}
