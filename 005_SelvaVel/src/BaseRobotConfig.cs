/*
 * Loads the base robot's CSV table into a static list and returns the row for level 1. The file is
 * read the same way as the other CSV tables: UTF-8 text, header and blank lines skipped, rows
 * split on commas. ParseEntityString builds a BaseRobotConfigItem from four columns, turning the
 * fourth into an array of passive buff ids through ParesBuff. LoadConfig must run before
 * GetConfig, since the list starts out null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

public class BaseRobotConfig
{
    private static BaseRobotConfig m_instance;
    private BaseRobotConfig()
    {
    }
    public static BaseRobotConfig Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new BaseRobotConfig();
            }
            return m_instance;
        }
    }

    private static List<BaseRobotConfigItem> m_configList = null;   //配置的真正存储地方

    /// <summary>
    /// 获取某一机器人上限强度值
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public static BaseRobotConfigItem GetConfig(int level)
    {
        // Only level 1 is valid, and it maps to index 0. Other levels throw before the list is
        // touched.
        if (level != 1)
        {
            throw new Exception("基地机器人等级需为1");
        }
        return m_configList[level - 1];
    }

    public static void LoadConfig(string csvpath)
    {
        string text = System.IO.File.ReadAllText(csvpath, System.Text.Encoding.UTF8);
        m_configList = new List<BaseRobotConfigItem>();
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
        BaseRobotConfigItem item = new BaseRobotConfigItem();
        try
        {
            item.robotLevel = Convert.ToInt32(entityString[0]);
            item.robotHP = Convert.ToInt32(entityString[1]);
            item.description = entityString[2];
            // An empty fourth cell makes ParesBuff return null, so passiveSkill can be null rather
            // than an empty array.
            item.passiveSkill = ParesBuff(entityString[3]);

            m_configList.Add(item);
        }
        catch (Exception ex)
        {
            // Logs and rethrows, so one malformed row stops the whole load.
            Utility.PrintException(ex);
            throw ex;
        }
    }

    /// <summary>
    /// Example: "12;5;" yields {12, 5}, while "" or ";;" yields null; a non-numeric piece throws.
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



public class BaseRobotConfigItem
{
    public int robotLevel;
    public int robotHP;
    public string description;    //文本描述
    /// <summary>
    /// Null when the CSV cell holds no ids.
    /// </summary>
    public int[] passiveSkill;    //被动buff
}
