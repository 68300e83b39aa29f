/*
 * Holds one map offset angle in a static field, tied to a fixed relative XML path and stored in
 * the angle attribute of the first mapoffset element. LoadConfig reads it from the file.
 * UpdateValue changes only the value in memory. WriteConfig then reloads the file, replaces that
 * attribute and saves the whole document back.
 */
using System;
using System.Xml;
using System.IO;

public class MapOffsetConfig
{
    static float m_mapOffset;
    const string config_path = "./Config/MapOffsetConfig.xml";

    public static float MapOffsetAngle
    {
        get { return m_mapOffset; }
    }

    public static void LoadConfig()
    {
        string path = config_path;

        if (!File.Exists(path))
        {
            throw new Exception("file not found : " + path);
        }

        XmlDocument config = new XmlDocument();
        config.Load(path);
        XmlElement root = config.DocumentElement;

        XmlElement mapOffsetElem = root.GetElementsByTagName("mapoffset")[0] as XmlElement;

        // Single.Parse uses the current culture, so the decimal separator in the file must match
        // the machine's settings.
        m_mapOffset = Single.Parse(mapOffsetElem.GetAttribute("angle"));
    }

    public static void WriteConfig()
    {
        string path = config_path;
        if (!File.Exists(path))
        {
            throw new Exception("file not found : " + path);
        }
        XmlDocument config = new XmlDocument();
        config.Load(path);
        XmlElement root = config.DocumentElement;
        XmlElement mapOffsetElem = root.GetElementsByTagName("mapoffset")[0] as XmlElement;
        // Concatenating with an empty string formats the float with the current culture, the same
        // culture LoadConfig parses with.
        mapOffsetElem.SetAttribute("angle", m_mapOffset + "");
        config.Save(path);
    }

    public static void UpdateValue(float var)
    {
        m_mapOffset = var;
    }
}
