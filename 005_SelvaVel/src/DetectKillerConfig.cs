/*
 * Reads one XML file into static float settings: a wait time, fore and back times for attack and
 * damage, and six weighting factors, each exposed through a read-only property. LoadConfig finds
 * the first DetectKiller element, takes the wait time from its own attribute and the rest from its
 * first ten child nodes by position. Until LoadConfig runs, every property returns 0.
 */
using System;
using System.IO;
using System.Xml;


public class DetectKillerConfig
{
    private static float m_waittime;
    private static float m_attack_foreTime;
    private static float m_attack_backTime;
    private static float m_damage_foreTime;
    private static float m_damage_backTime;

    private static float m_distance_factor;
    private static float m_angle_factor;
    private static float m_bullettype_factor;
    private static float m_bullet2golf_factor;
    private static float m_golf2bullet_factor;
    private static float m_team_factor;

    public static float Waittime
    {
        get
        {
            return m_waittime;
        }
    }

    public static float AttackForeTime
    {
        get
        {
            return m_attack_foreTime;
        }
    }
    public static float AttackBackTime
    {
        get
        {
            return m_attack_backTime;
        }
    }
    public static float DamageForeTime
    {
        get
        {
            return m_damage_foreTime;
        }
    }
    public static float DamageBackTime
    {
        get
        {
            return m_damage_backTime;
        }
    }

    public static float DistanceFactor
    {
        get
        {
            return m_distance_factor;
        }
    }
    public static float AngleFactor
    {
        get
        {
            return m_angle_factor;
        }
    }
    public static float BulletTypeFactor
    {
        get
        {
            return m_bullettype_factor;
        }
    }

    public static float Bullet2GolfFactor
    {
        get
        {
            return m_bullet2golf_factor;
        }
    }

    public static float Golf2BulletFactor
    {
        get
        {
            return m_golf2bullet_factor;
        }
    }
    public static float TeamFactor
    {
        get
        {
            return m_team_factor;
        }
    }

    /// <summary>
    /// 加载配置
    /// </summary>
    public static void LoadConfig(string path)
    {
        if (!File.Exists(path))
        {
            throw new Exception("file not found"+path);
        }

        XmlDocument doc = new XmlDocument();
        doc.Load(path);
        XmlElement xmlelem = doc.DocumentElement;
        // The search covers the whole document, not just direct children of the root; with no
        // DetectKiller element, root is null and the next line throws.
        XmlElement root = xmlelem.GetElementsByTagName("DetectKiller")[0] as XmlElement;
        XmlNodeList nodeList = root.ChildNodes;
        // The attribute is spelled waitime, with one t; a missing attribute makes float.Parse
        // throw FormatException, and parsing follows the current culture's decimal separator.
        m_waittime = float.Parse(root.GetAttribute("waitime"));

        // Children are read by position, not by name, so their order in the file must match this
        // sequence; a comment node among them does not cast to XmlElement, leaving oneNode null so
        // the next GetAttribute throws.
        XmlElement oneNode;
        // Fields are assigned one at a time, so a failure part-way keeps new values for the
        // earlier fields and old values for the rest.
        oneNode = nodeList[0] as XmlElement;
        m_attack_foreTime = float.Parse(oneNode.GetAttribute("atkfore"));

        oneNode = nodeList[1] as XmlElement;
        m_attack_backTime = float.Parse(oneNode.GetAttribute("atkback"));

        oneNode = nodeList[2] as XmlElement;
        m_damage_foreTime = float.Parse(oneNode.GetAttribute("dmgfore"));

        oneNode = nodeList[3] as XmlElement;
        m_damage_backTime = float.Parse(oneNode.GetAttribute("dmgback"));

        oneNode = nodeList[4] as XmlElement;
        m_distance_factor = float.Parse(oneNode.GetAttribute("factor"));

        oneNode = nodeList[5] as XmlElement;
        m_angle_factor = float.Parse(oneNode.GetAttribute("factor"));

        oneNode = nodeList[6] as XmlElement;
        m_bullettype_factor = float.Parse(oneNode.GetAttribute("factor"));

        oneNode = nodeList[7] as XmlElement;
        m_bullet2golf_factor = float.Parse(oneNode.GetAttribute("factor"));

        oneNode = nodeList[8] as XmlElement;
        m_golf2bullet_factor = float.Parse(oneNode.GetAttribute("factor"));

        oneNode = nodeList[9] as XmlElement;
        m_team_factor = float.Parse(oneNode.GetAttribute("factor"));
    }
}
