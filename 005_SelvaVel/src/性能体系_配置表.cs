/*
 * Loads six CSV tables of per-level limits, each into its own static list, and answers lookups by
 * table, 性能类型 and 性能等级. The public LoadConfig builds each path from ./Config/, gameModePath and
 * the table name and picks one of three column layouts per table; the private overload clears its
 * list, skips the header and blank lines, and hands each split row to the matching
 * ParseEntityString method. GetItem then scans the chosen list linearly.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

public class 性能体系_配置表
{
    static List<性能体系_配置项> m_items_性能体系_步兵 = new List<性能体系_配置项>();
    static List<性能体系_配置项> m_items_性能体系_英雄 = new List<性能体系_配置项>();
    static List<性能体系_配置项> m_items_性能体系_哨兵 = new List<性能体系_配置项>();
    static List<性能体系_配置项> m_items_性能体系_飞机 = new List<性能体系_配置项>();
    static List<性能体系_配置项> m_items_性能体系_17mm = new List<性能体系_配置项>();
    static List<性能体系_配置项> m_items_性能体系_42mm = new List<性能体系_配置项>();
    static 性能体系_配置表 m_instance;

    private 性能体系_配置表() { }

    public static 性能体系_配置表 Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new 性能体系_配置表();
            }

            return m_instance;
        }
    }

    public static void LoadConfig(string gameModePath)
    {
        // Layout 1 serves 步兵 and 英雄, layout 3 哨兵 and 飞机, layout 2 the 17mm and 42mm tables;
        // gameModePath is joined as is, so A/ gives ./Config/A/性能体系_步兵.csv, and a missing file
        // throws and stops the remaining loads.
        LoadConfig("./Config/" + gameModePath + "性能体系_步兵.csv", m_items_性能体系_步兵, 1);
        LoadConfig("./Config/" + gameModePath + "性能体系_英雄.csv", m_items_性能体系_英雄, 1);
        LoadConfig("./Config/" + gameModePath + "性能体系_哨兵.csv", m_items_性能体系_哨兵, 3);
        LoadConfig("./Config/" + gameModePath + "性能体系_飞机.csv", m_items_性能体系_飞机, 3);
        LoadConfig("./Config/" + gameModePath + "性能体系_17mm.csv", m_items_性能体系_17mm, 2);
        LoadConfig("./Config/" + gameModePath + "性能体系_42mm.csv", m_items_性能体系_42mm, 2);
    }

    private static void LoadConfig(string csvpath, List<性能体系_配置项> list, int type)
    {
        //读取CSV
        string textcsv = File.ReadAllText(csvpath, Encoding.UTF8);
        // Clearing makes a reload replace the table instead of appending, and happens only after
        // the file was read.
        list.Clear();
        StringReader sr = new StringReader(textcsv);
        sr.ReadLine();
        string str = "";
        while ((str = sr.ReadLine()) != null)
        {
            if (str == "") continue;

            string[] strs = str.Split(',');
            // A type other than 1, 2 or 3 parses no rows, leaving the list empty.
            if (type == 1)
                ParseEntityString1(strs, list);
            else if (type == 2)
                ParseEntityString2(strs, list);
            else if (type == 3)
                ParseEntityString3(strs, list);
        }
    }

    /// <summary>
    /// Layout 1: 性能类型, 性能等级, 血量上限, 底盘功率上限, 描述; the type string is stored both on the item and in
    /// its Data, and extra fields are ignored.
    /// </summary>
    public static void ParseEntityString1(string[] entityString, List<性能体系_配置项> list)
    {
        性能体系_配置项 item = new 性能体系_配置项();
        try
        {
            item.性能类型 = entityString[0];
            item.Data.性能类型 = entityString[0];
            item.Data.性能等级 = Convert.ToInt32(entityString[1]);
            item.Data.血量上限 = Convert.ToInt32(entityString[2]);
            item.Data.底盘功率上限 = Convert.ToInt32(entityString[3]);
            item.描述 = entityString[4];
            list.Add(item);
        }
        catch (Exception e)
        {
            Utility.PrintException(e);
            // A bad number or short row is printed and rethrown, so one faulty line aborts the
            // whole LoadConfig with earlier rows already in the list.
            throw e;
        }
    }


    /// <summary>
    /// Layout 2: 性能类型, 性能等级, 枪口热量上限, 枪口热量每秒冷却值, 射击初速度上限, 描述; a 描述 containing a comma keeps only the
    /// part before it.
    /// </summary>
    public static void ParseEntityString2(string[] entityString, List<性能体系_配置项> list)
    {
        性能体系_配置项 item = new 性能体系_配置项();
        try
        {
            item.性能类型 = entityString[0];
            item.Data.性能类型 = entityString[0];
            item.Data.性能等级 = Convert.ToInt32(entityString[1]);
            item.Data.枪口热量上限 = Convert.ToInt32(entityString[2]);
            item.Data.枪口热量每秒冷却值 = Convert.ToInt32(entityString[3]);
            item.Data.射击初速度上限 = Convert.ToInt32(entityString[4]);
            item.描述 = entityString[5];
            list.Add(item);
        }
        catch (Exception e)
        {
            Utility.PrintException(e);
            throw e;
        }
    }

    /// <summary>
    /// Layout 3 combines both: 血量上限 and 底盘功率上限 in columns 2 and 3, then the three gun fields, with
    /// 描述 in column 7.
    /// </summary>
    public static void ParseEntityString3(string[] entityString, List<性能体系_配置项> list)
    {
        性能体系_配置项 item = new 性能体系_配置项();
        try
        {
            item.性能类型 = entityString[0];
            item.Data.性能类型 = entityString[0];
            item.Data.性能等级 = Convert.ToInt32(entityString[1]);
            item.Data.血量上限 = Convert.ToInt32(entityString[2]);
            item.Data.底盘功率上限 = Convert.ToInt32(entityString[3]);
            item.Data.枪口热量上限 = Convert.ToInt32(entityString[4]);
            item.Data.枪口热量每秒冷却值 = Convert.ToInt32(entityString[5]);
            item.Data.射击初速度上限 = Convert.ToInt32(entityString[6]);
            item.描述 = entityString[7];
            list.Add(item);
        }
        catch (Exception e)
        {
            Utility.PrintException(e);
            throw e;
        }
    }

    /// <summary>
    /// type1 picks the table, type2 must equal 性能类型 and level must equal 性能等级; the first match in
    /// file order wins.
    /// </summary>
    public static 性能体系_配置项 GetItem(string type1, string type2, int level)
    {
        List<性能体系_配置项> list = null;
        // Any unrecognized type1 falls back to the 哨兵 table.
        if (type1 == "步兵")
        {
            list = m_items_性能体系_步兵;
        }
        else if (type1 == "英雄")
        {
            list = m_items_性能体系_英雄;
        }
        else if (type1 == "哨兵")
        {
            list = m_items_性能体系_哨兵;
        }
        else if (type1 == "飞机")
        {
            list = m_items_性能体系_飞机;
        }
        else if (type1 == "17mm")
        {
            list = m_items_性能体系_17mm;
        }
        else if (type1 == "42mm")
        {
            list = m_items_性能体系_42mm;
        }
        else
            list = m_items_性能体系_哨兵;

        foreach (var item in list)
        {
            if (item.性能类型 == type2 && item.Data.性能等级 == level)
                return item;
        }

        // No match returns a fresh default item, never null, so callers read default values
        // instead of failing.
        return new 性能体系_配置项();
    }
}
