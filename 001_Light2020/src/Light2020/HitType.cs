/*
 * Hit codes 1 to 4, matching HpChangeType's like-named values.
 */
namespace Light2020
{
    public class HitType
    {
        public const int HIT_GOLF = 2;
        public const int HIT_MISSILE = 4;
        public const int HIT_BULLET = 1;
        public const int HIT_CRASH = 3;
    }
}
