/// <summary>
/// Light state that sets the parent to red, RGB 255,0,0, on each Update.
/// </summary>
public class BaseLightRed : BaseLightBaseState
{
    public BaseLightRed(BaseRobotDevice _parent) : base(_parent)
    {
        logicState = BaseLightState.BaseLightState_Red;
    }

    public override void Update()
    {
        m_parent.SetRGB(255, 0, 0);
    }
}
