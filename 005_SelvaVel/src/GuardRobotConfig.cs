/*
 * Loads the guard robot's per-level stats from a comma-separated file into a static list and
 * returns them by level. LoadConfig reads the whole file, drops the first line as a header, skips
 * blank lines and passes each remaining line to ParseEntityString, which appends one item per row.
 * GetConfig maps level 1 to the first stored row, so LoadConfig must run before any lookup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class GuardRobotConfig
{
    static List<GuardRobotConfigItem> m_configList = null;
    private GuardRobotConfig()
    {
    }
    private static GuardRobotConfig m_instance;
    /// <summary>
    /// Creates an object on first access, but every member that holds or returns data is static, so
    /// the object carries no state of its own.
    /// </summary>
    public static GuardRobotConfig Instance
    {
        get
        {
            if(m_instance==null)
            {
                m_instance = new GuardRobotConfig();
            }
            return m_instance;
        }
    }

    public static GuardRobotConfigItem GetConfig(int level)
    {
        if (level != 1)
        {
            throw new Exception("哨兵机器人等级需为1");
        }
        // Only level 1 passes the check, and it reads index 0: the first non-blank data row,
        // whatever that row holds in its level column.
        return m_configList[level - 1];
    }


    public static void LoadConfig(string csvpath)
    {
        string robotDataCfg = File.ReadAllText(csvpath, Encoding.UTF8);
        // The list is replaced before parsing, so if a row throws, the list keeps only the rows
        // before it.
        m_configList = new List<GuardRobotConfigItem>();
        StringReader sr = new StringReader(robotDataCfg);

        sr.ReadLine();//第0行默认为字段含义
        string oneline = "";
        while ((oneline = sr.ReadLine()) != null)
        {
            if (oneline == "")
            {
                continue;
            }
            // Split does no quote handling, so a comma inside a field such as the description
            // shifts every later column.
            string[] arrr = oneline.Split(',');
            ParseEntityString(arrr);
        }
    }

    public static void ParseEntityString(string[] entityString)
    {
        GuardRobotConfigItem item = new GuardRobotConfigItem();
        try
        {
            // The item is appended only after every column has converted, so a failing row adds
            // nothing; a row with fewer than seven fields throws IndexOutOfRangeException at the
            // first missing index.
            item.robotLevel = Convert.ToInt32(entityString[0]);
            item.robotHP = Convert.ToInt32(entityString[1]);
            item.fireSpeedSmallMuzzle = Convert.ToSingle(entityString[2]);
            item.kineticEnergySmallMuzzle = Convert.ToSingle(entityString[3]);
            item.coolDownSmallMuzzle = Convert.ToInt32(entityString[4]);
            item.beKilledExp = Convert.ToSingle(entityString[5]);
            item.description = entityString[6];

            m_configList.Add(item);
        }
        catch (Exception e)
        {
            Utility.PrintException(e);
            throw e;
        }
    }
    /// <summary>
    /// Turns a semicolon-separated list of integers into an array and skips empty pieces: "3;;5;"
    /// gives [3, 5], while "" or ";;" gives null.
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

public class GuardRobotConfigItem
{
    /// <summary>
    /// Filled from columns 0 to 6 in declaration order.
    /// </summary>
    public int robotLevel;
    public int robotHP;
    public float fireSpeedSmallMuzzle;
    public float kineticEnergySmallMuzzle;
    public int coolDownSmallMuzzle;
    public float beKilledExp;
    public string description;
}
