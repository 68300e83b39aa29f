/*
 * Picks the active configuration folder and loads every configuration table from it. The private
 * constructor runs on first access to Instance. It reads the game style from GameStyleConfig.xml
 * and the game mode from GameModeConfigPath.xml, loads all tables for that mode, and copies mode
 * and style into DataManager. LoadConfig(int) maps a mode number to a folder under ./Config/,
 * loads from it, and then writes the mode's name back into GameModeConfigPath.xml. All paths are
 * relative to the process's working directory, and any loader exception propagates to the caller.
 */
using System;
using System.Xml;
using System.IO;


class ConfigManager
{
    //这个用来判断读取的是否是平衡性模式文件
    private static int m_gameMode = 0;
    public static int GameMode
    {
        get
        {
            return m_gameMode;
        }
    }
    //--------------------------------------------------
    const string robotLoginConfig = "GateStandardRobotType.csv";
    const string buffconfig = "BuffConfig.csv";
    const string armorParamConfig = "RobotArmorParamConfig.csv";
    const string robotArmorConfig = "RobotArmorConfig.csv";
    const string ServerProgressconfig = "ServerProgressConfig.xml";
    const string smallAttackRuneconfig = "SmallAttackRuneConfig.xml";
    const string bigAttackRuneconfig = "BigAttackRuneConfig.xml";
    const string blockHouseconfig = "BlockHouseConfig.xml";
    const string magazineconfig = "MagazineConfig.xml";
    const string envSettingconfig = "EnvSettingConfig.xml";
    const string airplaneRobotconfig = "AirplaneRobotConfig.csv";
    const string baseRobotconfig = "BaseRobotConfig.csv";
    const string guardrobotconfig = "GuardRobotConfig.csv";
    const string heroRobotconfig = "HeroConfig.csv";
    const string infantryconfig = "InfantryConfig.csv";
    const string sapperconfig = "SapperConfig.csv";
    const string skillConfig = "PerformanceConfig.xml";
    public const string robotdataconfig = "RobotDataConfig.csv";
    public const string robotModuleNumConfig = "RobotModuleConfig.csv";     //机器人数值处理模块配置
    public const string robotModuleImpConfig = "RobotModuleImpConfig.csv";  //机器人数值处理算法配置
    const string overPowerconfig = "OverPowerConfig.csv";
    const string overSpeedconfig = "OverSpeedConfig.csv";
    const string overHeatconfig = "OverHeatConfig.xml";
    const string globeconfig = "GlobeConfig.xml";
    const string rfidconfig = "RFIDConfig.xml";
    const string islandconfig = "IslandConfig.xml";
    const string detectKillconfig = "detectKillerConfig.xml";
    const string gameSystemConfig = "GameSystemConfig.xml";
    const string mapOffestConfig = "MapOffsetConfig.txt";
    const string warningConfig = "WarningConfig.xml";
    const string airplaneEnergtConfig = "AirPlaneEnergyConfig.xml";
    const string robotModuleVersionConfig = "RobotModuleVersionConfig.xml";  //机器人模块版本配置
    const string matchRecordSavePathConfig = "MatchRecordSavePathConfig.csv";  //比赛记录保存路径配置
    const string exchangeStationConfig = "ExchangeStationConfig.xml";  //兑换站配置

    private ConfigManager()
    {
        //先获取文件中的宾赛模式
        int gameStyle = GetGameStyle();
        // For an unrecognised folder name, -1 is stored here. LoadConfig then falls to its default
        // branch, loads "Standard/" and rewrites the file to "Standard", while m_gameMode and
        // DataManager keep -1.
        m_gameMode = GetGameMode();
        LoadConfig(m_gameMode);
        DataManager.Instance.GameMode = m_gameMode;   //同步数据中心的比赛模式
        // The 0 or 1 from GetGameStyle is cast straight to GameStyle.
        DataManager.Instance.GameStyle = (GameStyle)gameStyle;   //同步数据中心的宾赛
    }
    private static ConfigManager m_instance;
    public static ConfigManager Instance
    {
        get
        {
            if(m_instance == null )
            {
                m_instance = new ConfigManager();
            }
            return m_instance;
        }
    }

    public int GetGameStyle()
    {
        string cfg = "./Config/GameStyleConfig.xml";
        if (!File.Exists(cfg))
        {
            Shell.LogError_Game(LogType.Log_Other, 0, "file not found : " + cfg);
            return 0;
        }
        XmlDocument doc = new XmlDocument();
        doc.Load(cfg);
        XmlElement root = doc.DocumentElement;
        //根据配置情况进行相应的模式选择
        XmlElement pathElement = root.GetElementsByTagName("configStyle")[0] as XmlElement;
        // int.Parse throws if the attribute is missing or non-numeric. Any nonzero number, such as
        // 2 or -1, yields 1.
        string style = pathElement.GetAttribute("gameStyle");
        if (int.Parse(style) == 0)
        {
            return 0;    //这个是故事模式
        }
        return 1;        //如果不等于0 则为比赛模式
    }

    /// <summary>
    /// 平衡性标记模式
    /// </summary>
    /// <returns></returns>
    public int GetGameMode()
    {
        string cfg = "./Config/GameModeConfigPath.xml";
        if (!File.Exists(cfg))
        {
            throw new Exception("file not found : " + cfg);
        }
        XmlDocument doc = new XmlDocument();
        doc.Load(cfg);
        XmlElement root = doc.DocumentElement;
        //根据配置情况进行相应的模式选择
        XmlElement pathElement = root.GetElementsByTagName("configPath")[0] as XmlElement;
        string path = pathElement.GetAttribute("path");
        // Matching is exact and case-sensitive, so "standard" returns -1.
        switch (path)
        {
            case "Standard":
                return 1;
            case "ICRA":
                return 2;
            case "Tech":
                return 3;
            case "Student":
                return 4;
            case "UserA":
                return 5;
            case "UserB":
                return 6;
            case "Individual":
                return 7;
            default:
                break;
        }
        return -1;
    }
    /// <summary>
    /// 写入比赛模式配置
    /// </summary>
    /// <param name="type"></param>
    public void WriteGameMode(int type)
    {
        string cfg = "./Config/GameModeConfigPath.xml";
        if (!File.Exists(cfg))
        {
            throw new Exception("file not found : " + cfg);
        }
        XmlDocument doc = new XmlDocument();
        doc.Load(cfg);
        XmlElement root = doc.DocumentElement;
        //根据配置情况进行相应的模式选择
        XmlElement pathElement = root.GetElementsByTagName("configPath")[0] as XmlElement;
        // Any number outside 1 to 7, -1 included, is written as "Standard".
        switch (type)
        {
            case 1:
                pathElement.SetAttribute("path","Standard");
                break;
            case 2:
                pathElement.SetAttribute("path", "ICRA");
                break;
            case 3:
                pathElement.SetAttribute("path", "Tech");
                break;
            case 4:
                pathElement.SetAttribute("path", "Student");
                break;
            case 5:
                pathElement.SetAttribute("path", "UserA");
                break;
            case 6:
                pathElement.SetAttribute("path", "UserB");
                break;
            case 7:
                pathElement.SetAttribute("path", "Individual");
                break;
            default:
                pathElement.SetAttribute("path", "Standard");
                break;
        }
        // Overwrites the mode file in place, so the process needs write access to ./Config/.
        doc.Save(cfg);
    }
    /// <summary>
    /// 重载 加载配置
    /// </summary>
    /// <param name="gameMode"></param>
    public void LoadConfig(int gameMode)
    {
        string gameModePath = "";
        // This table mirrors GetGameMode's mapping. Unknown numbers load the Standard folder.
        switch (gameMode)
        {
            case 1:
                gameModePath = "Standard/";
                break;
            case 2:
                gameModePath = "ICRA/";
                break;
            case 3:
                gameModePath = "Tech/";
                break;
            case 4:
                gameModePath = "Student/";
                break;
            case 5:
                gameModePath = "UserA/";
                break;
            case 6:
                gameModePath = "UserB/";
                break;
            case 7:
                gameModePath = "Individual/";
                break;
            default:
                gameModePath = "Standard/";
                break;
        }
        // Tables load before the mode is written back. If a loader throws, the file keeps its
        // previous mode name.
        LoadConfig(gameModePath);
        WriteGameMode(gameMode);
    }
    /// <summary>
    /// 配置加载
    /// </summary>
    /// <param name="gameModePath"></param>
    private void LoadConfig(string gameModePath)
    {

        // The cloud table is chosen from the folder picked by LoadConfig(int).
        if (gameModePath == "Standard/" || gameModePath == "ICRA/")
        {
            // Loaded only for the Standard and ICRA folders. Other modes leave
            // GameSystemManagerConfig as it was.
            GameSystemManagerConfig.LoadConfig("./Config/" + gameModePath + gameSystemConfig);   //这个是加载的新比赛云平台要用的配置表
        }

        // The loaders run in this fixed order, and an exception in any of them skips every loader
        // after it.
        GlobeConfig.LoadConfig("./Config/" + gameModePath + globeconfig);  //共用配置表
        RFIDConfig.LoadConfig("./Config/" + gameModePath + rfidconfig);
        IslandConfig.LoadConfig("./Config/" + gameModePath + islandconfig);
        //七个机器人不能 都走配置， 七个机器人的数据读取删除，
        RobotLoginConfig.LoadConfig("./Config/" + gameModePath + robotLoginConfig);
        //依旧是这句话，配置表中的id和效果要和枚举一一匹配，乱序无效，只读第一行开始的12个item
        BuffConfig.LoadConfig("./Config/" + gameModePath + buffconfig);
        //原有的防御力差表改成了大符执行的模式，因此常规枚举的替身效果配置表已经没用了，新的签到需要提供机器人不同攻击间隔判定，机器人攻击类型配置表，使其合并到RobotBase的数据库统一控制，
        ArmorParaConfig.LoadArmorParamConfig("./Config/" + gameModePath + armorParamConfig);
        ArmorParaConfig.LoadRobotArmorConfig("./Config/" + gameModePath + robotArmorConfig);
        ServerProgressConfig.LoadConfig("./Config/" + gameModePath + ServerProgressconfig);
        // Only the big rune file is passed to AttackRuneConfig; it also sets the
        // EnergyRune_LightColor values.
        AttackRuneConfig.LoadConfig("./Config/" + gameModePath + bigAttackRuneconfig);
        BlockHouseConfig.LoadConfig("./Config/" + gameModePath + blockHouseconfig);
        MagazineConfig.LoadConfig("./Config/" + gameModePath + magazineconfig);
        EnvSettingConfig.LoadConfig("./Config/" + gameModePath + envSettingconfig);
        //航空机器人英雄机器人的数据表只由攻击机器人使用，意味着原本放置在航空机器人等单独页面的数值已经没有了代码涉及，只剩打表的效果
        RobotsConfig.LoadRobotsDataConfig("./Config/" + gameModePath + robotdataconfig);
        RobotsConfig.LoadRobotModuleNumConfig("./Config/" + gameModePath + robotModuleNumConfig);//航空机器人的能量转换装置效率在原本的模式匹配过程中没接，现在新的版本把这个效率算到表里了
        RobotsConfig.LoadRobotModuleImpConfig("./Config/" + gameModePath + robotModuleImpConfig);
        PerformanceConfig.LoadConfig("./Config/" + gameModePath + skillConfig);     //新版本不考虑独立按键行为
        // Receives the folder string, not a full file path.
        性能体系_配置表.LoadConfig(gameModePath);     //性能体系的六张表
        OverPowerConfig.LoadConfig("./Config/" + gameModePath + overPowerconfig);
        OverSpeedConfig.LoadConfig("./Config/" + gameModePath + overSpeedconfig);
        DetectKillerConfig.LoadConfig("./Config/" + gameModePath + detectKillconfig);
        OverHeatConfig.LoadConfig("./Config/" + gameModePath + overHeatconfig);     //新版本的过热惩罚可能不侠客地图上过热就直接死亡
        AirPlaneEnergyConfig.LoadConfig("./Config/" + gameModePath + airplaneEnergtConfig);

        RobotModuleVersionConfig.LoadVersionConfig("./Config/" + gameModePath + robotModuleVersionConfig);  //机器人版本配置

        // Takes no path, so it does not depend on the chosen folder.
        MapOffsetConfig.LoadConfig();  //地图坐标偏移配置
        WarningConfig.LoadConfig("./Config/" + gameModePath + warningConfig);  //系统警告配置

        MatchRecordConfig.LoadConfig("./Config/" + gameModePath + matchRecordSavePathConfig);  //比赛游戏文件保存地址配置
        ExchangeStationConfig.LoadConfig("./Config/" + gameModePath + exchangeStationConfig);
        // Runs last, after every file-based table from the folder has been loaded.
        RobotInitTableConfig.LoadConfig();  //配置打表
    }
}
