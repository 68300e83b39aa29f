/*
 * Loads four float overheat parameters from an XML file into static fields behind read-only
 * properties: a factor and a penalty for a first stage, and the same pair for a second stage. The
 * Instance singleton carries no data of its own. LoadConfig is called statically, and the
 * properties stay 0 until it runs.
 */
using System.IO;
using System.Xml;

public class OverHeatConfig
{
    static float m_firstFactor;
    static float m_firstPenalty;
    static float m_secondFactor;
    static float m_secondPenalty;

    static OverHeatConfig m_instance;
    public static float FirstFactor { get { return m_firstFactor; } }
    public static float FirstPenalty { get { return m_firstPenalty; } }
    public static float SecondFactor { get { return m_secondFactor; } }
    public static float SecondPenalty { get { return m_secondPenalty; } }

    public static OverHeatConfig Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new OverHeatConfig();
            }
            return m_instance;
        }
    }

    public static void LoadConfig(string path)
    {
        if (!File.Exists(path))
        {
            throw new FileNotFoundException("file not found : " + path);
        }

        XmlDocument config = new XmlDocument();
        config.Load(path);
        XmlElement root = config.DocumentElement;

        // If an element is absent, the node list indexer yields null, and the GetAttribute call
        // below then throws a NullReferenceException.
        XmlElement first_factorElem = root.GetElementsByTagName("first_factor")[0] as XmlElement;
        XmlElement first_penaltyElem = root.GetElementsByTagName("first_penalty")[0] as XmlElement;
        // The second factor is read from an element named sencond_factor, so the XML file must use
        // exactly that tag.
        XmlElement second_factorElem = root.GetElementsByTagName("sencond_factor")[0] as XmlElement;
        XmlElement second_penaltyElem = root.GetElementsByTagName("second_penalty")[0] as XmlElement;


        // float.Parse uses the current culture, so decimal separators in the file must match the
        // machine's settings.
        m_firstFactor = float.Parse(first_factorElem.GetAttribute("factor"));
        m_firstPenalty = float.Parse(first_penaltyElem.GetAttribute("penalty"));
        m_secondFactor = float.Parse(second_factorElem.GetAttribute("factor"));
        m_secondPenalty = float.Parse(second_penaltyElem.GetAttribute("penalty"));
    }
}
