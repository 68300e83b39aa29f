/*
 * Singleton created eagerly, with no other members; Instance always returns the same object.
 */
namespace SelvaVelLog
{
    /// <summary>
    /// 日志管理
    /// </summary>
    public class LogManager
    {
        private static readonly LogManager m_instance = new LogManager();

        public static LogManager Instance
        {
            get { return m_instance; }
        }
    }
}
