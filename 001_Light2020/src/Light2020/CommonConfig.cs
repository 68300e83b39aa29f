/*
 * Loads the server IP from an XML file: the first child of the root must be an element with an IP
 * attribute, and its value replaces both ServerIP and DataManager.LOGIN_IP_LOCAL_ADDR.
 */
using System.Xml;
using System.IO;

namespace Light2020
{
    public class CommonConfig
    {
        private static CommonConfig m_instance = null;
        public static CommonConfig Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new CommonConfig();
                }
                return m_instance;
            }
        }

        public static void LoadConfig(string path)
        {
            // A missing file throws FileNotFoundException before any parsing starts.
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("file not found : " + path);
            }
            XmlDocument document = new XmlDocument();
            document.Load(path);
            XmlElement root = document.DocumentElement;
            XmlNodeList commmonNodes = root.ChildNodes;
            XmlElement common = commmonNodes[0] as XmlElement;
            ServerIP = common.GetAttribute("IP");

            DataManager.LOGIN_IP_LOCAL_ADDR = ServerIP;
        }

        /// <summary>
        /// Default used until LoadConfig runs; both LoadConfig and this field are static, so
        /// neither needs an instance.
        /// </summary>
        public static string ServerIP = "192.168.1.2";
    }
}
