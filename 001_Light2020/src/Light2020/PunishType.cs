/*
 * Penalty codes reusing HpChangeType's values for the same names; 9, which is over-heat there, has
 * no entry here.
 */
namespace Light2020
{
    public class PunishType
    {
        public const int WARNING = 5;
        public const int OVER_POWER = 6;
        public const int OVER_FREQ = 7;
        public const int OVER_SPEED = 8;
        public const int MODULE_OFFLINE = 10;
        public const int WIFI_OFFLINE = 11;
        public const int SERVER_KILL = 12;
    }
}
