namespace Light2020
{
    public class ATTACKRUNE_LOGIC_STATE
    {
        /// <summary>
        /// The rune logic state packs type and phase together: 0 to 3 are small, 4 to 7 are big.
        /// </summary>
        public const byte Small_Disable = 0;       // 小机关 禁用
        public const byte Small_Available = 1;     // 小机关 可启用
        public const byte Small_Activating = 2;    // 小机关 启用开始
        public const byte Small_Achieved = 3;      // 小机关 启用完毕
        public const byte Big_Disable = 4;         // 大机关 禁用
        public const byte Big_Available = 5;       // 大机关 可启用
        public const byte Big_Activating = 6;      // 大机关 启用开始
        public const byte Big_Achieved = 7;        // 大机关 启用完毕
    }
    // 能量机关类型和状态
    public class ATTACKRUNE_TYPE
    {
        public const byte SmallRune = 0;          // 小机关
        public const byte BigRune = 1;            // 大机关
    }
    //帧缓冲中每个能量机关的颜色(255,0,255,255)为根机关颜色 (255,X,LED1,LED2) 位置同 ATTACK_RUNE_GEOMETRY 结构体成员 led
    public class EnergyRune_LightColor
    {
        /// <summary>
        /// Colours are 0x00RRGGBB, and the top byte is always zero.
        /// </summary>
        public static uint Black = 0x00000000;       //黑
        public static uint White = 0x00ffffff;       //白
        public static uint HalfWhite = 0x007f7f7f;   //半亮白
        public static uint Red = 0x00ff0000;         //红
        public static uint HalfRed = 0x007f0000;     //半亮红
        public static uint Blue = 0x000000ff;        //蓝
        public static uint HalfBlue = 0x0000007f;    //半亮蓝
        public static uint Orange = 0x008f1000;      //橙
        public static uint Cyan = 0x00002013;        //青
    }
}
