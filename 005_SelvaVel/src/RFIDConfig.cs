/*
 * Loads three integer invalid-time settings from the time attribute of XML elements into static
 * fields that are exposed through read-only properties, so they read zero until LoadConfig runs. A
 * fractional value makes int.Parse throw, and a missing element or attribute also makes the load
 * fail.
 */
using System;
using System.IO;
using System.Xml;

public class RFIDConfig
{
    #region 属性
    static int baseInvalidTime;
    public static int BaseInvalidTime
    {
        get { return baseInvalidTime; }
    }
    static int islandInvalidTime;

    public static int IslandInvalidTime
    {
        get { return islandInvalidTime; }
    }

    static int outpostInvalidTime;

    public static int OutpostInvalidTime
    {
        get { return outpostInvalidTime; }
    }

    #endregion
    public static void LoadConfig(string path)
    {

        if (!File.Exists(path))
            throw new Exception("file not found" + path);
        XmlDocument doc = new XmlDocument();
        doc.Load(path);

        XmlElement root = doc.DocumentElement;
        XmlElement baseInvalidTime = (XmlElement)root.GetElementsByTagName("BaseInvalidTime")[0];
        XmlElement islandInvalidTime = (XmlElement)root.GetElementsByTagName("IslandInvalidTime")[0];
        XmlElement outpostInvalidTime = (XmlElement)root.GetElementsByTagName("OutpostInvalidTime")[0];

        RFIDConfig.baseInvalidTime = int.Parse(baseInvalidTime.GetAttribute("time"));
        RFIDConfig.islandInvalidTime = int.Parse(islandInvalidTime.GetAttribute("time"));
        RFIDConfig.outpostInvalidTime = int.Parse(outpostInvalidTime.GetAttribute("time"));
    }
}
