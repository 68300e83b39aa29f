/*
 * Maps channel bytes to frequency points read from a CSV and serves them through GetPD, which
 * 图传通道_配置表.GetProto uses.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

public class 通道频点_配置表
{
    private static Dictionary<byte, 通道频点_配置项> m_itemsMap = new Dictionary<byte, 通道频点_配置项>();

    private static 通道频点_配置表 m_instance;

    private 通道频点_配置表() { }

    public static 通道频点_配置表 Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new 通道频点_配置表();
            }

            return m_instance;
        }
    }

    public static void LoadConfig(string csvpath)
    {
        //读取CSV
        string textcsv = File.ReadAllText(csvpath, Encoding.UTF8);
        StringReader sr = new StringReader(textcsv);
        sr.ReadLine();
        string str = "";
        while ((str = sr.ReadLine()) != null)
        {
            if (str == "") continue;

            string[] strs = str.Split(',');
            通道频点_配置项 item = new 通道频点_配置项();
            // Both columns are hexadecimal, e.g. a row 0A,1C gives channel 10 and point 28.
            item.图传通道 = Convert.ToByte(strs[0], 16);
            item.通道频点 = Convert.ToUInt32(strs[1], 16);

            // Dictionary.Add throws ArgumentException on a repeated channel, including when the
            // file is loaded twice.
            m_itemsMap.Add(item.图传通道, item);
        }
    }

    public static UInt32 GetPD(byte 通道)
    {
        if(m_itemsMap.ContainsKey(通道))
            return m_itemsMap[通道].通道频点;

        // Unknown channels yield 0.
        return 0;
    }
}
