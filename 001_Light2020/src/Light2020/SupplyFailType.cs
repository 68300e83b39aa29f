/*
 * Severity bytes 0 to 2: none, warning and error.
 */
namespace Light2020
{
    public class SupplyFailType
    {
        public const byte None = 0;			// 正常
        public const byte Warning = 1;		// 警告
        public const byte Error = 2;			// 错误
    }
}
