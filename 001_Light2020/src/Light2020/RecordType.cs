/*
 * Record kinds: HP change is 1, trigger event 2, robot death 3.
 */
namespace Light2020
{
    public class RecordType
    {
        public const int HP_CHANGE = 1;
        public const int TRIGGER_EVENT = 2;
        public const int ROBOT_DEATH = 3;
    }
}
