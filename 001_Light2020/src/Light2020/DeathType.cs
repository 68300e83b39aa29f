/*
 * Death cause codes whose values match the same names in HpChangeType, except that 4 is named
 * HIT_GUN here; they are declared out of numeric order.
 */
namespace Light2020
{
    public class DeathType
    {
        public const int HIT_GOLF = 2;
        public const int HIT_GUN = 4;
        public const int HIT_BULLET = 1;
        public const int HIT_CRASH = 3;
        public const int WARNING = 5;
        public const int OVER_POWER = 6;
        public const int OVER_FREQ = 7;
        public const int OVER_SPEED = 8;
        public const int MODULE_OFFLINE = 10;
        public const int WIFI_OFFLINE = 11;
        public const int SERVER_KILL = 12;
        public const int OVER_HEAT = 9;
    }

}
