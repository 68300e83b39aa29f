/*
 * Base for the landing-pad states: keeps the owning Airport and a logicState code, which each
 * subclass constructor sets and Airport.SetStateById compares to skip rebuilding.
 */
namespace Light2020
{
    public class AirportBaseState : GameServiceObject
    {
        public Airport m_parent;
        public byte logicState = AirPortState.Airport_Off; // 0关灭 1开启 2呼吸
        public AirportBaseState(Airport _parent)
        {
            m_parent = _parent;
        }
    }

    /**
     * 停机坪状态类型  灯灭 开启（整亮） 呼吸灯
     */
    public class AirPortState
    {
        public const int Airport_Off = 0;
        public const int Airport_On = 1;
        public const int Airport_Breathe = 2;
    }
}
