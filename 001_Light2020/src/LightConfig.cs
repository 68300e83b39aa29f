/*
 * Loads four light strips from an XML file into the static lightDevice array, one LightDevice per
 * child element of the root. Each entry takes its address bytes, color and LED range from that
 * element's attributes. Outpost takes its color from the r, g and b of the LightDevice passed to
 * it.
 */
using System.Xml;

public class LightConfig
{
    public static LightDevice[] lightDevice = new LightDevice[4];
    private static LightConfig m_instance;
    public static LightConfig Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new LightConfig();
            }

            return m_instance;
        }
    }
    /// <summary>
    /// 从路径加载场地灯配置
    /// </summary>
    /// <param name="path"></param>
    public static void LoadConfig(string path)
    {
        //初始化灯条数据
        for (int i = 0; i < 4; i++)
        {
            // The entries are replaced before the file check, so a missing file still leaves four
            // default devices behind the exception.
            lightDevice[i] = new LightDevice();
        }

        if (!System.IO.File.Exists(path))
        {
            throw new System.IO.FileNotFoundException("file not found : " + path);
        }

        XmlDocument doc = new XmlDocument();
        // With no resolver, external DTDs or entities named in the file are not fetched.
        doc.XmlResolver = null;
        doc.Load(path);
        XmlElement root = doc.DocumentElement;
        XmlNodeList xmllist = root.ChildNodes;


        for (int i = 0; i < 4; i++)
        {
            // The first four root children must be elements carrying all nine attributes.
            // byte.Parse throws on values outside 0–255, so LedNum and StartIndex stay at most 255
            // even though they are stored as int.
            XmlElement ms = xmllist[i] as XmlElement;
            lightDevice[i].ip1 = byte.Parse(ms.GetAttribute("IP1"));
            lightDevice[i].ip2 = byte.Parse(ms.GetAttribute("IP2"));
            lightDevice[i].ip3 = byte.Parse(ms.GetAttribute("IP3"));
            lightDevice[i].ip4 = byte.Parse(ms.GetAttribute("IP4"));
            lightDevice[i].r = byte.Parse(ms.GetAttribute("R"));
            lightDevice[i].g = byte.Parse(ms.GetAttribute("G"));
            lightDevice[i].b = byte.Parse(ms.GetAttribute("B"));
            lightDevice[i].lednum = byte.Parse(ms.GetAttribute("LedNum"));
            lightDevice[i].startindex = byte.Parse(ms.GetAttribute("StartIndex"));
        }
    }
}

public class LightDevice
{
    public byte ip1;
    public byte ip2;
    public byte ip3;
    public byte ip4;
    public byte r;
    public byte g;
    public byte b;
    /// <summary>
    /// 灯珠总个数
    /// </summary>
    public int lednum;
    /// <summary>
    /// 灯珠段起始下标
    /// </summary>
    public int startindex;
}
