/*
 * Holds exchange-station settings as static fields, which LoadConfig reads from an XML file and
 * read-only properties expose. Until LoadConfig runs, the numbers read as 0 and MonitorIOs as
 * null. Each setting comes from the first element with its tag anywhere under the root, through
 * one fixed attribute: id, value, time or state.
 */
using System.Collections.Generic;
using System.Xml;
using System.IO;

public class ExchangeStationConfig
{

    private static int redExchangeStationID;
    private static int blueExchangeStationID;
    private static int goldMineralValue;
    private static int silverMineralValue;
    private static float timeInterval;
    private static int monitorIOState;
    /// <summary>
    /// Stays null, or keeps the list from an earlier load, when the file has no MonitorIOs element.
    /// </summary>
    private static List<byte> monitorIOs;
    private static float errorTime;
    public static int RedExchangeStationID
    {
        get { return redExchangeStationID; }
    }

    public static int BlueExchangeStationID
    {
        get { return blueExchangeStationID; }
    }

    public static int GoldMineralValue
    {
        get { return goldMineralValue; }
    }

    public static int SilverMineralValue
    {
        get { return silverMineralValue; }
    }

    public static float TimeInterval
    {
        get { return timeInterval; }
    }

    public static int MonitorIOState
    {
        get { return monitorIOState; }
    }

    public static List<byte> MonitorIOs
    {
        get { return monitorIOs; }
    }

    public static float ErrorTime
    {
        get { return errorTime; }
    }

    public static void LoadConfig(string path)
    {
        if (!File.Exists(path))
        {
            throw new FileNotFoundException("file not found : " + path);
        }

        XmlDocument doc = new XmlDocument();
        // With no resolver, external resources that the XML refers to are not fetched while
        // loading.
        doc.XmlResolver = null;
        doc.Load(path);
        XmlElement root = doc.DocumentElement;
        //说明：获取配置里“ExchangeStationID”的id属性，及相应的“value”属性
        XmlElement redExchangeStationIDData = (XmlElement)root.GetElementsByTagName("RedExchangeStationID")[0];
        XmlElement blueExchangeStationIDData = (XmlElement)root.GetElementsByTagName("BlueExchangeStationID")[0];
        XmlElement goldMineralValueData = (XmlElement)root.GetElementsByTagName("GoldMineralValue")[0];
        XmlElement silverMineralValueData = (XmlElement)root.GetElementsByTagName("SilverMineralValue")[0];
        XmlElement timeIntervalData = (XmlElement)root.GetElementsByTagName("TimeInterval")[0];
        XmlElement monitorIOStateData = (XmlElement)root.GetElementsByTagName("MonitorIOState")[0];
        XmlElement errorTimeData = (XmlElement)root.GetElementsByTagName("ErrorTime")[0];

        redExchangeStationID = int.Parse(redExchangeStationIDData.GetAttribute("id"));
        blueExchangeStationID = int.Parse(blueExchangeStationIDData.GetAttribute("id"));
        goldMineralValue = int.Parse(goldMineralValueData.GetAttribute("value"));
        silverMineralValue = int.Parse(silverMineralValueData.GetAttribute("value"));
        // float.Parse uses the current culture, so the decimal separator in the file must match
        // it.
        timeInterval = float.Parse(timeIntervalData.GetAttribute("time"));
        monitorIOState = int.Parse(monitorIOStateData.GetAttribute("state"));
        errorTime = float.Parse(errorTimeData.GetAttribute("time"));

        XmlNodeList monitorIOData = root.GetElementsByTagName("MonitorIOs");
        if (monitorIOData != null && monitorIOData.Count != 0)
        {
            // A fresh list replaces any earlier one. Each MonitorIOs element adds one byte from
            // its io attribute, in document order.
            monitorIOs = new List<byte>();
            foreach (XmlElement tmp in monitorIOData)
            {
                byte io = byte.Parse(tmp.GetAttribute("io"));
                monitorIOs.Add(io);
            }
        }
    }
}
