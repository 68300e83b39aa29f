/*
 * Builds one RobotConfigSyncTab for each robot type number through RobotConfigTabFactory and hands
 * them out by type. LoadConfig replaces the dictionary with nine entries, for types 1 to 8 and
 * 128. GetRobotInitTable returns null for any other type, and it throws if called before
 * LoadConfig because m_dic is still null.
 */
using System.Collections.Generic;


/// <summary>
/// 机器人数值工厂生产配置
/// </summary>
public class RobotInitTableConfig
{
    private static RobotInitTableConfig m_instance;
    private RobotInitTableConfig()
    {

    }
    public static RobotInitTableConfig Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new RobotInitTableConfig();
            }
            return m_instance;
        }
    }
    
    private static Dictionary<int, RobotConfigSyncTab> m_dic = null;

    public static void LoadConfig()
    {
        // Insertion order does not affect lookups. Dictionary.Add would throw on a repeated type,
        // so each type is listed once.
        m_dic = new Dictionary<int, RobotConfigSyncTab>();
        m_dic.Add(1, RobotConfigTabFactory.CreateRobotConfigTab(1));
        m_dic.Add(3, RobotConfigTabFactory.CreateRobotConfigTab(3));
        m_dic.Add(2, RobotConfigTabFactory.CreateRobotConfigTab(2));
        m_dic.Add(4, RobotConfigTabFactory.CreateRobotConfigTab(4));
        m_dic.Add(5, RobotConfigTabFactory.CreateRobotConfigTab(5));
        m_dic.Add(128, RobotConfigTabFactory.CreateRobotConfigTab(128));
        m_dic.Add(6, RobotConfigTabFactory.CreateRobotConfigTab(6));
        m_dic.Add(7, RobotConfigTabFactory.CreateRobotConfigTab(7));
        m_dic.Add(8, RobotConfigTabFactory.CreateRobotConfigTab(8));

    }


    /// <summary>
    /// 获取某机器人数值初始配置底模
    /// </summary>
    /// <param name="robotType"></param>
    /// <returns></returns>
    public static RobotConfigSyncTab GetRobotInitTable(int robotType)
    {
        // The tab returned is the one created at load time; a later LoadConfig replaces the whole
        // dictionary.
        if (m_dic.ContainsKey(robotType))
        {
            return m_dic[robotType];
        }
        else

            return null;
    }



}
