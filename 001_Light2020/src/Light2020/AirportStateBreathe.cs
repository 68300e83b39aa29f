/*
 * Paints the landing-pad board in the pad colour scaled by the shared LEDManager rate, lighting
 * needBrightNum LEDs from startIndex and blanking the rest, then sends the buffer.
 */
namespace Light2020
{
    public class AirportStateBreathe : AirportBaseState
    {
        public AirportStateBreathe(Airport _parent) : base(_parent)
        {
            logicState = AirPortState.Airport_Breathe;
        }
        public override void Update()
        {
            m_parent.ClearLight();
            // The same rate multiplies all three channels, so the colour's channel ratios are kept
            // and only its brightness follows the shared rate.
            byte r = (byte)(m_parent.m_color.R * LEDManager.Instance.rate);
            byte g = (byte)(m_parent.m_color.G * LEDManager.Instance.rate);
            byte b = (byte)(m_parent.m_color.B * LEDManager.Instance.rate);

            // 关灯
            for (int i = 0; i < m_parent.startIndex; i++)
            {
                m_parent.Set_SPI_RGB_Value(i, 0, 0, 0);
            }

            // 有亮度
            for (int i = m_parent.startIndex; i < m_parent.startIndex + m_parent.needBrightNum; i++)
            {
                // Example: startIndex 10, needBrightNum 40 and LEDNum 100 light LEDs 10 to 49,
                // while 0 to 9 and 50 to 109 are set to black.
                m_parent.Set_SPI_RGB_Value(i, r, g, b);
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
