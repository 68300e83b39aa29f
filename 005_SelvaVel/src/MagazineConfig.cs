/*
 * Reads every BulletBonus element from an XML file into a static array exposed by Config. Each
 * element's integer id, time and bulletNum attributes fill one MagazineConfigItem, which is stored
 * at the array position given by its id.
 */
using System.Xml;
using System.IO;

    public class MagazineConfig
    {

        static MagazineConfigItem[] m_config;

        public static MagazineConfigItem[] Config
        {
            get
            {
                return m_config;
            }
        }

        public static void LoadConfig(string path)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("file not found : " + path);
            }

            XmlDocument doc = new XmlDocument();
            doc.Load(path);

            XmlElement root = doc.DocumentElement;

            XmlNodeList elements = root.GetElementsByTagName("BulletBonus");
            if (elements.Count == 0)
                m_config = null;

            // The array length equals the element count, and each item goes to index id, so ids
            // must run from 0 to Count-1. With three elements, an id of 3 throws
            // IndexOutOfRangeException, and a repeated id overwrites the earlier item and leaves
            // another slot null.
            MagazineConfigItem[] config = new MagazineConfigItem[elements.Count];

            for (int i = 0; i < elements.Count; i++)
            {
                XmlElement element = elements[i] as XmlElement; 

                int id = int.Parse(element.GetAttribute("id"));
                int time = int.Parse(element.GetAttribute("time"));
                int num = int.Parse(element.GetAttribute("bulletNum"));

                config[id] = new MagazineConfigItem();
                config[id].id = id;
                config[id].time = time;
                config[id].bulletNum = num;
            }

            // Assigned only after every element has parsed, so a failure keeps the previous array.
            // With no BulletBonus elements this stores an empty array.
            m_config = config;
        }
    }


    public class MagazineConfigItem
    {
        /// <summary>
        /// 发弹口的id
        /// </summary>
        public int id;

        /// <summary>
        /// 冷却时间
        /// </summary>
        public int time;
        public int bulletNum;
    }
