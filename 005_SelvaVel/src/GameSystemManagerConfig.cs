/*
 * Loads connection and account settings from an XML file into static fields and exposes them
 * through read-only static properties. LoadConfig looks up eleven elements by tag name and reads
 * each one's value attribute, parsing only division as an integer and keeping the rest as strings.
 * Instance lazily creates one object, but the settings themselves live in static fields shared by
 * the whole process.
 */
using System.Xml;
using System.IO;

public class GameSystemManagerConfig
{
    private static int m_division;

    private static string m_username;

    private static string m_password;

    private static string m_ob1;

    private static string m_ob2;

    private static string m_ob3;

    private static string m_ob4;

    private static string m_gameSys;

    private static string m_user;

    private static string m_authorization;

    private static string m_token;

    private static GameSystemManagerConfig m_instance;

    /// <summary>
    /// Division and the string properties hold 0 and null until LoadConfig has run.
    /// </summary>
    public static int Division
    {
        get
        {
            return m_division;
        }
    }

    public static string Username
    {
        get
        {
            return m_username;
        }
    }

    public static string Password
    {
        get
        {
            return m_password;
        }
    }

    public static string OBUrl_1
    {
        get
        {
            return m_ob1;
        }
    }
    public static string OBUrl_2
    {
        get
        {
            return m_ob2;
        }
    }

    public static string OBUrl_3
    {
        get
        {
            return m_ob3;
        }
    }
    public static string OBUrl_4
    {
        get
        {
            return m_ob4;
        }
    }

    public static string GSUrl
    {
        get
        {
            return m_gameSys;
        }
    }

    public static string GSUser
    {
        get
        {
            return m_user;
        }
    }

    public static string GSAuthorization
    {
        get
        {
            return m_authorization;
        }
    }

    public static string GToken
    {
        get
        {
            return m_token;
        }
    }

    public static GameSystemManagerConfig Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new GameSystemManagerConfig();
            }
            return m_instance;
        }
    }
    
    /// <summary>
    /// 加载配置
    /// </summary>
    public static void LoadConfig(string path)
    {
        if (!File.Exists(path))
        {
            // Unlike the other config loaders shown, a missing file raises FileNotFoundException
            // with the path in the message.
            throw new FileNotFoundException("file not found : " + path);
        }
        XmlDocument doc = new XmlDocument();
        doc.Load(path);
        
        XmlElement xmlelem = doc.DocumentElement;

        // Each lookup searches the whole document and takes the first element with that tag; if
        // none exists the indexer gives null and the matching GetAttribute call below throws
        // NullReferenceException.
        XmlElement xml_division = xmlelem.GetElementsByTagName("division")[0] as XmlElement;
        XmlElement xml_username = xmlelem.GetElementsByTagName("username")[0] as XmlElement;
        XmlElement xml_password = xmlelem.GetElementsByTagName("password")[0] as XmlElement;
        XmlElement xml_ob1 = xmlelem.GetElementsByTagName("ob1")[0] as XmlElement;
        XmlElement xml_ob2 = xmlelem.GetElementsByTagName("ob2")[0] as XmlElement;
        XmlElement xml_ob3 = xmlelem.GetElementsByTagName("ob3")[0] as XmlElement;
        XmlElement xml_ob4 = xmlelem.GetElementsByTagName("ob4")[0] as XmlElement;

        XmlElement xml_gameSys = xmlelem.GetElementsByTagName("gameSystem")[0] as XmlElement;
        XmlElement xml_user = xmlelem.GetElementsByTagName("user")[0] as XmlElement;
        XmlElement xml_authorization = xmlelem.GetElementsByTagName("authorization")[0] as XmlElement;
        XmlElement xml_token = xmlelem.GetElementsByTagName("token")[0] as XmlElement;

        // division must hold an integer such as 3, or int.Parse throws before any field is set; a
        // missing value attribute on the string elements yields an empty string instead of an
        // error.
        m_division = int.Parse(xml_division.GetAttribute("value"));
        // The string fields are set in order after division, so a NullReferenceException part-way
        // leaves the later fields holding values from the previous load.
        m_username = xml_username.GetAttribute("value");
        m_password = xml_password.GetAttribute("value");
        m_ob1 = xml_ob1.GetAttribute("value");
        m_ob2 = xml_ob2.GetAttribute("value");
        m_ob3 = xml_ob3.GetAttribute("value");
        m_ob4 = xml_ob4.GetAttribute("value");
        m_gameSys = xml_gameSys.GetAttribute("value");
        m_user = xml_user.GetAttribute("value");
        m_authorization = xml_authorization.GetAttribute("value");
        m_token = xml_token.GetAttribute("value");
    }
}
