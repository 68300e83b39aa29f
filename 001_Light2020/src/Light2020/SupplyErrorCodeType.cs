/*
 * Byte error codes for the supply station: 0 means none, 1 to 3 cover gear and selector faults, 4
 * to 6 the three ammo boxes, 7 the release mechanism and 8 the scales test.
 */
namespace Light2020
{
    /**
     * 补给站错误原因
     */
    public class SupplyErrorCodeType
    {
        public const byte None = 0;					// 上电情况下自检上位机下发手动触发自检
        public const byte BulletGear0 = 1;			// 下发退弹命令，0号子弹调节齿轮状态异常，尝试最大的弹舱口调节，然后POS复位
        public const byte BulletGear1 = 2;			// 下发退弹命令，1号子弹调节齿轮状态异常，尝试最大的弹舱口调节，然后POS复位
        public const byte Loadselector0 = 3;		// 将选弹机构拨到弹舱最小口径处位置异常，重置至0发参数，然后POS复位
        public const byte Box0 = 4;				// 弹舱0状态异常
        public const byte Box1 = 5;				// 弹舱1状态异常
        public const byte Box2 = 6;				// 弹舱2状态异常
        public const byte Relase = 7;				// 弹舱打开与关闭异常
        public const byte Scales = 8;				// 天平测试异常
    }
}
