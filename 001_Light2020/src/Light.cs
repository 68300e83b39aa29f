/// <summary>
/// Declares the numeric codes passed to SeChunkLight for bar chunks, a small record of team, area
/// id and name, and the loader for the IP bytes of five bar devices. Codes 1 to 8 use the same
/// numbering as LightBaseStateType, and 9 and 10 add two blinking codes. LightBarConfig.LoadConfig
/// fills the static lightDevice array from an XML file, with one child element per device.
/// </summary>
public class LightLEDState
{
    public const int ON = 1; //默认亮

    public const int OFF = 2; //熄灭

    public const int BREATHING = 3; //呼吸

    public const int BLINK = 4; //闪烁

    public const int COUNTDOWN10 = 5;

    public const int REDWIN = 6;

    public const int BLUEWIN = 7;

    public const int DRAW = 8;

    public const int REDBLINK = 9;

    public const int BLUEBLINK = 10;

}

public class LightAreaInfo
{
    public int teamid;
    public int area_id;
    public string name;

    public LightAreaInfo(int _teamid, int _id, string _name)
    {
        this.teamid = _teamid;
        this.area_id = _id;
        this.name = _name;
    }
}

public class LightBarConfig
{
    public static LightBarDevice[] lightDevice = new LightBarDevice[5];

    /// <summary>
    /// Creates all five devices before checking the file, so on a missing file the array still
    /// holds fresh devices with zero bytes when the exception is thrown. Children are matched to
    /// devices by position, and each IP1 to IP4 attribute must parse as a decimal number from 0 to
    /// 255 or byte.Parse throws.
    /// </summary>
    public static void LoadConfig(string path)
    {
        for (int i = 0; i < 5; i++)
        {
            lightDevice[i] = new LightBarDevice();
        }

        if (!System.IO.File.Exists(path))
        {
            throw new System.IO.FileNotFoundException("file not found : " + path);
        }

        var xml = new System.Xml.XmlDocument();
        xml.Load(path);

        System.Xml.XmlElement document = xml.DocumentElement;
        System.Xml.XmlNodeList xmlNodeList1 = document.ChildNodes;

        for (int i = 0; i < lightDevice.Length; i++)
        {
            System.Xml.XmlElement sysConfig = xmlNodeList1[i] as System.Xml.XmlElement;

            lightDevice[i].ip1 = byte.Parse(sysConfig.GetAttribute("IP1"));
            lightDevice[i].ip2 = byte.Parse(sysConfig.GetAttribute("IP2"));
            lightDevice[i].ip3 = byte.Parse(sysConfig.GetAttribute("IP3"));
            lightDevice[i].ip4 = byte.Parse(sysConfig.GetAttribute("IP4"));
        }
    }

    private static LightConfig m_instance;
    /// <summary>
    /// Created on first access and reused afterwards.
    /// </summary>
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
}

public class LightBarDevice
{
    public byte ip1;
    public byte ip2;
    public byte ip3;
    public byte ip4;
};
