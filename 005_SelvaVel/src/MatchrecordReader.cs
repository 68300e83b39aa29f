/*
 * Reads a comma-separated file whose first column gives the folder where match record sheets are
 * saved, and keeps the rows in a static list that MatchRecordFormToExl reads through GetConfig.
 * GetConfig returns null until LoadConfig has run.
 */
using System;

using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// 配置项
/// </summary>
public class MatchRecordConfigItem
{
    public string matchRecordPath;
}

class MatchRecordConfig
{
    static List<MatchRecordConfigItem> m_configList = null;

    public static List<MatchRecordConfigItem> GetConfig()
    {
        return m_configList;
    }

    /// <summary>
    /// Decodes the file as GB2312, skips the header line and blank lines, and replaces any earlier
    /// list. Each remaining row becomes one item that holds its first field.
    /// </summary>
    public static void LoadConfig(string csvpath)
    {
        string str = File.ReadAllText(csvpath, Encoding.GetEncoding("GB2312"));

        m_configList = new List<MatchRecordConfigItem>();

        StringReader sr = new StringReader(str);
        string text = "";

        text = sr.ReadLine();            // 第一行不需要读

        while ((text = sr.ReadLine()) != null)
        {
            if (text == "")
            {
                continue;
            }
            string[] strArr = text.Split(',');
            ParseEntityString(strArr);
        }
    }

    public static void ParseEntityString(string[] entityString)
    {
        MatchRecordConfigItem entity = new MatchRecordConfigItem();

        try
        {
            entity.matchRecordPath = System.Convert.ToString(entityString[0]);

            m_configList.Add(entity);
        }
        catch (Exception ex)
        {
            Utility.PrintException(ex);
            throw ex;
        }
    }

    /// <summary>
    /// Parses a semicolon-separated list of integers and skips empty parts, so "3;;5;" gives [3,
    /// 5]. Returns null for an empty string or when no number remains. Convert.ToInt32 throws on a
    /// non-numeric part.
    /// </summary>
    public static int[] ParesBuff(string buffString)
    {
        if (buffString == "")
            return null;

        List<int> buffs = new List<int>();
        string[] strArr = buffString.Split(';');
        foreach (string strItem in strArr)
        {
            if (strItem == "")
            {
                continue;
            }
            buffs.Add(System.Convert.ToInt32(strItem));
        }
        if (buffs.Count == 0)
            return null;

        return buffs.ToArray();
    }
}
