/*
 * Loads the over-speed penalty table from a UTF-8 CSV file into a static list and parses
 * semicolon-separated ID lists. LoadConfig replaces the list, skips the first line and empty
 * lines, and passes the comma-split fields of each remaining line to ParseEntityString.
 * ParseEntityString reads level, threshold and penalty from the first three columns. A row that
 * fails to parse is reported and the exception propagates, leaving the rows read so far in the
 * list. GetConfig returns null until a load has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows;

public class OverSpeedConfig
{
    private static OverSpeedConfig m_instance;

    public static OverSpeedConfig Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new OverSpeedConfig();
                
            }
            return m_instance;
        }
        
    }

    /// <summary>
    /// The table is static, so every caller of GetConfig shares the list from the most recent
    /// LoadConfig.
    /// </summary>
    private static List<OverSpeedConfigItem> m_configList = null;
    private OverSpeedConfig() { }

    
    public static List<OverSpeedConfigItem> GetConfig()
    {
        return m_configList;
    }

    public static void LoadConfig(string csvpath)
    {
        string config = File.ReadAllText(csvpath,Encoding.UTF8);
        m_configList = new List<OverSpeedConfigItem>();
        StringReader reader = new StringReader(config);

        // skip first line: description
        reader.ReadLine();
        string line;
        // Lines with only a comma-separated value and nothing else still reach the parser; only
        // completely empty lines are skipped.
        while ((line = reader.ReadLine()) != null)
        {
            if (line == "")
            {
                continue;
            }

            string[] entityString = line.Split(',');
            ParseEntityString(entityString);
        }
    }

    /// <summary>
    /// Columns beyond the third are ignored, and fewer than three columns throw an index error.
    /// </summary>
    public static void ParseEntityString(string[] entityString)
    {
        OverSpeedConfigItem item = new OverSpeedConfigItem();
        try
        {
            item.overSpeedLevel = Convert.ToInt32(entityString[0]);
            item.overSpeedThreashold = Convert.ToSingle(entityString[1]);
            item.overSpeedPenalty = Convert.ToSingle(entityString[2]);
            m_configList.Add(item);
        }
        catch (Exception ex)
        {
            Utility.PrintException(ex);
            throw ex;
        }
    }

    /// <summary>
    /// Turns "1;;3" into [1, 3], skipping empty parts. It returns null for an empty string or when
    /// no number remains, such as for ";;". A non-numeric part throws.
    /// </summary>
    public static int[] ParesBuff(string buffString)
    {
        if (buffString == "")
        {
            return null;
        }
        List<int> buffArray = new List<int>();
        string[] buffNumArray = buffString.Split(';');
        foreach (string rbid in buffNumArray)
        {
            if (rbid == "")
            {
                continue;
            }
            buffArray.Add(Convert.ToInt32(rbid));
        }

        if (buffArray.Count == 0)
        {
            return null;
        }

        return buffArray.ToArray();
    }
}

/// <summary>
/// One row of the over-speed table: the penalty level, the speed threshold that triggers it, and
/// the HP taken.
/// </summary>
public class OverSpeedConfigItem//超速配置表
{
    public int overSpeedLevel;      //超速惩罚等级
    public float overSpeedThreashold; //超速速度阀值
    public float overSpeedPenalty;  //超速惩罚血量


}
