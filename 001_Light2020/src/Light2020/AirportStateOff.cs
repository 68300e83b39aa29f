/*
 * Blanks the landing-pad board: zeroes the whole RGB buffer, writes black to the first LEDNum
 * LEDs, and sends the buffer to the controller.
 */
namespace Light2020
{
    public class AirportStateOff : AirportBaseState
    {
        public AirportStateOff(Airport _parent) : base(_parent)
        {
            logicState = AirPortState.Airport_Off;
        }

        public override void Update()
        {
            m_parent.ClearLight();

            for (int i = 0; i < m_parent.LEDNum; i++)
            {
                m_parent.Set_SPI_RGB_Value(i, 0, 0, 0);
            }
            m_parent.SPI_RGB_Value_Flush(0, 1);
        }
    }
}
