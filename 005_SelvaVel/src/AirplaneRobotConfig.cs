/*
 * Loads a CSV table of aerial robot stats into a static list and returns the row for level 1.
 * LoadConfig reads the whole file as UTF-8, drops the header line and any blank lines, and splits
 * each row on commas. It hands each row to ParseEntityString, which converts six columns into an
 * AirplaneRobotConfigItem and appends it. All data lives in static fields, so GetConfig works only
 * after LoadConfig has run, because the list starts out null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

public class AirplaneRobotConfig
{
    private static AirplaneRobotConfig m_instance;
    private AirplaneRobotConfig()
    {
    }
    public static AirplaneRobotConfig Instance
    {
        get
        {
            if(m_instance == null)
            {
                m_instance = new AirplaneRobotConfig();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Rows are added in file order, so index 0 holds the first data row after the header. Each
    /// LoadConfig call replaces this list with a new one.
    /// </summary>
    private static List<AirplaneRobotConfigItem> m_configList = null;   //配置的真正存储地方

    /// <summary>
    /// 获取某一机器人上限强度值
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public static AirplaneRobotConfigItem GetConfig(int level)
    {
        // Only level 1 is accepted, and it maps to index 0. Any other level throws before
        // indexing, even when the file holds more rows.
        if(level != 1)
        {
            throw new Exception("空中机器人等级需为1");
        }
        return m_configList[level - 1];
    }

    public static void LoadConfig(string csvpath)
    {
        string text = System.IO.File.ReadAllText(csvpath, System.Text.Encoding.UTF8);
        m_configList = new List<AirplaneRobotConfigItem>();
        StringReader reader = new StringReader(text);
        // Discards the header row so that its column titles are never converted.
        reader.ReadLine();
        string line = "";
        while((line = reader.ReadLine()) != null)
        {
            if(line == "")
            {
                continue;
            }
            // The split is a plain comma split, so no field, the description included, may contain
            // a comma. A row with fewer than six fields fails inside ParseEntityString.
            string[] fieldsString = line.Split(',');
            ParseEntityString(fieldsString);
        }
    }

    public static void ParseEntityString(string[] entityString)
    {
        AirplaneRobotConfigItem item = new AirplaneRobotConfigItem();
        // A failed conversion or a missing column is logged through Utility.PrintException and
        // then rethrown. One bad row therefore ends LoadConfig, and the list keeps only the rows
        // read before it.
        try
        {
            item.robotLevel = Convert.ToInt32(entityString[0]);
            item.robotHp = Convert.ToInt32(entityString[1]);
            item.fireSpeedSmallMuzzle = Convert.ToSingle(entityString[2]);
            item.kineticEnergySmallMuzzle = Convert.ToSingle(entityString[3]);
            item.coolDownSmallMuzzle = Convert.ToInt32(entityString[4]);
            item.description = entityString[5];
            
            m_configList.Add(item);
        }
        catch (Exception ex)
        {
            Utility.PrintException(ex);
            throw ex;
        }
    }

    /// <summary>
    /// Turns a semicolon list into ints, skipping empty pieces: "3;;7;" gives {3, 7}. An empty
    /// input, or one made only of separators, returns null rather than an empty array. A
    /// non-numeric piece throws FormatException.
    /// </summary>
    public static int[] ParesBuff(string buffString)
    {
        if (buffString == "")
            return null;
        List<int> buffArray = new List<int>();
        string[] ids = buffString.Split(';');

        foreach(string buff in ids)
        {
            if(buff == "")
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



public class AirplaneRobotConfigItem
{
    public int robotLevel;
    public int robotHp;
    public float fireSpeedSmallMuzzle;
    public float kineticEnergySmallMuzzle;
    public int coolDownSmallMuzzle;
    public string description;    //文本描述
}
