/*
 * Robot state codes, where -1 means not joined, 0 dead and 1 alive.
 */
namespace Light2020
{
    public class RobotStatusType
    {
        public const int NOT_JOIN_BATTLE = -1;
        public const int DEATH = 0;
        public const int ALIVE = 1;
    }
}
