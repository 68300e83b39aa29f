/*
 * Loads global match settings from one XML file into static fields, which the rest of the program
 * reads through getters or public fields. LoadConfig must run before any of these values are read;
 * until then they hold their type defaults of zero, false or null. Each section is the first
 * element with a given tag anywhere in the document, and numbers are parsed with the current
 * culture. A missing section or numeric attribute makes the parse throw, and because fields are
 * assigned one at a time, a failure part way leaves earlier fields updated and later ones
 * unchanged.
 */
using System;
using System.IO;
using System.Xml;


public class GlobeConfig
{  
    #region 手册版本
    /// <summary>
    /// Filled from the version attribute of the RobotConfigTabVersion element; Byte.Parse accepts
    /// only 0 to 255, so a larger, negative or non-numeric value throws.
    /// </summary>
    public static byte Robot_Config_Version;
    #endregion

    #region 模块掉线时间
    /// <summary>
    /// Read from the checktime attribute on the moduleoffline element itself rather than from one
    /// of its children.
    /// </summary>
    private static float m_offlineCheckTime;
    public static float OfflineCheckTime { get { return m_offlineCheckTime; } }

    /// <summary>
    /// The eight subhp values, from this one through the UWB value, come from children 0 to 7 of
    /// moduleoffline in that order, so reordering those XML children changes which field gets which
    /// number.
    /// </summary>
    private static int m_bigstrikeOfflineSubHp;
    public static int BigStrikeOfflineSubHp { get { return m_bigstrikeOfflineSubHp; } }

    private static int m_smallstrikeOfflineSubHp;
    public static int SmallStrikeOfflineSubHp { get { return m_smallstrikeOfflineSubHp; } }

    private static int m_bigspeedOfflineSubHp;
    public static int BigSpeedOfflineSubHp { get { return m_bigspeedOfflineSubHp; } }

    private static int m_smallspeedOfflineSubHp;
    public static int SmallSpeedOfflineSubHp { get { return m_smallspeedOfflineSubHp; } }

    private static int m_rfidOfflineSubHp;
    public static int RfidSpeedOfflineSubHp { get { return m_rfidOfflineSubHp; } }

    private static int m_cameraOfflineSubHp;
    public static int CameraOfflineSubHp { get { return m_cameraOfflineSubHp; } }

    private static int m_ledOfflineSubHp;
    public static int LedOfflineSubHp { get { return m_ledOfflineSubHp; } }

    private static int m_uwbOfflineSubHp;
    public static int UwbOfflineSubHp { get { return m_uwbOfflineSubHp; } }

    /// <summary>
    /// Taken from the losetime attribute of the ninth child (index 8) of moduleoffline, not from
    /// subhp.
    /// </summary>
    private static float m_SapperLoseBuffTime;
    public static float SapperLostBuffTime { get { return m_SapperLoseBuffTime; } }

    public static string NDISenderName;

    /// <summary>
    /// True only when the enable attribute is exactly "true" or "True"; "TRUE", "1" or a missing
    /// attribute all give false.
    /// </summary>
    public static bool EnableNDISender;

    public static bool RecoverCardExceptionNotify;

    /// <summary>
    /// Stored as the raw text of the ip attribute with no parsing, so a missing attribute leaves an
    /// empty string rather than throwing.
    /// </summary>
    public static string RobotBroadcastIP;

    private static float m_distance;
    /// <summary>
    /// Comes from the distance attribute of RecoverCardExceptionDistance, a separate element from
    /// RecoverCardException, which supplies only the enable flag.
    /// </summary>
    public static float RecoverCardDistance { get { return m_distance; } }

    /// <summary>
    /// Comes from the losetime attribute of the tenth child (index 9) of moduleoffline.
    /// </summary>
    private static float m_DamegeLostBuffTime;
    public static float DamegeLostBuffTime { get { return m_DamegeLostBuffTime; } }
    #endregion

    #region load static table
    public static void LoadConfig(string path)
    {
        // The existence check raises an exception whose message carries the path instead of
        // letting XmlDocument.Load fail on its own.
        if (!File.Exists(path))
        {
            throw new Exception("file not found" + path);
        }

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.Load(path);

        // GetElementsByTagName searches every descendant of the root in document order and only
        // the first match is used; with no match, the indexer yields null and the next member
        // access throws NullReferenceException.
        XmlElement rootEle = xmlDoc.DocumentElement;
        //获得ModoleList
        XmlElement configEle = rootEle.GetElementsByTagName("moduleoffline")[0] as XmlElement;
        //获得ModoleList下所有节点
        XmlNodeList nodeList = configEle.ChildNodes;

        m_offlineCheckTime = float.Parse(configEle.GetAttribute("checktime"));
        // Children are taken by position, so the file must list ten module entries in the order
        // read below; a comment node among them takes up a position, and the as-cast turns it into
        // null.
        XmlElement moduleConfigEle = nodeList[0] as XmlElement;
        m_bigstrikeOfflineSubHp = int.Parse(moduleConfigEle.GetAttribute("subhp"));
        moduleConfigEle = nodeList[1] as XmlElement;
        m_smallstrikeOfflineSubHp = int.Parse(moduleConfigEle.GetAttribute("subhp"));
        moduleConfigEle = nodeList[2] as XmlElement;
        m_bigspeedOfflineSubHp = int.Parse(moduleConfigEle.GetAttribute("subhp"));
        moduleConfigEle = nodeList[3] as XmlElement;
        m_smallspeedOfflineSubHp = int.Parse(moduleConfigEle.GetAttribute("subhp"));
        moduleConfigEle = nodeList[4] as XmlElement;
        m_rfidOfflineSubHp = int.Parse(moduleConfigEle.GetAttribute("subhp"));
        moduleConfigEle = nodeList[5] as XmlElement;
        m_cameraOfflineSubHp = int.Parse(moduleConfigEle.GetAttribute("subhp"));
        moduleConfigEle = nodeList[6] as XmlElement;
        m_ledOfflineSubHp = int.Parse(moduleConfigEle.GetAttribute("subhp"));
        moduleConfigEle = nodeList[7] as XmlElement;
        m_uwbOfflineSubHp = int.Parse(moduleConfigEle.GetAttribute("subhp"));
        moduleConfigEle = nodeList[8] as XmlElement;
        m_SapperLoseBuffTime = float.Parse(moduleConfigEle.GetAttribute("losetime"));

        moduleConfigEle = nodeList[9] as XmlElement;
        m_DamegeLostBuffTime = float.Parse(moduleConfigEle.GetAttribute("losetime"));

        //机器人配置表版本(必须有，不然机器人5会自动重启)
        configEle = rootEle.GetElementsByTagName("RobotConfigTabVersion")[0] as XmlElement;
        Robot_Config_Version = Byte.Parse(configEle.GetAttribute("version"));
        Shell.LogSuc_Game(LogType.Log_GameProc, 0, "机器人配置表版本号:{0}", Robot_Config_Version);

        //ndi信息
        configEle = rootEle.GetElementsByTagName("ServerNDISender")[0] as XmlElement;
        NDISenderName = configEle.GetAttribute("name");
        string enable = configEle.GetAttribute("enable");
        EnableNDISender = (enable == "true" || enable == "True") ? true : false;

        //2020年6月8日，1v1的时候机器人捡卡后掉线
        configEle = rootEle.GetElementsByTagName("RecoverCardException")[0] as XmlElement;
        string enableRecoverCardExceptionNotify = configEle.GetAttribute("enable");
        // Uses the same exact-text rule as the NDI flag: only "true" or "True" turn the
        // notification on.
        RecoverCardExceptionNotify = (enableRecoverCardExceptionNotify == "true" || enableRecoverCardExceptionNotify == "True") ? true : false;
        configEle = rootEle.GetElementsByTagName("RecoverCardExceptionDistance")[0] as XmlElement;
        m_distance = float.Parse(configEle.GetAttribute("distance"));

        //机器人广播地址
        configEle = rootEle.GetElementsByTagName("RobotBroadcast")[0] as XmlElement;
        RobotBroadcastIP = configEle.GetAttribute("ip");
    }
    #endregion
}
