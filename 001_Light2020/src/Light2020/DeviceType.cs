/*
 * Byte identifiers for device and module kinds. Modules run from 0x01 to 0x0f, while 0x93, 0x80
 * for the host PC and 0xff for all devices lie outside that range.
 */
namespace Light2020
{
    public class DeviceType
    {
        public const byte MAIN_CONTROLLER = 0x01;      // 主控模块  
        public const byte AMOR = 0X02;                 // 装甲模块
        public const byte SHOOTER = 0x03;              // 射击模块
        public const byte RFID = 0X04;                 // 感应模块
        public const byte BLOOD_BAR = 0x05;		       // 血条模块
        public const byte CAMERA = 0X06;			   // 相机模块
        public const byte VIDEO_TRANSFER = 0X07;       // 图传模块
        public const byte WIFI = 0x08;                 // WIFI模块
        public const byte MOTOR_DRIVER = 0X09;         // 电机驱动
        public const byte ROBOT_CONTROL = 0X0a;        // 机器人主控模块
        public const byte BLOOD_POOL = 0x0b;           // 回血池
        public const byte TRAP = 0X0c;                 // 机关传感器
        public const byte AIRCRAFT_TRIGGER = 0X0d;     // 飞机触发器
        public const byte LOCATOR = 0X0e;              // 定位模块
        public const byte POWERMGR = 0X0f;             // 功率管理模块

        public const byte BASEROBOT_MODULE = 0X93;     // 机器人设别模块

        public const byte PC = 0x80;                   // 上位机
        /// <summary>
        /// 0xff is the largest byte value, so it cannot collide with any other code in this class.
        /// </summary>
        public const byte ALL = 0xff;                  // 所有设备
    }
}
