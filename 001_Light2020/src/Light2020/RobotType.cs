namespace Light2020
{
    /// <summary>
    /// Robot and field-element type codes; the comments give the matching robot IDs.
    /// </summary>
    public class RobotType
    {
        public const byte INVALID = 0x00;
        public const byte INFANTRY = 0x01;    // 步兵 机器人ID：1，2	
        public const byte HERO = 0x02;    // 英雄 机器人ID：3，4	
        public const byte SAPPER = 0X03;    // 工兵 机器人ID：5，6	
        public const byte GUARD = 0x04;    // 哨兵 机器人ID：7
        public const byte AIRPLANE = 0X05;    // 飞机 机器人ID：8	
        public const byte MISSILE_LAUNCHER = 0x06;    // 导弹发射车 机器人ID：9，10
        public const byte RADAR = 0X07;    // 雷达站 机器人ID：11
        public const byte OUTPOST = 0x08;    // 前哨站  机器人ID：19

        /// <summary>
        /// Field elements start at 0x23 and are not contiguous with the robot types.
        /// </summary>
        public const byte SUPPLY = 0X23;    //补给站    机器人ID：35
        public const byte ISLAND = 0X24;    //中立岛    机器人ID：36
        public const byte MAIN_BUFF = 0X25;  // 增益区  37
        public const byte AIRPORT = 0X26; //无动力停机坪 38
        public const byte LIFT = 0x27; //升降台 39
        public const byte FLYCAT = 0x28; //飞行撞击支架 40
        public const byte SUPPLYSCREEN = 0x29; // 补给动画控制

        public const byte MISSILESILO = 0x30;
        // 子弹发射导弹 导弹发射井 48
        public const byte FIREPOINT = 0x34;//发射点特效 52
        public const byte TIMNECOUNT = 0x35; //倒计时 53
        public const byte GROUNDLIGHTEFFECT = 0x36; //飞机次级效果 54

        public const byte SERVERUI = 0x40; // serverui 64

        public const byte PCCLIENT = 0x50;             //打击点客户端
        public const byte BASESTATION = 0x80;//友方基地
        /// <summary>
        /// Wildcards: 0xFE means every robot except the base, 0xFF means every type.
        /// </summary>
        public const byte ROBOT_BUT_BASE = 0xFE;    //  宏:机器人除基地。
        public const byte ROBOT_TYPE_ALL = 0XFF;        //  宏:全部兵种。
    }

}
