/*
 * Match result codes: red win is 1, blue win 2, tie 3.
 */
namespace Light2020
{
    public class GameWinType
    {
        public const int WINNER_RED = 1;
        public const int WINNER_BLUE = 2;
        public const int Tie = 3;
    }
}
