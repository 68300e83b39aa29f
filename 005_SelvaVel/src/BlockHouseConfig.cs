/*
 * Reads the buffindex attribute of the first bonusID element in an XML file and stores it as the
 * static int array behind BonusID. The attribute is a semicolon list whose empty pieces are
 * skipped, so "1;;4;" gives {1, 4}. An empty or separator-only attribute sets BonusID to null.
 */
using System.Collections.Generic;
using System.Xml;
using System.IO;


public class BlockHouseConfig
{
    static int[] m_bonusID;

    public static int[] BonusID
    {
        get
        {
            return m_bonusID;
        }
    }

    public static void LoadConfig(string path)
    {
        if (!File.Exists(path))
        {
            throw new FileNotFoundException("file not found : " + path);
        }

        XmlDocument doc = new XmlDocument();
        doc.Load(path);

        XmlElement root = doc.DocumentElement;

        XmlElement bonusIDElement = root.GetElementsByTagName("bonusID")[0] as XmlElement;

        string bonusString = bonusIDElement.GetAttribute("buffindex");

        string[] bonusBuffs = bonusString.Split(';');
        List<int> bonusList = new List<int>();
        for (int i = 0; i < bonusBuffs.Length; i++)
        {
            if (bonusBuffs[i] == "")
            {
                continue;
            }
            // int.Parse throws on a non-numeric piece. The load then stops before m_bonusID is
            // assigned, so the previous array stays.
            bonusList.Add(int.Parse(bonusBuffs[i]));
        }
        if (bonusList.Count == 0)
            m_bonusID = null;
        else
            m_bonusID = bonusList.ToArray();
    }
}
