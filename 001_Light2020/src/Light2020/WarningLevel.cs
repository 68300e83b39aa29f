namespace Light2020
{
    /// <summary>
    /// Warning severity, where 2 is more severe than 1.
    /// </summary>
    public class WarningLevel
    {
        /// <summary>
        /// 警告
        /// </summary>
        public const int LEVEL_ONE = 1;
        /// <summary>
        /// 高级警告
        /// </summary>
        public const int LEVEL_TWO = 2;
    }
}
