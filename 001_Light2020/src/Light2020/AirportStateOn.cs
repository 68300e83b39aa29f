/*
 * Paints the landing-pad board in the full pad colour over needBrightNum LEDs starting at
 * startIndex, blanks the LEDs before and after that run, and sends the buffer.
 */
namespace Light2020
{
    public class AirportStateOn : AirportBaseState
    {
        public AirportStateOn(Airport _parent) : base(_parent)
        {
            logicState = AirPortState.Airport_On;
        }
        public override void Update()
        {
            m_parent.ClearLight();

            // 关灯
            for (int i = 0; i < m_parent.startIndex; i++)
            {
                m_parent.Set_SPI_RGB_Value(i, 0, 0, 0);
            }

            // 有亮度
            for (int i = m_parent.startIndex; i < m_parent.startIndex + m_parent.needBrightNum; i++)
            {
                // Unlike the breathing state, the colour is used unscaled, so lit LEDs keep a
                // constant brightness; when needBrightNum equals LEDNum the whole run is lit.
                m_parent.Set_SPI_RGB_Value(i, m_parent.m_color.R, m_parent.m_color.G, m_parent.m_color.B);
            }

            // 关灯
            for (int i = m_parent.startIndex + m_parent.needBrightNum; i < m_parent.startIndex + m_parent.LEDNum; i++)
            {
                m_parent.Set_SPI_RGB_Value(i, 0, 0, 0);
            }
            m_parent.SPI_RGB_Value_Flush(0, 1);// 发送给UDP
        }
    }
}
