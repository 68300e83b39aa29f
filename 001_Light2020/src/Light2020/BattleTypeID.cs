/*
 * Numeric codes for battle events; each value from 1 to 19 matches the like-named HpChangeType
 * constant, so HpChangeType.HpChangeDescription can label these codes too. Code 19 is named
 * RECVER_PERFORMANCE here.
 */
namespace Light2020
{
    public class BattleTypeID
    {
        public const int HIT_BULLET = 1;
        public const int HIT_GOLF = 2;
        public const int HIT_CRASH = 3;
        public const int HIT_MISSILE = 4;
        public const int WARNING = 5;
        public const int OVER_POWER = 6;
        public const int OVER_FREQ = 7;
        public const int OVER_SPEED = 8;
        public const int OVER_HEAT = 9;
        public const int MODULE_OFFLINE = 10;
        public const int WIFI_OFFLINE = 11;
        public const int SERVER_KILL = 12;
        public const int RECOVER_SAPPER = 13;
        public const int RECOVER_RFID = 14;
        public const int RECOVER_AIRPORT = 15;
        public const int SERVER_RESET = 16;
        public const int RECOVER_GUARD_KILL = 17;
        public const int RECOVER_GUARD_ATTACK = 18;
        public const int RECVER_PERFORMANCE = 19;
    }
}
