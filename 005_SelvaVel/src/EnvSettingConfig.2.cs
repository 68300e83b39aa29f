/*
 * Reads the game's timing and bullet settings from an XML file into static properties that the
 * supply code reads later. LoadConfig must run before anything reads them, because every property
 * starts at its default until then. It finds each setting by tag name and takes the first match at
 * any depth. It parses a "time" or "number" attribute from that match, then rebuilds the two event
 * arrays from every AddBulletEvent and ElevatorEvent element, in document order.
 */
using System.IO;
using System.Xml;

public class EnvSettingConfig
{
    public static void LoadConfig(string path)
    {
        // The existence check makes a missing file fail with a FileNotFoundException that names
        // the path, before XmlDocument.Load is tried.
        if (!File.Exists(path))
        {
            throw new FileNotFoundException("file not found : " + path);
        }
        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.Load(path);
        XmlElement documentElement = xmlDocument.DocumentElement;
        // If a tag is absent, indexing the empty node list yields null. The later GetAttribute
        // call then throws a NullReferenceException. All lookups happen before any assignment, so
        // a missing FreedXXXTimeout element leaves LiftTimeout through the preceding values
        // already overwritten by this load.
        XmlElement xmlElement = documentElement.GetElementsByTagName("LiftTimeout")[0] as XmlElement;
        XmlElement xmlElement2 = documentElement.GetElementsByTagName("FlycatTimeout")[0] as XmlElement;
        XmlElement xmlElement3 = documentElement.GetElementsByTagName("ReloadTimeout")[0] as XmlElement;
        XmlElement xmlElement4 = documentElement.GetElementsByTagName("Freed50Timeout")[0] as XmlElement;
        XmlElement xmlElement5 = documentElement.GetElementsByTagName("Freed100Timeout")[0] as XmlElement;
        XmlElement xmlElement6 = documentElement.GetElementsByTagName("Freed200Timeout")[0] as XmlElement;
        XmlElement xmlElement7 = documentElement.GetElementsByTagName("StartBulletNumber")[0] as XmlElement;
        XmlElement xmlElement8 = documentElement.GetElementsByTagName("AddBulletTimeSpan")[0] as XmlElement;
        XmlElement xmlElement9 = documentElement.GetElementsByTagName("AddBulletNumber")[0] as XmlElement;
        XmlElement xmlElement10 = documentElement.GetElementsByTagName("StopAddBulletTime")[0] as XmlElement;
        // float.Parse follows the current culture's decimal separator. A missing attribute comes
        // back as an empty string and throws a FormatException.
        EnvSettingConfig.LiftTimeout = float.Parse(xmlElement.GetAttribute("time"));
        EnvSettingConfig.FlycatTimeout = float.Parse(xmlElement2.GetAttribute("time"));
        EnvSettingConfig.ReloadTimeout = float.Parse(xmlElement3.GetAttribute("time"));
        EnvSettingConfig.Freed50Timeout = float.Parse(xmlElement4.GetAttribute("time"));
        EnvSettingConfig.Freed100Timeout = float.Parse(xmlElement5.GetAttribute("time"));
        EnvSettingConfig.Freed200Timeout = float.Parse(xmlElement6.GetAttribute("time"));
        EnvSettingConfig.StartBulletNum = int.Parse(xmlElement7.GetAttribute("number"));
        // SupplyManager multiplies this value by 1000 to get a timer interval, so the file gives
        // it in seconds. For example, 60 becomes 60000.
        EnvSettingConfig.AddBulletTimeSpan = int.Parse(xmlElement8.GetAttribute("time"));
        EnvSettingConfig.AddBulletNum = int.Parse(xmlElement9.GetAttribute("number"));
        // SupplyManager compares this value with the game's elapsed time to stop the periodic
        // bullet top-up.
        EnvSettingConfig.StopAddBulletTime = int.Parse(xmlElement10.GetAttribute("time"));
        XmlNodeList elementsByTagName = documentElement.GetElementsByTagName("AddBulletEvent");
        // When no matching elements exist, the array is left as it was. That is null if no earlier
        // load found any.
        if (elementsByTagName != null && elementsByTagName.Count != 0)
        {
            // The array is sized exactly to the match count, and entry i is the i-th element in
            // document order.
            EnvSettingConfig.BulletEventArr = new BulletEventBox[elementsByTagName.Count];
            for (int i = 0; i < elementsByTagName.Count; i++)
            {
                XmlElement xmlElement11 = (XmlElement)elementsByTagName[i];
                EnvSettingConfig.BulletEventArr[i] = new BulletEventBox();
                EnvSettingConfig.BulletEventArr[i].time = int.Parse(xmlElement11.GetAttribute("time"));
                EnvSettingConfig.BulletEventArr[i].bulletNum = int.Parse(xmlElement11.GetAttribute("bullet"));
            }
        }
        XmlNodeList elementsByTagName2 = documentElement.GetElementsByTagName("ElevatorEvent");
        if (elementsByTagName2 != null && elementsByTagName2.Count != 0)
        {
            EnvSettingConfig.ElevatorEventArr = new ElevatorEventBox[elementsByTagName2.Count];
            for (int i = 0; i < elementsByTagName2.Count; i++)
            {
                XmlElement xmlElement11 = (XmlElement)elementsByTagName2[i];
                EnvSettingConfig.ElevatorEventArr[i] = new ElevatorEventBox();
                EnvSettingConfig.ElevatorEventArr[i].time = int.Parse(xmlElement11.GetAttribute("time"));
                // The value attribute is stored as a raw string without parsing.
                EnvSettingConfig.ElevatorEventArr[i].state = xmlElement11.GetAttribute("value");
            }
        }
    }

    public static float LiftTimeout { get; private set; }

    public static float FlycatTimeout { get; private set; }

    /// <summary>
    /// A value of exactly -1 makes SupplyEnv skip creating reload ack waiters.
    /// </summary>
    public static float ReloadTimeout { get; private set; }

    public static float Freed50Timeout { get; private set; }

    public static float Freed100Timeout { get; private set; }

    public static float Freed200Timeout { get; private set; }

    public static int StartBulletNum { get; private set; }

    public static int AddBulletTimeSpan { get; private set; }

    public static int AddBulletNum { get; private set; }

    public static int StopAddBulletTime { get; private set; }

    /// <summary>
    /// SupplyManager copies each entry into a fresh timing box when a battle starts.
    /// </summary>
    public static BulletEventBox[] BulletEventArr { get; private set; }

    public static ElevatorEventBox[] ElevatorEventArr { get; private set; }
}
