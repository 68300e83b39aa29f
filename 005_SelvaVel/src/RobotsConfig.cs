/*
 * Holds three static tables read from comma-separated files: robot data by type and level, module
 * counts by robot type, and module implementation flags. Each Load method replaces its list, drops
 * the first line as a header and parses every further line with the matching Parse method; the
 * data loader alone reads the gb2312 code page and does not skip blank lines. Getters scan or
 * index these lists, so the matching Load method must run first, and loading the same table again
 * replaces the old list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class RobotsConfig
{
    /// <summary>
    /// Rows of the robot data table in file order; the type-and-level getters scan it from start to
    /// end.
    /// </summary>
    static List<RobotDataConfigItem> m_robotsDataConfigItems = null;

    /// <summary>
    /// Module-count rows looked up by position: index robot_type minus one, or index 8 for the
    /// Custom type.
    /// </summary>
    static List<RobotModuleNumConfigItem> m_robotsModuleNumConfigItems = null;

    /// <summary>
    /// Public, so code outside this class can read or reassign the implementation rows directly.
    /// </summary>
    public static List<RobotModuleImpConfigItem> m_robotsModuleImpConfigItems = null;

    private static RobotsConfig m_instance;
    /// <summary>
    /// Creates an instance on first use, although all tables and methods are static.
    /// </summary>
    public static RobotsConfig Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new RobotsConfig();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// 获取RobotType机器人的RobotDataConfigItem
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public static RobotDataConfigItem GetHeroRobotDataConfig(int level)
    {
        // Scans every row without stopping, so if two Hero rows share a level, the later one in
        // the file is returned; the type comparison is exact and case-sensitive.
        RobotDataConfigItem robotDataConfigItem = new RobotDataConfigItem();
        for (int i = 0; i < m_robotsDataConfigItems.Count; i++)
        {
            if (m_robotsDataConfigItems[i].robotType == "Hero" && m_robotsDataConfigItems[i].robotLevel == level)
                robotDataConfigItem = m_robotsDataConfigItems[i];
        }
        if (robotDataConfigItem == null)
        {
            throw new Exception("无该等级该机器人配置");
        }
        return robotDataConfigItem;
    }

    /// <summary>
    /// 获取RobotType机器人的RobotDataConfigItem
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public static RobotDataConfigItem GetInfantaryRobotDataConfig(int level)
    {
        // Matches the literal "Infantary", so the type column in the data file must use exactly
        // that spelling.
        RobotDataConfigItem robotDataConfigItem = new RobotDataConfigItem();
        for (int i = 0; i < m_robotsDataConfigItems.Count; i++)
        {
            if (m_robotsDataConfigItems[i].robotType == "Infantary" && m_robotsDataConfigItems[i].robotLevel == level)
                robotDataConfigItem = m_robotsDataConfigItems[i];
        }
        if (robotDataConfigItem == null)
        {
            throw new Exception("无该等级该机器人配置");
        }
        return robotDataConfigItem;
    }

    /// <summary>
    /// 获取RobotType机器人的RobotDataConfigItem
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public static RobotDataConfigItem GetSapperRobotDataConfig(int level)
    {
        // Uses the same full scan as the hero lookup with the type "Sapper"; the last matching row
        // wins.
        RobotDataConfigItem robotDataConfigItem = new RobotDataConfigItem();
        for (int i = 0; i < m_robotsDataConfigItems.Count; i++)
        {
            if (m_robotsDataConfigItems[i].robotType == "Sapper" && m_robotsDataConfigItems[i].robotLevel == level)
                robotDataConfigItem = m_robotsDataConfigItems[i];
        }
        if (robotDataConfigItem == null)
        {
            throw new Exception("无该等级该机器人配置");
        }
        return robotDataConfigItem;
    }
    /// <summary>
    /// 获取RobotType机器人的RobotDataConfigItem
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public static RobotDataConfigItem GetAirplaneRobotDataConfig(int level)
    {
        // Looks for rows whose type text is exactly "Airplane" at the given level.
        RobotDataConfigItem robotDataConfigItem = new RobotDataConfigItem();
        for (int i = 0; i < m_robotsDataConfigItems.Count; i++)
        {
            if (m_robotsDataConfigItems[i].robotType == "Airplane" && m_robotsDataConfigItems[i].robotLevel == level)
                robotDataConfigItem = m_robotsDataConfigItems[i];
        }
        if (robotDataConfigItem == null)
        {
            throw new Exception("无该等级该机器人配置");
        }
        return robotDataConfigItem;
    }

    /// <summary>
    /// 获取RobotType机器人的RobotDataConfigItem
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public static RobotDataConfigItem GetGuardRobotDataConfig(int level)
    {
        // Looks for rows whose type text is exactly "Guard"; a duplicate level later in the file
        // overrides an earlier one.
        RobotDataConfigItem robotDataConfigItem = new RobotDataConfigItem();
        for (int i = 0; i < m_robotsDataConfigItems.Count; i++)
        {
            if (m_robotsDataConfigItems[i].robotType == "Guard" && m_robotsDataConfigItems[i].robotLevel == level)
                robotDataConfigItem = m_robotsDataConfigItems[i];
        }
        if (robotDataConfigItem == null)
        {
            throw new Exception("无该等级该机器人配置");
        }
        return robotDataConfigItem;
    }

    /// <summary>
    /// 获取RobotType机器人的RobotDataConfigItem
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public static RobotDataConfigItem GetBaseRobotDataConfig(int level)
    {
        // Looks for rows whose type text is exactly "Base" at the requested level.
        RobotDataConfigItem robotDataConfigItem = new RobotDataConfigItem();
        for (int i = 0; i < m_robotsDataConfigItems.Count; i++)
        {
            if (m_robotsDataConfigItems[i].robotType == "Base" && m_robotsDataConfigItems[i].robotLevel == level)
                robotDataConfigItem = m_robotsDataConfigItems[i];
        }
        if (robotDataConfigItem == null)
        {
            throw new Exception("无该等级该机器人配置");
        }
        return robotDataConfigItem;
    }

    /// <summary>
    /// 获取RobotType机器人的RobotDataConfigItem
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public static RobotDataConfigItem GetOutpostRobotDataConfig(int level)
    {
        // Looks for rows whose type text is exactly "Outpost" at the requested level.
        RobotDataConfigItem robotDataConfigItem = new RobotDataConfigItem();
        for (int i = 0; i < m_robotsDataConfigItems.Count; i++)
        {
            if (m_robotsDataConfigItems[i].robotType == "Outpost" && m_robotsDataConfigItems[i].robotLevel == level)
                robotDataConfigItem = m_robotsDataConfigItems[i];
        }
        if (robotDataConfigItem == null)
        {
            throw new Exception("无该等级该机器人配置");
        }
        return robotDataConfigItem;
    }

    /// <summary>
    /// 获取RobotType机器人的RobotDataConfigItem
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public static RobotDataConfigItem GetRadarRobotDataConfig(int level)
    {
        // Looks for rows whose type text is exactly "Radar" at the requested level.
        RobotDataConfigItem robotDataConfigItem = new RobotDataConfigItem();
        for (int i = 0; i < m_robotsDataConfigItems.Count; i++)
        {
            if (m_robotsDataConfigItems[i].robotType == "Radar" && m_robotsDataConfigItems[i].robotLevel == level)
                robotDataConfigItem = m_robotsDataConfigItems[i];
        }
        if (robotDataConfigItem == null)
        {
            throw new Exception("无该等级该机器人配置");
        }
        return robotDataConfigItem;
    }

    /// <summary>
    /// 获取RobotType机器人的RobotDataConfigItem
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public static RobotDataConfigItem GetMissleRobotDataConfig(int level)
    {
        // Matches the literal "Missle", so the data file must spell the type that way.
        RobotDataConfigItem robotDataConfigItem = new RobotDataConfigItem();
        for (int i = 0; i < m_robotsDataConfigItems.Count; i++)
        {
            if (m_robotsDataConfigItems[i].robotType == "Missle" && m_robotsDataConfigItems[i].robotLevel == level)
                robotDataConfigItem = m_robotsDataConfigItems[i];
        }
        if (robotDataConfigItem == null)
        {
            throw new Exception("无该等级该机器人配置");
        }
        return robotDataConfigItem;
    }

    public static RobotDataConfigItem GetCustomRobotDataConfig(string type, int level)
    {
        // Works like the fixed-type getters, but takes the type text as an argument; it is
        // compared with == as an exact ordinal match against column 1.
        RobotDataConfigItem robotDataConfigItem = new RobotDataConfigItem();
        for (int i = 0; i < m_robotsDataConfigItems.Count; i++)
        {
            if (m_robotsDataConfigItems[i].robotType == type && m_robotsDataConfigItems[i].robotLevel == level)
                robotDataConfigItem = m_robotsDataConfigItems[i];
        }
        if (robotDataConfigItem == null)
        {
            throw new Exception("无该等级该机器人配置");
        }
        return robotDataConfigItem;
    }

    /// <summary>
    /// 加载机器人数据配置文件
    /// </summary>
    /// <param name="csvpath"></param>
    public static void LoadRobotsDataConfig(string csvpath)
    {
        // The list is replaced before reading, so a parse failure part way leaves only the rows
        // before the failing one.
        m_robotsDataConfigItems = new List<RobotDataConfigItem>();
        // This table is decoded as gb2312, while the module tables use UTF-8, so the file must be
        // saved in the matching encoding for text columns such as the type to compare correctly.
        string robotDataCfg = File.ReadAllText(csvpath, Encoding.GetEncoding("gb2312"));
        
        StringReader sr = new StringReader(robotDataCfg);
        string oneline = "";
        sr.ReadLine();//第0行默认为字段含义
        List<RobotDataConfigItem> heroRobotData = new List<RobotDataConfigItem>();
        while ((oneline = sr.ReadLine()) != null)
        {
            // Blank lines are not filtered here: a blank line splits into one empty field,
            // Convert.ToInt32 of an empty string throws FormatException, and the exception ends
            // the load.
            string[] arrr = oneline.Split(',');
            m_robotsDataConfigItems.Add(ParseRobotDataEntityString(arrr));
        }
    }

    /// <summary>
    /// 获取机器人模块数量配置
    /// </summary>
    /// <param name="robot_type"></param>
    /// <returns></returns>
    public static RobotModuleNumConfigItem GetRobotModuleNumConfig(byte robot_type)
    {
        // Custom is tested before the range check and always reads index 8, the ninth non-blank
        // data row, whether or not its numeric value lies in 1 to 8.
        if (robot_type == RobotType.Custom)
        {
            return m_robotsModuleNumConfigItems[8];
        }
        if (robot_type > 8 || robot_type < 1)
        {
            throw new Exception("无效机器人类别,机器人模块数量配置获取失败");
        }
        // Types 1 to 8 map to rows 0 to 7; for example, robot_type 3 reads index 2, the third
        // non-blank data row after the header.
        return m_robotsModuleNumConfigItems[robot_type - 1];
    }

    /// <summary>
    /// 获取机器人配置的模块实装
    /// </summary>
    /// <param name="robot_type"></param>
    /// <returns></returns>
    public static RobotModuleImpConfigItem GetRobotModuleImpConfig(byte robot_type)
    {
        return m_robotsModuleImpConfigItems[0];
    }

    /// <summary>
    /// 加载机器人模块数量配置
    /// </summary>
    /// <param name="csvpath"></param>
    public static void LoadRobotModuleNumConfig(string csvpath)
    {
        m_robotsModuleNumConfigItems = new List<RobotModuleNumConfigItem>();
        // Read as UTF-8, with blank lines skipped below, so row positions count only non-blank
        // lines; the index lookups in GetRobotModuleNumConfig depend on that.
        string robotModuleNumCfg = File.ReadAllText(csvpath, Encoding.UTF8);
        StringReader sr = new StringReader(robotModuleNumCfg);
        string oneline = "";
        sr.ReadLine();//第0行默认为字段含义
        List<RobotDataConfigItem> heroRobotData = new List<RobotDataConfigItem>();
        while ((oneline = sr.ReadLine()) != null)
        {
            if (oneline == "")
            {
                continue;
            }
            string[] arrr = oneline.Split(',');
            var item = ParseRobotModuleNumEntityString(arrr);
            m_robotsModuleNumConfigItems.Add(item);
        }
    }

    /// <summary>
    /// 加载机器人模块实装配置表
    /// </summary>
    /// <param name="csvpath"></param>
    public static void LoadRobotModuleImpConfig(string csvpath)
    {
        m_robotsModuleImpConfigItems = new List<RobotModuleImpConfigItem>();
        // Uses the same header and blank-line handling as the count table; each row becomes one
        // RobotModuleImpConfigItem, kept in file order.
        string robotModuleImpCfg = File.ReadAllText(csvpath, Encoding.UTF8);
        StringReader sr = new StringReader(robotModuleImpCfg);
        string oneline = "";
        sr.ReadLine();//第0行默认为字段含义
        List<RobotDataConfigItem> heroRobotData = new List<RobotDataConfigItem>();
        while ((oneline = sr.ReadLine()) != null)
        {
            if (oneline == "")
            {
                continue;
            }
            string[] arrr = oneline.Split(',');
            var item = ParseRobotModuleImpEntityString(arrr);
            m_robotsModuleImpConfigItems.Add(item);
        }
    }
    
    /// <summary>
    /// 解析机器人模块数量配置
    /// </summary>
    /// <param name="entityString"></param>
    /// <returns></returns>
    public static RobotModuleNumConfigItem ParseRobotModuleNumEntityString(string[] entityString)
    {
        RobotModuleNumConfigItem item = new RobotModuleNumConfigItem();
        try
        {
            // Columns 0 to 10 each go through Convert.ToByte, so a value outside 0 to 255 throws
            // OverflowException and text throws FormatException; either is printed and rethrown.
            item.mainControlNum = Convert.ToByte(entityString[0]);
            item.bigAmorNum = Convert.ToByte(entityString[1]);
            item.smallAmorNum = Convert.ToByte(entityString[2]);
            item.smallShooterNum = Convert.ToByte(entityString[3]);
            item.bigShooterNum = Convert.ToByte(entityString[4]);
            item.rfidNum = Convert.ToByte(entityString[5]);
            item.cameraTxNum = Convert.ToByte(entityString[6]);
            item.cameraRxNum = Convert.ToByte(entityString[7]);
            item.ledbarNum = Convert.ToByte(entityString[8]);
            item.uwbNum = Convert.ToByte(entityString[9]);
            item.capNum = Convert.ToByte(entityString[10]);
            item.description = entityString[10];
        }
        catch (Exception e)
        {
            Utility.PrintException(e);
            throw e;
        }
        return item;
    }
    /// <summary>
    /// 解析机器人配置数据
    /// </summary>
    /// <param name="entityString"></param>
    /// <returns></returns>
    public static RobotDataConfigItem ParseRobotDataEntityString(string[] entityString)
    {
        RobotDataConfigItem item = new RobotDataConfigItem();
        try
        {
            // Reads columns 0 to 23 in the order below; a row with fewer than 24 fields throws
            // IndexOutOfRangeException at the first missing one, which is printed and rethrown
            // like any conversion error.
            item.robotLevel = Convert.ToInt32(entityString[0]);
            item.robotType = entityString[1];
            item.robotHP = Convert.ToInt32(entityString[2]);
            item.robotMaxHP = Convert.ToInt32(entityString[3]);
            item.fixedPower = Convert.ToSingle(entityString[4]);
            item.cachePowerThresholdRecoverable = Convert.ToSingle(entityString[5]);
            item.cachePowerThresholdUnrecoverable = Convert.ToSingle(entityString[6]);

            #region 伤害数值
            item.bulletHurt = Convert.ToInt32(entityString[7]);
            item.golfHurt = Convert.ToInt32(entityString[8]);//高尔夫球
            item.golfHurtTri = Convert.ToInt32(entityString[9]);//三连发高尔夫球
            item.crashHurt = Convert.ToInt32(entityString[10]);//撞击
            item.misslehHurt = Convert.ToInt32(entityString[11]);//导弹
            #endregion

            // Columns 12 to 17 hold the small-muzzle and then the big-muzzle settings, each as
            // speed, energy and an integer cooldown.
            item.fireSpeedSmallMuzzle = Convert.ToSingle(entityString[12]);
            item.kineticEnergySmallMuzzle = Convert.ToSingle(entityString[13]);
            item.coolDownSmallMuzzle = Convert.ToInt32(entityString[14]);
            item.fireSpeedBigMuzzle = Convert.ToSingle(entityString[15]);
            item.kineticEnergyBigMuzzle = Convert.ToSingle(entityString[16]);
            item.coolDownBigMuzzle = Convert.ToInt32(entityString[17]);
            item.beKilledExp = Convert.ToSingle(entityString[18]);
            item.upgradeExp = Convert.ToSingle(entityString[19]);
            item.addExpPerMin = Convert.ToSingle(entityString[20]);
            item.resurgenceDuration = Convert.ToInt32(entityString[21]);
            item.description = entityString[22];
            // Column 23 goes through the string overload of ParesBuff, so passiveSkill keeps text
            // pieces rather than numbers and is null when nothing is left after filtering.
            item.passiveSkill = ParesBuff(entityString[23]);
            return item;
        }
        catch (Exception e)
        {
            Utility.PrintException(e);
            throw e;
        }
    }
    /// <summary>
    /// 解析机器人模块实装配置
    /// </summary>
    /// <param name="entityString"></param>
    /// <returns></returns>
    public static RobotModuleImpConfigItem ParseRobotModuleImpEntityString(string[] entityString)
    {
        RobotModuleImpConfigItem item = new RobotModuleImpConfigItem();
        try
        {
            // Any nonzero byte counts as implemented: "0" gives false and "1" or "2" give true,
            // while "-1" or "256" throw because they do not fit in a byte.
            item.isBigAmorImp = Convert.ToByte(entityString[0]) == 0 ? false : true;
            item.isSmallAmorImp = Convert.ToByte(entityString[1]) == 0 ? false : true;
            item.isSmallShooterImp = Convert.ToByte(entityString[2]) == 0 ? false : true;
            item.isBigShooterImp = Convert.ToByte(entityString[3]) == 0 ? false : true;
            item.isRfidImp = Convert.ToByte(entityString[4]) == 0 ? false : true;
            item.isCameraImp = Convert.ToByte(entityString[5]) == 0 ? false : true;
            item.isPowerImp = Convert.ToByte(entityString[6]) == 0 ? false : true;
            item.isLedBarImp = Convert.ToByte(entityString[7]) == 0 ? false : true;
            item.isUwbImp = Convert.ToByte(entityString[8]) == 0 ? false : true;
            item.isCapImp = Convert.ToByte(entityString[9]) == 0 ? false : true;
        }
        catch (Exception e)
        {
            Utility.PrintException(e);
            throw e;
        }
        return item;
    }

    /// <summary>
    /// Splits on semicolons and drops empty pieces and pieces equal to 无; for example "A;无;;B"
    /// gives ["A", "B"], and 无 alone gives null.
    /// </summary>
    public static string[] ParesBuff(string buffString)
    {
        if (buffString == "")
        {
            return null;
        }
        else
        {
            List<string> list = new List<string>();
            var alllist = buffString.Split(';');
            foreach (var s in alllist)
            {
                if (s == ""||s=="无")
                {
                    continue;
                }
                list.Add(s);
            }
            if (list.Count == 0)
            {
                return null;
            }
            return list.ToArray();
        }
    }
}

/// <summary>
/// 机器人配置数据
/// </summary>
public class RobotDataConfigItem
{
    /// <summary>
    /// Column 0; together with robotType, it forms the key the getters match on.
    /// </summary>
    public int robotLevel;
    /// <summary>
    /// Column 1, compared exactly against type strings such as "Hero" or "Infantary".
    /// </summary>
    public string robotType;
    public int robotHP;
    /// <summary>
    /// Column 3, read separately from robotHP in column 2.
    /// </summary>
    public int robotMaxHP;
    public float fixedPower;

    /// <summary>
    /// Columns 7 to 11 fill the five integer damage values in declaration order.
    /// </summary>
    public int bulletHurt;

    public int golfHurt;
    
    public int golfHurtTri;

    public int crashHurt;

    public int misslehHurt;

    /// <summary>
    /// Columns 5 and 6, parsed before the damage values even though they are declared after them.
    /// </summary>
    public float cachePowerThresholdRecoverable;
    public float cachePowerThresholdUnrecoverable;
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
    /// <summary>
    /// Null when column 23 is empty or holds only empty or 无 pieces.
    /// </summary>
    public string[] passiveSkill;
}


/// <summary>
/// 机器人模块数量配置
/// </summary>
public class RobotModuleNumConfigItem
{
    /// <summary>
    /// The default of 1 is replaced by column 0 whenever a row is parsed.
    /// </summary>
    public byte mainControlNum = 1;
    /// <summary>
    /// Columns 1 to 10 fill this and the following counts in declaration order, each limited to 0
    /// to 255.
    /// </summary>
    public byte bigAmorNum;
    public byte smallAmorNum;
    public byte smallShooterNum;
    public byte bigShooterNum;
    public byte rfidNum;
    public byte cameraTxNum;
    public byte cameraRxNum;
    public byte ledbarNum;
    public byte uwbNum;
    public byte capNum;
    public string description;
}


/// <summary>
/// 机器人模块实装配置
/// </summary>
public class RobotModuleImpConfigItem
{
    /// <summary>
    /// Columns 0 to 9 map to these flags in declaration order; a nonzero cell sets the flag.
    /// </summary>
    public bool isBigAmorImp;
    public bool isSmallAmorImp;
    public bool isSmallShooterImp;
    public bool isBigShooterImp;
    public bool isRfidImp;
    public bool isCameraImp;
    public bool isPowerImp;
    public bool isLedBarImp;
    public bool isUwbImp;
    public bool isCapImp;
}
