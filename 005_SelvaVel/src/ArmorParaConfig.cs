/*
 * Loads two CSV tables into static dictionaries: first a table of armor entries keyed by integer
 * id, then a table that gives each robot type ten of those entries. Each loader checks that the
 * file exists, reads it whole as GB2312 text and drops the header line. It then skips blank lines
 * and splits each remaining line on commas. The robot table refers to armor ids, so
 * LoadArmorParamConfig must run before LoadRobotArmorConfig, and GetArmorItemByRobotType reads the
 * result.
 */
using System;
using System.Collections.Generic;
using System.IO;

public class ArmorParaConfig
{
    //防护类型参数
    public static Dictionary<int, ArmorParaConfigItem> m_armorDic = null;
    //机器子弹类型映射
    public static Dictionary<int, ArmorParaConfigItem[]> m_RobotarmorDic = null;
    //机器类型序列
    static List<int> m_robotType = new List<int>() { 1,2,3,4,5,128,8};
    //构造函数私有化
    private ArmorParaConfig(){}
    
    private static ArmorParaConfig m_instance;

    public static ArmorParaConfig Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new ArmorParaConfig();
            }
            return m_instance;
        }
    }
    /// <summary>
    /// 加载防护类型阵列
    /// </summary>
    public static void LoadArmorParamConfig(string csvpath)
    {
        //未找到file
        if (!File.Exists(csvpath))
        {
            throw new Exception("armorParamConfigPath is Invalid");
        }
        // A new dictionary replaces the old one, so a reload drops ids that are no longer in the
        // file.
        m_armorDic = new Dictionary<int, ArmorParaConfigItem>();
        //读取文件内容
        string fileStr = File.ReadAllText(csvpath, System.Text.Encoding.GetEncoding("gb2312"));
        //初始化文本流
        StringReader textReader = new StringReader(fileStr);
        //读取第一行
        textReader.ReadLine();
        //按行读取
        string lineArray = "";
        while ((lineArray = textReader.ReadLine()) != null)
        {
            if (lineArray == "")
                continue;
            //以','为分割符
            string[] nameArray = lineArray.Split(',');
            Parse_ArmorParam(nameArray);
        }
    }
    /// <summary>
    /// 加载机器子弹类型序列
    /// </summary>
    /// <param name="csvpath"></param>
    public static void LoadRobotArmorConfig(string csvpath)
    {
        //未找到file
        if (!File.Exists(csvpath))
        {
            throw new Exception("robotArmorConfigPath is Invalid");
        }
        //设置Robot 类型-》 BulletType[]
        m_RobotarmorDic = new Dictionary<int, ArmorParaConfigItem[]>();
        //读取文件内容
        string fileStr = File.ReadAllText(csvpath, System.Text.Encoding.GetEncoding("gb2312"));
        //初始化文本流
        StringReader textReader = new StringReader(fileStr);
        //读取第一行
        textReader.ReadLine();
        //按行读取
        int robot_index = 0;
        string lineArray = "";
        while ((lineArray = textReader.ReadLine()) != null)
        {
            if (lineArray == "")
                continue;
            //以','为分割符
            string[] nameArray = lineArray.Split(',');
            Parse_RobotArmor(nameArray, robot_index);
            robot_index++;
        }
    }
    /// <summary>
    /// 解析防护类型
    /// </summary>
    /// <param name="obj"></param>
    private static void Parse_ArmorParam(string[] obj)
    {
        try
        {
            ArmorParaConfigItem item = new ArmorParaConfigItem();
            //id
            int type=Convert.ToInt32(obj[0]);//0
            //1扳机压强
            item.tigger_press = Convert.ToSingle(obj[1]);//1
            //2子弹压强
            item.bullent_max_press = Convert.ToSingle(obj[2]);//2
            //3炮弹压强
            item.golf_min_press = Convert.ToSingle(obj[3]);//3
            //Dictionary中添加该防护类型映射
            m_armorDic.Add(type, item);
        }
        catch (Exception ex)
        {
            Utility.PrintException(ex);
            throw ex;
        }
    }
    /// <summary>
    /// 解析机器人子弹
    /// </summary>
    /// <param name="robot_index">机器人顺序</param>
    /// <returns></returns>
    private static void Parse_RobotArmor(string[] obj, int robot_index)
    {
        //robot type
        int robotType = m_robotType[robot_index];
        m_RobotarmorDic[robotType] = new ArmorParaConfigItem[10];
        for (int j = 0; j < 10; j++)
        {
            //防护类型id
            int armor_type = Convert.ToInt32(obj[j + 1]);
            //添加
            m_RobotarmorDic[robotType][j]= m_armorDic[armor_type];
        }
    }
    /// <summary>
    /// Returns null for an unknown robot type; before LoadRobotArmorConfig has run the dictionary
    /// is null and ContainsKey throws NullReferenceException.
    /// </summary>
    public static ArmorParaConfigItem[] GetArmorItemByRobotType(int robotType)
    {
        if (!m_RobotarmorDic.ContainsKey(robotType))
        {
            return null;
        }
        return m_RobotarmorDic[robotType];
    }
}
