namespace Light2020
{
    public class WinMode
    {
        /// <summary>
        /// 基地血量最高判断获胜
        /// </summary>
        public const int BASEBLOOD = 1;
        /// <summary>
        /// 机器人血量和判断获胜
        /// </summary>
        public const int ALLROBOTBLOOD = 2;
        /// <summary>
        /// 机器人存活数量判断获胜
        /// </summary>
        public const int ROBOTALIVENUMBER = 3;
    }
}
