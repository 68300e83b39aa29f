/*
 * Match mode codes numbered 1 to 7; none of them is 0, so 0 matches no mode.
 */
namespace Light2020
{
    public class GameModeType
    {
        public const int STANDARD_MODE = 1;
        public const int ICRA_MODE = 2;
        public const int TECH_CHANLLENGE_MODE = 3;
        public const int STUDENT_MODE = 4;
        public const int USER_A_MODE = 5;
        public const int USER_B_MODE = 6;
        public const int Individual_MODE = 7;
    }
}
