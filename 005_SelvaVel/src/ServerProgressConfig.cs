/*
 * Keeps match phase durations and end conditions in static fields, filled from an XML file and
 * read through static getters. WriteConfig produces a file with the four phase times. LoadConfig
 * reads those times plus the two end-condition elements, replacing earlier values. Every getter
 * returns 0 or null until LoadConfig has run. The lazily created Instance carries no state of its
 * own, since all fields are static.
 */
using System.Collections.Generic;
using System.Xml;
using System.IO;

public class ServerProgressConfig
{
    static float m_prerareTime;
    static float m_selfcheckTime;
    static float m_freezeTime;
    static float m_battleTime;

    static int m_conditionTimeNotOver;
    static int m_conditionTimeOver;
    public static float PrepareTime
    {
        get { return m_prerareTime; }
    }

    public static float SelfcheckTime
    {
        get { return m_selfcheckTime; }
    }

    public static float FreezeTime
    {
        get { return m_freezeTime; }
    }

    public static float BattleTime
    {
        get { return m_battleTime; }
    }

    /// <summary>
    /// Stays null until LoadConfig runs, so reading BattleCondition earlier returns null.
    /// </summary>
    static Dictionary<int, string> m_battleCondition = null;

    public static int ConditionTimeNotOver
    {
        get { return m_conditionTimeNotOver; }
    }
    public static int ConditionTimeOver
    {
        get { return m_conditionTimeOver; }
    }
    public static Dictionary<int, string> BattleCondition
    {
        get { return m_battleCondition; }
    }

    static ServerProgressConfig m_instance;

    /// <summary>
    /// Creates the object on first access; it exposes nothing beyond the static members.
    /// </summary>
    public static ServerProgressConfig Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new ServerProgressConfig();
            }
            return m_instance;
        }
    }





    /// <summary>
    /// Writes prepare 160, self-check 20, countdown 5 and battle 420 as time attributes, to a path
    /// relative to the current working directory. An existing file at that path is overwritten.
    /// </summary>
    public static void WriteConfig()
    {
        XmlDocument xmlDoc = new XmlDocument();
        XmlDeclaration xmldecl;
        xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", "yes");
        xmlDoc.AppendChild(xmldecl);
        XmlElement rootNode = xmlDoc.CreateElement("root");
        xmlDoc.AppendChild(rootNode);

        {
            XmlElement node = xmlDoc.CreateElement("prepare_time");
            node.SetAttribute("descripe", "准备时间");
            node.SetAttribute("time", "160");
            rootNode.AppendChild(node);
        }

        {
            XmlElement node = xmlDoc.CreateElement("selfcheck_time");
            node.SetAttribute("descripe", "自检时间");
            node.SetAttribute("time", "20");
            rootNode.AppendChild(node);
        }
        {
            XmlElement node = xmlDoc.CreateElement("freeze_time");
            node.SetAttribute("descripe", "倒计时");
            node.SetAttribute("time", "5");
            rootNode.AppendChild(node);
        }
        {
            XmlElement node = xmlDoc.CreateElement("battle_time");
            node.SetAttribute("descripe", "对战时间");
            node.SetAttribute("time", "420");
            rootNode.AppendChild(node);
        }

        // The directory is created first because XmlDocument.Save cannot create missing folders.
        if (!Directory.Exists("./Config"))
        {
            Directory.CreateDirectory("./Config");
        }
        xmlDoc.Save("./Config/ServerProgressConfig.xml");
    }

    /// <summary>
    /// Throws FileNotFoundException for a missing path. For each tag, only the first match anywhere
    /// under root is used, and float.Parse follows the current culture.
    /// </summary>
    public static void LoadConfig(string path)
    {
        if (!File.Exists(path))
        {
            throw new FileNotFoundException("file not found : " + path);
        }
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.Load(path);
        XmlElement root = xmlDoc.DocumentElement;

        XmlElement prepare_time = root.GetElementsByTagName("prepare_time")[0] as XmlElement;

        XmlElement selfcheck_time = root.GetElementsByTagName("selfcheck_time")[0] as XmlElement;

        XmlElement freeze_time = root.GetElementsByTagName("freeze_time")[0] as XmlElement;

        XmlElement battle_time = root.GetElementsByTagName("battle_time")[0] as XmlElement;

        XmlElement end_condition1 = root.GetElementsByTagName("end_condition1")[0] as XmlElement;

        XmlElement end_condition2 = root.GetElementsByTagName("end_condition2")[0] as XmlElement;

        m_prerareTime = float.Parse(prepare_time.GetAttribute("time"));
        m_selfcheckTime = float.Parse(selfcheck_time.GetAttribute("time"));
        m_freezeTime = float.Parse(freeze_time.GetAttribute("time"));
        m_battleTime = float.Parse(battle_time.GetAttribute("time"));

        // A new dictionary on each load stops entries piling up across reloads. Both end
        // conditions share it, so an id repeated in either list makes Add throw ArgumentException.
        m_battleCondition = new Dictionary<int, string>();
        // The choose value is stored apart from the id list it refers to; it is not checked
        // against those ids.
        m_conditionTimeNotOver = int.Parse(end_condition1.GetAttribute("choose"));
        var nodeList = end_condition1.ChildNodes;
        for (int i = 0; i < nodeList.Count; i++)
        {
            // Every child node is expected to be an element with an integer id attribute,
            // otherwise the lines below throw.
            XmlElement tempNode = nodeList[i] as XmlElement;
            int tempId = int.Parse(tempNode.GetAttribute("id"));
            string tempDescr = tempNode.GetAttribute("describe");
            m_battleCondition.Add(tempId, tempDescr);
        }

        m_conditionTimeOver = int.Parse(end_condition2.GetAttribute("choose"));
        nodeList = end_condition2.ChildNodes;
        for (int i = 0; i < nodeList.Count; i++)
        {
            XmlElement tempNode = nodeList[i] as XmlElement;
            int tempId = int.Parse(tempNode.GetAttribute("id"));
            string tempDescr = tempNode.GetAttribute("describe");
            m_battleCondition.Add(tempId, tempDescr);
        }
    }
}
