/*
 * Loads a table of environment-unit module counts from a CSV file and looks entries up by device
 * id. The first column is read as hexadecimal and used as the key. The remaining twelve columns
 * fill the names and module counts of an ExtModuleNumCofigItem. The table is static, so
 * LoadEnvDeviceModuleNumConfig must run before GetExtModuleNumCfg is used for any of the accepted
 * ids.
 */
using System;
using System.Collections.Generic;
using System.IO;

public class EnvDeviceConfig
{
    /// <summary>
    /// EnvDeviceConfig唯一实例
    /// </summary>
    private static EnvDeviceConfig m_instance;

    // 环境单元模块数配置实体集合
    private static Dictionary<byte, ExtModuleNumCofigItem> m_envDeviceModuleNumCfgItems;

    /// <summary>
    /// EnvDeviceConfig实例访问属性
    /// </summary>
    public static EnvDeviceConfig Instance
    {
        // Created on first access; the configuration data itself is static and does not depend on
        // this instance.
        get
        {
            if (m_instance == null)
            {
                m_instance = new EnvDeviceConfig();
            }
            return m_instance;
        }
    }
    
    /// <summary>
    /// Ids other than 0x41, 0x42 and 0x43 get a new default item; an accepted id that has no loaded
    /// row makes the dictionary lookup throw.
    /// </summary>
    public static ExtModuleNumCofigItem GetExtModuleNumCfg(byte robotType)
    {
        if (robotType != 0x41 && robotType != 0x42 && robotType != 0x43)
            return new ExtModuleNumCofigItem();

        return m_envDeviceModuleNumCfgItems[robotType];
    }

    /// <summary>
    /// 加载环境单元模块数配置
    /// </summary>
    /// <param name="csvPath">csv配置文件路径</param>
    public static void LoadEnvDeviceModuleNumConfig(string csvPath)
    {
        // Replaces any earlier table, so reloading drops the old rows.
        m_envDeviceModuleNumCfgItems = new Dictionary<byte, ExtModuleNumCofigItem>();
        string envDeviceModuleNumText = File.ReadAllText(csvPath, System.Text.Encoding.UTF8);
        StringReader envDeviceModuleNumReader = new StringReader(envDeviceModuleNumText);
        string lineText = "";
        //读取表头第一行
        envDeviceModuleNumReader.ReadLine();
        // The first line was consumed as a header; blank lines are skipped.
        while ((lineText = envDeviceModuleNumReader.ReadLine()) != null)
        {
            if (lineText == "")
            {
                continue;
            }
            string[] entityString = lineText.Split(',');
            ExtModuleNumCofigItem item = ParseDeviceModuleNumEntityString(entityString);
            // Dictionary.Add throws if two rows share an id, which ends the load.
            byte itemID = Convert.ToByte(entityString[0], 16);
            m_envDeviceModuleNumCfgItems.Add(itemID, item);
        }
    }
    
    /// <summary>
    /// 解析默认数据配置csv文件的一行(实体字符串数组)
    /// </summary>
    /// <param name="entityString">配置实体字符串数组</param>
    /// <returns></returns>
    public static ExtModuleNumCofigItem ParseDeviceModuleNumEntityString(string[] entityString)
    {
        // Expects at least 13 fields; e.g. a first field of "41" becomes id 0x41, while the module
        // counts in fields 3, 6 and 9 are parsed as decimal bytes.
        ExtModuleNumCofigItem item = new ExtModuleNumCofigItem();
        try
        {
            item.deviceID = Convert.ToByte(entityString[0], 16);
            item.ExtA_NameZhCN = entityString[1];
            item.ExtA_NameEnUS = entityString[2];
            item.extModuleA = Convert.ToByte(entityString[3]);
            item.ExtB_NameZhCN = entityString[4];
            item.ExtB_NameEnUS = entityString[5];
            item.extModuleB = Convert.ToByte(entityString[6]);
            item.ExtC_NameZhCN = entityString[7];
            item.ExtC_NameEnUS = entityString[8];
            item.extModuleC = Convert.ToByte(entityString[9]);
            item.DeviceCommonName = entityString[10];
            item.DeviceNameZhCN = entityString[11];
            item.DeviceNameEnUS = entityString[12];
        }
        catch (Exception e)
        {
            // A short row or a bad number is logged and rethrown, so a single bad line aborts
            // LoadEnvDeviceModuleNumConfig.
            Utility.PrintException(e);
            throw e;
        }
        return item;
    }
}
