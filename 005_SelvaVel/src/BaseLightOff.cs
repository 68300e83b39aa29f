/// <summary>
/// Light state that writes RGB 0,0,0 to the parent on each Update.
/// </summary>
public class BaseLightOff : BaseLightBaseState
{
    public BaseLightOff(BaseRobotDevice _parent) : base(_parent)
    {
        logicState = BaseLightState.BaseLightState_Off;
    }

    public override void Update()
    {
        m_parent.SetRGB(0, 0, 0);
    }
}
