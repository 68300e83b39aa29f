/*
 * Loads an upgrade table from XML: a begin point count, two level point values, and for each of
 * four levels the HP, fix power and shoot speed values for hero and infantry. LoadConfig rebuilds
 * both four-entry arrays, then fills them from the children of the HP, CachesPower and ShootSpeed
 * elements, with child i going to entry i. PerformanceDef's constants 0, 1 and 2 name the three
 * stat kinds, and PerformanceConfig repeats them as UP_TYPE values.
 */
using System;
using System.IO;
using System.Xml;

public class PerformanceDef
{
    public const int HP = 0;
    public const int FixPower = 1;
    public const int ShootSpeed = 2;
}

/// <summary>
/// One level of the upgrade table; subPoint is a single value shared by all three stats of that
/// level.
/// </summary>
public class PerformanceInfo
{
    public int subPoint;
    public int hp;
    public int fixPower;
    public int shootSpeed;
}

public class PerformanceConfig
{
    // 性能提升类型 (RobotManager.UpPerformance)
    public const int UP_TYPE_HP = PerformanceDef.HP;
    public const int UP_TYPE_POWER = PerformanceDef.FixPower;
    public const int UP_TYPE_SHOOTSPEED = PerformanceDef.ShootSpeed;

    private static int beginCount;
    private static int level2Point;
    private static int level3Point;
    private static PerformanceInfo[] infantry;
    private static PerformanceInfo[] hero;

    public static int BeginCount { get { return beginCount; } }
    public static int Level2Point { get { return level2Point; } }
    public static int Level3Point { get { return level3Point; } }
    /// <summary>
    /// These return the arrays themselves, so changes made by a caller show in later reads.
    /// </summary>
    public static PerformanceInfo[] Infantry { get { return infantry; } }
    public static PerformanceInfo[] Hero { get { return hero; } }

    /// <summary>
    /// 加载配置
    /// </summary>
    public static void LoadConfig(string path)
    {
        if (!File.Exists(path)) throw new Exception("file not found" + path);

        XmlDocument doc = new XmlDocument();
        doc.Load(path);
        XmlElement xmlelem = doc.DocumentElement;

        XmlElement xml_point = xmlelem.GetElementsByTagName("BeginPoint")[0] as XmlElement;
        XmlElement xml_level2 = xmlelem.GetElementsByTagName("Level2AddPoint")[0] as XmlElement;
        XmlElement xml_level3 = xmlelem.GetElementsByTagName("Level3AddPoint")[0] as XmlElement;

        XmlElement xml_HP = xmlelem.GetElementsByTagName("HP")[0] as XmlElement;
        XmlElement xml_fixPower = xmlelem.GetElementsByTagName("CachesPower")[0] as XmlElement;
        XmlElement xml_shootSpeed = xmlelem.GetElementsByTagName("ShootSpeed")[0] as XmlElement;

        beginCount = int.Parse(xml_point.GetAttribute("value"));
        level2Point = int.Parse(xml_level2.GetAttribute("value"));
        level3Point = int.Parse(xml_level3.GetAttribute("value"));

        // Fresh arrays on each load; an entry whose child node is absent keeps 0 for that stat.
        hero = new PerformanceInfo[4];
        infantry = new PerformanceInfo[4];
        for (int i = 0; i < 4; i++)
        {
            hero[i] = new PerformanceInfo();
            infantry[i] = new PerformanceInfo();
        }

        XmlNodeList hpNodeList = xml_HP.ChildNodes;
        XmlNodeList fixPowerNodeList = xml_fixPower.ChildNodes;
        XmlNodeList shootSpeedNodeList = xml_shootSpeed.ChildNodes;

        // More than four children in a table makes hero[i] throw IndexOutOfRangeException, and a
        // non-element child such as a comment casts to null and throws on GetAttribute.
        for (int i = 0; i < hpNodeList.Count; i++)
        {
            XmlElement oneNode = hpNodeList[i] as XmlElement;
            // subPoint is written by every table, so when the tables disagree the ShootSpeed value
            // wins. Example: a child with subPoint="2" hero="100" infantry="80" at index 1 sets
            // hero[1].hp to 100, infantry[1].hp to 80 and both subPoint values to 2.
            hero[i].subPoint = int.Parse(oneNode.GetAttribute("subPoint"));
            hero[i].hp = int.Parse(oneNode.GetAttribute("hero"));
            infantry[i].subPoint = int.Parse(oneNode.GetAttribute("subPoint"));
            infantry[i].hp = int.Parse(oneNode.GetAttribute("infantry"));
        }
        for (int i = 0; i < fixPowerNodeList.Count; i++)
        {
            XmlElement oneNode = fixPowerNodeList[i] as XmlElement;
            hero[i].subPoint = int.Parse(oneNode.GetAttribute("subPoint"));
            hero[i].fixPower = int.Parse(oneNode.GetAttribute("hero"));
            infantry[i].subPoint = int.Parse(oneNode.GetAttribute("subPoint"));
            infantry[i].fixPower = int.Parse(oneNode.GetAttribute("infantry"));
        }
        for (int i = 0; i < shootSpeedNodeList.Count; i++)
        {
            XmlElement oneNode = shootSpeedNodeList[i] as XmlElement;
            hero[i].subPoint = int.Parse(oneNode.GetAttribute("subPoint"));
            hero[i].shootSpeed = int.Parse(oneNode.GetAttribute("hero"));
            infantry[i].subPoint = int.Parse(oneNode.GetAttribute("subPoint"));
            infantry[i].shootSpeed = int.Parse(oneNode.GetAttribute("infantry"));
        }
    }
}
