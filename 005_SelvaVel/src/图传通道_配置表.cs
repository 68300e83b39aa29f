/*
 * Loads a CSV of per-robot channel entries into a static list and packs the first 21 rows into
 * VTMSetting or VTMSettingFull messages; GetProto also maps each chosen channel to a frequency
 * through 通道频点_配置表, which must be loaded first for pds to be filled.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

public class 图传通道_配置表
{
    private static List<图传通道_配置项> m_items = new List<图传通道_配置项>();

    private static 图传通道_配置表 m_instance;

    private 图传通道_配置表() { }

    public static 图传通道_配置表 Instance
    {
        get
        {
            if (m_instance == null) 
            {
                m_instance = new 图传通道_配置表();
            }

            return m_instance;
        }
    }

    public static void LoadConfig(string csvpath)
    {
        //读取CSV
        string textcsv = File.ReadAllText(csvpath, Encoding.UTF8);
        StringReader sr = new StringReader(textcsv);
        // The first line is a header and is skipped; blank lines are skipped too.
        sr.ReadLine();
        string str = "";
        while((str = sr.ReadLine()) != null)
        {
            if(str == "") continue;
            
            string[] strs = str.Split(',');
            图传通道_配置项 item = new 图传通道_配置项();
            // Columns are decimal bytes in fixed order; a row with fewer than seven fields throws
            // IndexOutOfRangeException, and loading again appends rather than replaces.
            item.机器人ID = Convert.ToByte(strs[0]);
            item.中国官方 = Convert.ToByte(strs[1]);
            item.中国非官方 = Convert.ToByte(strs[2]);
            item.日本非官方 = Convert.ToByte(strs[3]);
            item.official_sub = Convert.ToByte(strs[4]);
            item.official_limit = Convert.ToByte(strs[5]);
            item.official_reserve = Convert.ToByte(strs[6]);

            m_items.Add(item);
        }
    }

    //获取协议用配置数据
    public static VTMSetting GetProto()
    {
        VTMSetting proto = new VTMSetting();
        // Exactly 21 slots are filled from the first 21 rows; fewer rows make m_items[i] throw
        // ArgumentOutOfRangeException.
        proto.robotids = new byte[21];
        proto.tds = new byte[21];
        proto.pds = new uint[21];
        for(int i=0;i<21;i++)
        {
            proto.robotids[i] = m_items[i].机器人ID;
            // GGameArea picks which column supplies tds; an unmatched area leaves tds at 0, and
            // pds is then whatever GetPD returns for channel 0.
            if(GameSystemManagerConfig.GGameArea == "中国官方")
                proto.tds[i] = m_items[i].中国官方;
            else if(GameSystemManagerConfig.GGameArea == "中国非官方")
                proto.tds[i] = m_items[i].中国非官方;
            else if (GameSystemManagerConfig.GGameArea == "日本非官方")
                proto.tds[i] = m_items[i].日本非官方;

            proto.pds[i] = 通道频点_配置表.GetPD(proto.tds[i]);
        }
        return proto;
    }

    //获取协议用配置数据
    public static VTMSettingFull GetProtoFull()
    {
        VTMSettingFull proto = new VTMSettingFull();
        proto.tds1 = new byte[21];
        proto.tds2 = new byte[21];
        proto.tds3 = new byte[21];
        proto.tds4 = new byte[21];
        proto.tds5 = new byte[21];
        proto.tds6 = new byte[21];
        for (int i = 0; i < 21; i++)
        {
            proto.tds1[i] = m_items[i].中国官方;
            proto.tds2[i] = m_items[i].中国非官方;
            proto.tds3[i] = m_items[i].日本非官方;
            proto.tds4[i] = m_items[i].official_sub;
            proto.tds5[i] = m_items[i].official_limit;
            proto.tds6[i] = m_items[i].official_reserve;
        }
        return proto;
    }

}
