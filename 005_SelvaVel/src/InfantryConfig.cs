/*
 * Loads infantry robot stats for levels 1 to 3 from a comma-separated file into a static list and
 * serves them by level. LoadConfig discards the first line, skips blank ones and sends each row to
 * ParseEntityString, which converts twelve columns and appends one item. Lookups index the list
 * directly, so the file must list levels in ascending order and be loaded before GetConfig is
 * called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class InfantryConfig
{
    static List<InfantryRobotConfigItem> m_configList = null;
    private InfantryConfig()
    {
    }
    private static InfantryConfig m_instance;
    /// <summary>
    /// Lazily builds an object with no instance data; every stored value sits in static members.
    /// </summary>
    public static InfantryConfig Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new InfantryConfig();
            }
            return m_instance;
        }
    }

    public static InfantryRobotConfigItem GetConfig(int level)
    {
        if (level < 1 || level>3)
        {
            throw new Exception("步兵机器人等级需为1,2,3");
        }
        // The level minus one is the list index, so level 2 reads the second non-blank data row
        // even if that row's level column says something else.
        return m_configList[level - 1];
    }
    public static void LoadConfig(string csvpath)
    {
        string robotDataCfg = File.ReadAllText(csvpath, Encoding.UTF8);
        // The previous list is discarded here; a failing row leaves the new list holding only
        // earlier rows.
        m_configList = new List<InfantryRobotConfigItem>();
        StringReader sr = new StringReader(robotDataCfg);

        sr.ReadLine();//第0行默认为字段含义
        string oneline = "";
        while ((oneline = sr.ReadLine()) != null)
        {
            if (oneline == "")
            {
                continue;
            }
            // There is no quote handling, so every field, the description included, must be free
            // of commas.
            string[] arrr = oneline.Split(',');
            ParseEntityString(arrr);
        }
    }

    public static void ParseEntityString(string[] entityString)
    {
        InfantryRobotConfigItem item = new InfantryRobotConfigItem();
        try
        {
            // Twelve columns (0 to 11) are required; a missing one or a bad number throws, the
            // exception is printed and rethrown, and the item is never added.
            item.robotLevel = Convert.ToInt32(entityString[0]);
            item.robotHP = Convert.ToInt32(entityString[1]);
            item.power = Convert.ToSingle(entityString[2]);
            item.cachePowerThreshlod = Convert.ToSingle(entityString[3]);
            item.fireSpeedSmallMuzzle = Convert.ToSingle(entityString[4]);
            item.kineticEnergySmallMuzzle = Convert.ToSingle(entityString[5]);
            item.coolDownSmallMuzzle = Convert.ToInt32(entityString[6]);
            item.beKilledExp = Convert.ToSingle(entityString[7]);
            item.upgradeExp = Convert.ToSingle(entityString[8]);
            item.addExpPerMin = Convert.ToSingle(entityString[9]);
            item.resurgenceDuration = Convert.ToInt32(entityString[10]);
            item.description = entityString[11];

            m_configList.Add(item);
        }
        catch (Exception e)
        {
            Utility.PrintException(e);
            throw e;
        }
    }
    /// <summary>
    /// Splits on semicolons and converts each non-empty piece to an int: "4;7" gives [4, 7], and ""
    /// or ";" gives null.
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
public class InfantryRobotConfigItem
{
    /// <summary>
    /// Columns 0 to 11 map to these fields in declaration order.
    /// </summary>
    public int robotLevel;
    public int robotHP;
    public float power;
    public float cachePowerThreshlod;
    public float fireSpeedSmallMuzzle;
    public float kineticEnergySmallMuzzle;
    public int coolDownSmallMuzzle;
    public float beKilledExp;
    public float upgradeExp;
    public float addExpPerMin;
    public int resurgenceDuration;
    public string description;
}
