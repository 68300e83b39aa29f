/*
 * Process-wide singleton holding match progress, pause and timing values, login status and the
 * server address.
 */
namespace Light2020
{
    public class DataManager
    {
        public const int LOGIN_PORT = 15862;                      // 登录端口
        public const int LOGIN_STATUS_NORMAL = 0x00;            // 登录状态 正常
        public const int LOGIN_STATUS_LOGINED = 0x01;           // 登录状态 已登录
        public const int LOGIN_STATUS_DISCONNECTED = 0x02;     // 登录状态 已断开

        private static DataManager m_instance = null;
        /// <summary>
        /// Compared against GameProgressType codes; Airport.Update lights boards by energy only
        /// when this is BATTLE or FREEZE.
        /// </summary>
        public int progress = 0;

        // 暂停
        public bool isPaused = false;

        internal float passTime = 0;
        internal float leftTime = 0;

        public const int TOTAL_ROBOT_NUM = 22;
        public const int TOTAL_CLIENT_NUM = 12;
        public static DataManager Instance
        {
            get
            {
                if (m_instance == null)
                    m_instance = new DataManager();
                return m_instance;
            }
        }
        private DataManager()
        {
            
        }

        #region Remote Node Info
        /// <summary>
        /// GateManager.OnDisconnectSuccess resets LOGIN_STATUS_LOGINED back to LOGIN_STATUS_NORMAL.
        /// </summary>
        public int LoginStatus = LOGIN_STATUS_NORMAL; // 登录状态
        /// <summary>
        /// Static, so CommonConfig.LoadConfig can overwrite it from the config file without an
        /// instance.
        /// </summary>
        public static string LOGIN_IP_LOCAL_ADDR = "192.168.1.2";// 服务器地址，由配置文件设置
        #endregion
    }
}
