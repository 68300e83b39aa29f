/*
 * Reads two IP address strings from an XML file: the ip attribute of the first MapIpAddress
 * element and of the first LogIpAddress element. It keeps them in static fields behind read-only
 * properties. LoadConfig must run before the properties are read, or they return null.
 */
using System.IO;
using System.Xml;

public class IPConfig
{
    static string m_mapIp;
    static string m_logIp;

    public static string MapIPAddress { get { return m_mapIp; } }
    public static string LogIPAddress { get { return m_logIp; } }
    public static void LoadConfig(string path)
    {
        if(!File.Exists(path))
        {
            throw new FileNotFoundException("file not found : " + path);
        }

        XmlDocument config = new XmlDocument();
        config.Load(path);
        XmlElement root = config.DocumentElement;

        XmlElement mapIpElem = root.GetElementsByTagName("MapIpAddress")[0] as XmlElement;
        XmlElement logIpElem = root.GetElementsByTagName("LogIpAddress")[0] as XmlElement;

        m_mapIp = mapIpElem.GetAttribute("ip");
        m_logIp = logIpElem.GetAttribute("ip");
    }
}
