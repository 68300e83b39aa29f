/// <summary>
/// Light state whose Update passes the parent's own rate to SetRGBWithRate on every call.
/// </summary>
public class BaseLightBreathe : BaseLightBaseState {

    public BaseLightBreathe(BaseRobotDevice _parent) : base(_parent) {
        logicState = BaseLightState.BaseLightState_Breathe;
    }

    public override void Update() {
        m_parent.SetRGBWithRate(m_parent.rate);
    }
}
