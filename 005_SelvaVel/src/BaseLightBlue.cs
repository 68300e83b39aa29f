/// <summary>
/// Light state that sets the parent to pure blue, RGB 0,0,255, on every Update.
/// </summary>
public class BaseLightBlue : BaseLightBaseState
{
    public BaseLightBlue(BaseRobotDevice _parent) : base(_parent)
    {
        logicState = BaseLightState.BaseLightState_Blue;
    }

    public override void Update()
    {
        m_parent.SetRGB(0, 0, 255);
    }
}
