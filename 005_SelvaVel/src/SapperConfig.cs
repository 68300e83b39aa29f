/*
 * Loads the sapper robot's stats from a comma-separated file into a static list and returns the
 * level-1 entry. LoadConfig drops the header line, skips blank lines and hands each row to
 * ParseEntityString, which converts seven columns, including a semicolon list of integer skills,
 * and appends the item. LoadConfig must run before GetConfig, which reads the first stored row.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class SapperConfig
{
    static List<SapperRobotConfigItem> m_configList = null;
    private SapperConfig()
    {
    }
    private static SapperConfig m_instance;
    /// <summary>
    /// The singleton object holds nothing; the parsed rows are kept in the static list.
    /// </summary>
    public static SapperConfig Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new SapperConfig();
            }
            return m_instance;
        }
    }

    public static SapperRobotConfigItem GetConfig(int level)
    {
        if (level!=1)
        {
            throw new Exception("工程机器人等级需为1");
        }
        // Level 1 is the only accepted value, and it returns index 0, the first non-blank data row
        // in the file.
        return m_configList[level - 1];
    }

    
    public static void LoadConfig(string csvpath)
    {
        string robotDataCfg = File.ReadAllText(csvpath, Encoding.UTF8);
        // A new list replaces the old one before parsing, so a failed row leaves only earlier rows
        // loaded.
        m_configList = new List<SapperRobotConfigItem>();
        StringReader sr = new StringReader(robotDataCfg);

        sr.ReadLine();//第0行默认为字段含义
        string oneline = "";
        while ((oneline = sr.ReadLine()) != null)
        {
            if (oneline == "")
            {
                continue;
            }
            string[] arrr = oneline.Split(',');
            ParseEntityString(arrr);
        }
    }

    public static void ParseEntityString(string[] entityString)
    {
        SapperRobotConfigItem item = new SapperRobotConfigItem();
        try
        {
            item.robotLevel = Convert.ToInt32(entityString[0]);
            item.robotHP = Convert.ToInt32(entityString[1]);
            item.fixedpower = Convert.ToSingle(entityString[2]);
            item.beKilledExp = Convert.ToSingle(entityString[3]);
            item.resurgenceDuration = Convert.ToInt32(entityString[4]);
            item.description = entityString[5];
            // Column 6 must hold integers separated by semicolons; an empty cell leaves
            // passiveSkill null, and a non-numeric piece throws inside ParesBuff, so the whole row
            // is dropped and the exception rethrown.
            item.passiveSkill = ParesBuff(entityString[6]);

            m_configList.Add(item);
        }
        catch (Exception e)
        {
            Utility.PrintException(e);
            throw e;
        }
    }
    /// <summary>
    /// Empty pieces are skipped: "2;;8" gives [2, 8], and "" or ";;" gives null.
    /// </summary>
    public static int[] ParesBuff(string buffString)
    {
        if (buffString == "")
        {
            return null;
        }
        else
        {
            List<int> list = new List<int>();
            var alllist = buffString.Split(';');
            foreach (var s in alllist)
            {
                if (s == "")
                {
                    continue;
                }
                list.Add(Convert.ToInt32(s));
            }
            if (list.Count == 0)
            {
                return null;
            }
            return list.ToArray();
        }
    }
}

public class SapperRobotConfigItem
{
    /// <summary>
    /// Columns 0 to 6 fill these fields in declaration order.
    /// </summary>
    public int robotLevel;
    public int robotHP;
    public float fixedpower;
    public float beKilledExp;
    public int resurgenceDuration;
    public string description;
    public int[] passiveSkill;
}
