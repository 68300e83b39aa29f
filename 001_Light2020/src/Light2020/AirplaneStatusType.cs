namespace Light2020
{
    /**
     * 飞机状态类型
     */
    public class AirplaneStatusType
    {
        /// <summary>
        /// 没有信号
        /// </summary>
        public const byte AIRPLANE_NONE = 0;
        /// <summary>
        /// 静止但不稳定
        /// </summary>
        public const byte AIRPLANE_NOT_STOP = 1;
        /// <summary>
        /// 稳定
        /// </summary>
        public const byte AIRPLANE_STOP = 2;
    }
}
