/*
 * Reads warning settings from an XML file into static fields that later code reads through
 * read-only properties. Every value stays 0 until LoadConfig succeeds. The file must exist, the
 * first NormalCredit element supplies the starting credit, and the first two Warning elements
 * supply the credit and HP deductions for levels 2 and 3, in document order.
 */
using System;
using System.Xml;
using System.IO;

/// <summary>
/// 警告配置
/// </summary>
public class WarningConfig
{
    static int m_warningCredit;
    static int m_level2DeductCredit;
    static int m_level3DeductCredit;
    static float m_level2DeductHp;
    static float m_level3DeductHp;

    public static int NormalCredit
    {
        get { return m_warningCredit; }
    }

    public static int Level2DeductCredit
    {
        get { return m_level2DeductCredit; }
    }

    public static int Level3DeductCredit
    {
        get { return m_level3DeductCredit; }
    }

    public static float Level2DeductHp
    {
        get { return m_level2DeductHp; }
    }

    public static float Level3DeductHp
    {
        get { return m_level3DeductHp; }
    }

    public static void LoadConfig(string path)
    {
        // A missing file is reported before any field changes; errors later in parsing can leave
        // some fields updated.
        if (!File.Exists(path))
        {
            throw new FileNotFoundException("File not found : " + path);
        }

        XmlDocument xml = new XmlDocument();
        xml.Load(path);

        XmlElement rootElem = xml.DocumentElement;

        // Only the first element with this tag is read; a missing element or attribute makes the
        // following line throw.
        XmlNodeList idNodes = rootElem.GetElementsByTagName("NormalCredit");
        XmlElement idElem = idNodes[0] as XmlElement;
        m_warningCredit = Int32.Parse(idElem.GetAttribute("warningCredit"));

        XmlNodeList warningNodes = rootElem.GetElementsByTagName("Warning");
        XmlElement warningElem = warningNodes[0] as XmlElement;
        m_level2DeductCredit = Int32.Parse(warningElem.GetAttribute("deductCredit"));
        m_level2DeductHp = float.Parse(warningElem.GetAttribute("deductHp"));

        // The second Warning element gives level 3, so at least two Warning elements are required.
        warningElem = warningNodes[1] as XmlElement;
        m_level3DeductCredit= Int32.Parse(warningElem.GetAttribute("deductCredit"));
        m_level3DeductHp = float.Parse(warningElem.GetAttribute("deductHp"));
    }
}
