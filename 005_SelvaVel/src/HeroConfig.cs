/*
 * Loads hero robot stats for levels 1 to 3 from a comma-separated file into a static list and
 * returns them by level. LoadConfig skips the header line and blank lines and passes each row to
 * ParseEntityString, which converts fifteen columns and appends the item. GetConfig turns the
 * level into a list index, so rows must appear in level order and LoadConfig must run before any
 * lookup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class HeroConfig
{
    static List<HeroRobotConfigItem> m_configList = null;
    private HeroConfig()
    {
    }
    private static HeroConfig m_instance;
    /// <summary>
    /// The returned object has no fields; the configuration lives in the static list, so callers
    /// can use the static methods directly.
    /// </summary>
    public static HeroConfig Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new HeroConfig();
            }
            return m_instance;
        }
    }

    public static HeroRobotConfigItem GetConfig(int level)
    {
        if(level<1||level>3)
        {
            throw new Exception("英雄机器人等级需为1,2,3");
        }
        // Levels 1, 2 and 3 map to indexes 0, 1 and 2; for level 3 the file needs at least three
        // non-blank data rows, or the list indexer throws ArgumentOutOfRangeException.
        return m_configList[level - 1];
    }

    public static void LoadConfig(string csvpath)
    {
        string robotDataCfg = File.ReadAllText(csvpath, Encoding.UTF8);
        // A fresh list is created before parsing, so a row that throws leaves only the rows read
        // before it.
        m_configList = new List<HeroRobotConfigItem>();
        StringReader sr = new StringReader(robotDataCfg);

        sr.ReadLine();//第0行默认为字段含义
        string oneline = "";
        while((oneline=sr.ReadLine())!=null)
        {
            if (oneline == "")
            {
                continue;
            }
            // Fields are split on bare commas, so a comma inside the description column pushes
            // text into extra fields, which are then ignored.
            string[] arrr = oneline.Split(',');
            ParseEntityString(arrr);
        }
    }

    public static void ParseEntityString(string[] entityString)
    {
        HeroRobotConfigItem item=new HeroRobotConfigItem ();
        try
        {
            // Numeric columns go through Convert, which parses with the current culture; a short
            // row throws IndexOutOfRangeException, which is printed and rethrown, and that row is
            // not added.
            item.robotLevel = Convert.ToInt32(entityString[0]);
            item.robotHP = Convert.ToInt32(entityString[1]);
            item.fixedPower = Convert.ToSingle(entityString[2]);
            item.cachePowerThreshlod = Convert.ToSingle(entityString[3]);
            item.fireSpeedSmallMuzzle = Convert.ToSingle(entityString[4]);
            item.kineticEnergySmallMuzzle = Convert.ToSingle(entityString[5]);
            item.coolDownSmallMuzzle = Convert.ToInt32(entityString[6]);
            item.fireSpeedBigMuzzle = Convert.ToSingle(entityString[7]);
            item.kineticEnergyBigMuzzle = Convert.ToSingle(entityString[8]);
            item.coolDownBigMuzzle = Convert.ToInt32(entityString[9]);
            item.beKilledExp = Convert.ToSingle(entityString[10]);
            item.upgradeExp = Convert.ToSingle(entityString[11]);
            item.addExpPerMin = Convert.ToSingle(entityString[12]);
            item.resurgenceDuration = Convert.ToInt32(entityString[13]);
            item.description = entityString[14];

            m_configList.Add(item);
        }
        catch (Exception e)
        {
            Utility.PrintException(e);
            throw e;
        }
    }
    /// <summary>
    /// Empty pieces are skipped: "1;2;" gives [1, 2]; an empty string, or one made only of
    /// semicolons, gives null; a non-numeric piece throws FormatException.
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
            if(list.Count==0)
            {
                return null;
            }
            return list.ToArray();
        }
    }
}

public class HeroRobotConfigItem
{
    /// <summary>
    /// Columns 0 to 14 fill these fields in declaration order; robotLevel is stored, but GetConfig
    /// finds rows by position, not by this value.
    /// </summary>
    public int robotLevel;
    public int robotHP;
    public float fixedPower;
    public float cachePowerThreshlod;
    public float fireSpeedSmallMuzzle;
    public float kineticEnergySmallMuzzle;
    public int coolDownSmallMuzzle;
    public float fireSpeedBigMuzzle;
    public float kineticEnergyBigMuzzle;
    public int coolDownBigMuzzle;
    public float beKilledExp;
    public float upgradeExp;
    public float addExpPerMin;
    public int resurgenceDuration;
    public string description;
}
