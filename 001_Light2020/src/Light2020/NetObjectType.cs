/*
 * Codes 1 to 8 for kinds of networked objects, from infantry and bullets to arena facilities such
 * as the landing pad (7) and the aerial unit (8); no kind uses 0.
 */
namespace Light2020
{
    public class NetObjectType
    {
        /**
         * 联网对象类型
         */
        public const int Infantary = 1;                   // 步兵
        public const int Bullet = 2;                      // 子弹
        public const int ResvcEnergyRune = 3;             // 能量机关
        public const int ResvcSupply = 4;                 // 补给站
        public const int ResvcBaseStation = 5;            // 基地
        public const int ResvcElevator = 6;               // 升降台
        public const int ResvcAirport = 7;                // 停机坪
        public const int Aerial = 8;                      //飞机
    }
}
