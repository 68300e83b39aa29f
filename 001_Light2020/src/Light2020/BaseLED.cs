/*
 * Holds one networked LED strip's address, size and RGB byte buffer, and sends that buffer to the
 * controller. The constructor copies the configuration and works out how many DMX blocks the strip
 * needs. The state objects then clear the buffer, write per-LED colours with Set_SPI_RGB_Value,
 * and push the result with SPI_RGB_Value_Flush.
 */
using System;

namespace Light2020
{
    /**
     * LED灯珠对象
     */
    public class BaseLED : GameServiceObject
    {
        public int id;                                           // 编号
        public byte[] IP;   // LED灯IP                              
        public int LEDNum;  // 灯珠数量                             
        public int startIndex;// 起点灯珠配置编号                   
        public byte r;      // 灯珠初始颜色r值 可能无用             
        public byte g;      // g值                                  
        public byte b;      // b值                                  
        public int needBrightNum = 0;   // 需要点亮的灯珠数量       
        /// <summary>
        /// Allocated by the subclass (Airport uses 4140 bytes); it is null here, so ClearLight and
        /// Set_SPI_RGB_Value need a subclass to set it first.
        /// </summary>
        public byte[] g_RGBBuf = null;  // RGB缓冲区                 
        public int DMXNum = 0;  // DMX地址识别号                     
        public BaseLED(int _id, LightDevice _config)             // 构造函数
        {
            id = _id;

            IP = new byte[4];   // IP地址
            IP[0] = _config.ip1;
            IP[1] = _config.ip2;
            IP[2] = _config.ip3;
            IP[3] = _config.ip4;

            LEDNum = _config.lednum;

            startIndex = _config.startindex;

            // Ceiling of LEDNum * 3 / 510: 300 LEDs give 900 bytes, and 900 / 510 is 1 with a
            // remainder, so DMXNum becomes 2.
            if (LEDNum * 3 % 510 == 0)  // 计算DMXNum
            {
                DMXNum = LEDNum * 3 / 510;
            }
            else
            {
                DMXNum = LEDNum * 3 / 510 + 1;
            }

            r = _config.r;
            g = _config.g;
            b = _config.b;
        }

        /**
         * 设置灯珠的RBG值
         */
        public void Set_SPI_RGB_Value(int Seq, byte Red, byte Green, byte Blue)
        {
            if (Seq > 1380)
            {
                Console.WriteLine("控制器最大可控1024点");
            }
            else
            {
                // Every 170 LEDs start a new block, and each block is padded by 2 bytes, so block
                // k begins at byte 512k; LED 170 lands at 510 + 2 = 512. Bytes are stored in
                // green, red, blue order.
                int Seq_DMX = Seq / 170;
                g_RGBBuf[(Seq) * 3 + (Seq_DMX) * 2] = Green;
                g_RGBBuf[(Seq) * 3 + (Seq_DMX) * 2 + 1] = Red;
                g_RGBBuf[(Seq) * 3 + (Seq_DMX) * 2 + 2] = Blue;
            }
        }

        /**
         * 清空灯光
         */
        public void ClearLight()
        {
            for (int i = 0; i < g_RGBBuf.Length; i++)
            {
                g_RGBBuf[i] = 0;
            }
        }

        /**
         * 将缓冲区数据发送给控制器
         */
        public void SPI_RGB_Value_Flush(uint LED_Num, byte Out_Mode)
        {

            FQ512NET.Set_RemoteIp(IP[0], IP[1], IP[2], IP[3]);

            for (int i = 0; i < DMXNum; i++)
            {
                FQ512NET.Send_FQ512Net_DmxPacket(0, 0, (byte)i, Out_Mode, 0, ref g_RGBBuf[0]);
            }
            // An extra update-all hard command follows the packets only when the mode is OUT_Temp.
            if (Out_Mode == FQ512NET.OUT_Temp)
            {
                byte[] pBuf;
                pBuf = new byte[1];
                FQ512NET.Set_FQ512Net_HardCommand(FQ512NET.Set_OpUpdateAllDmxOut, 0, ref pBuf[0]);
            }
        }


    }
}
