/*
 * Loads over-power rules from a CSV file into a static list that GetConfig returns whole.
 * LoadConfig reads UTF-8 text, skips the header and blank lines, and splits rows on commas.
 * ParseEntityString turns three columns (level, threshold and penalty) into an
 * OverPowerConfigItem. GetConfig returns null until LoadConfig has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

public class OverPowerConfig
{
    private static OverPowerConfig m_instance;
    private OverPowerConfig()
    {
    }
    public static OverPowerConfig Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new OverPowerConfig();
            }
            return m_instance;
        }
    }
    private static List<OverPowerConfigItem> m_configList = null;   //配置的真正存储地方

    /// <summary>
    /// Returns the stored list itself, so changes made by a caller alter the shared configuration
    /// until the next LoadConfig.
    /// </summary>
    public static List<OverPowerConfigItem> GetConfig()
    {
        return m_configList;
    }
    public static void LoadConfig(string csvpath)
    {
        string text = System.IO.File.ReadAllText(csvpath, System.Text.Encoding.UTF8);
        m_configList = new List<OverPowerConfigItem>();
        StringReader reader = new StringReader(text);
        reader.ReadLine();
        string line = "";
        while ((line = reader.ReadLine()) != null)
        {
            if (line == "")
            {
                continue;
            }
            string[] fieldsString = line.Split(',');
            ParseEntityString(fieldsString);
        }
    }
    public static void ParseEntityString(string[] entityString)
    {
        OverPowerConfigItem item = new OverPowerConfigItem();
        try
        {
            // Convert.ToInt32 and Convert.ToSingle use the current culture, so the decimal
            // separator in the file must match it.
            item.overPowerLevel = Convert.ToInt32(entityString[0]);
            item.overPowerThreashold = Convert.ToSingle(entityString[1]);
            item.overPowerPenalty = Convert.ToSingle(entityString[2]);            
            m_configList.Add(item);
        }
        catch (Exception ex)
        {
            // Logs and rethrows, so a malformed row stops the load with only the earlier rows
            // kept.
            Utility.PrintException(ex);
            throw ex;
        }
    }
    /// <summary>
    /// Same rules as the other ParesBuff copies: "4;;9" gives {4, 9}, and empty or separator-only
    /// input gives null.
    /// </summary>
    public static int[] ParesBuff(string buffString)
    {
        if (buffString == "")
            return null;
        List<int> buffArray = new List<int>();
        string[] ids = buffString.Split(';');
        foreach (string buff in ids)
        {
            if (buff == "")
            {
                continue;
            }
            buffArray.Add(Convert.ToInt32(buff));
        }
        if (buffArray.Count == 0)
            return null;
        return buffArray.ToArray();
    }
}
public class OverPowerConfigItem
{
    public int overPowerLevel;   //规则所属级别
    public float overPowerThreashold;  //触发能量最大值阈值
    public float overPowerPenalty;  //惩罚时间
}
