/// <summary>
/// Light state that calls the parent's argument-less SetRGB on each Update.
/// </summary>
public class BaseLightOn : BaseLightBaseState
{
    public BaseLightOn(BaseRobotDevice _parent) : base(_parent)
    {
        logicState = BaseLightState.BaseLightState_On;
    }

    public override void Update()
    {
        m_parent.SetRGB();
    }
}
