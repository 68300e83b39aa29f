/*
 * Loads the buff table from a CSV file into a static dictionary keyed by buff key, and looks
 * entries up by key or by numeric id. LoadConfig checks the path and decodes the file as GB2312.
 * It drops the header and blank lines and passes each comma-split row to Parse_Buff, which
 * converts twelve columns into a BuffConfigItem. Both lookups read m_buffDic directly, so
 * LoadConfig must run before either is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Linq.Expressions;
using Newtonsoft.Json;
using DotNetty;
using DotNetty.Transport.Channels;
using DotNetty.Transport.Channels.Groups;
using DotNetty.Buffers;
using DotNetty.Common;
using Google.Protobuf.Collections;
using Google.Protobuf;
using System.IO;

/// <summary>
/// Buff物品的生成类。加载Buff物品的配置以及依照配置生成字典供构造buff实例使用；
/// </summary>
public class BuffConfig
{
    //私有成员
    private static BuffConfig m_instance;    //单例模式中的实例对象
    /// <summary>
    /// Public and replaced by each LoadConfig call; code that holds the old reference keeps the old
    /// table.
    /// </summary>
    public static Dictionary<string, BuffConfigItem> m_buffDic = null;//各个buff物品的相应信息的存储结构体

    //构造函数
    private BuffConfig()
    {
    }
    //单例对象的封装
    public static BuffConfig Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new BuffConfig();
            }
            return m_instance;
        }
    }
    /// <summary>
    /// 导入Buff物品的配置文件
    /// </summary>
    /// <param name="csvpath"></param>
    public static void LoadConfig(string csvpath)
    {

        if (!File.Exists(csvpath))
            throw new Exception("BuffConfigPath is Invalid");

        // The dictionary is replaced before the file is read, so a failed read leaves an empty
        // dictionary rather than the previous one.
        m_buffDic = new Dictionary<string, BuffConfigItem>();

        string text = System.IO.File.ReadAllText(csvpath, System.Text.Encoding.GetEncoding("gb2312"));    //此处编码格式为ANSI，故相应格式为gb2312，注意在电脑系统为中文或英文的情况下都是这样的
        StringReader reader = new StringReader(text);
        reader.ReadLine();
        string line = "";

        while ((line = reader.ReadLine()) != null)
        {
            if (line == "")
            {
                continue;
            }
            string[] fieldsString = line.Split(',');
            Parse_Buff(fieldsString);
        }
    }

    /// <summary>
    /// 对各个字符信息的读取与存储。（对于词典键所要注意的地方：Key与以前的id已经没什么联系，但是键值的Key保留了以前id的作用，供对应类构建对象是作为参数。）
    /// </summary>
    /// <param name="obj"></param>
    private static void Parse_Buff(string[] obj)
    {
        BuffConfigItem buff = new BuffConfigItem();
        try
        {
            buff.buffKey = obj[0];
            buff.buffId = Convert.ToInt32(obj[1]);
            // Throws for an unknown name because throwOnError is true, and matches the name
            // case-insensitively.
            buff.buffType = Type.GetType(obj[2], true, true);
            buff.imgSource = obj[3];
            // "255;0;0;0.5" sets all four channels, and "255;0;0" sets alpha to 1. Fewer than
            // three parts throws. More than four parts matches no branch and leaves color null.
            string[] colorstr = obj[4].Split(';');
            if (colorstr.Count() == 4)
            {
                Vector4_Color bkcolor = new Vector4_Color();
                bkcolor.r = int.Parse(colorstr[0]);
                bkcolor.g = int.Parse(colorstr[1]);
                bkcolor.b = int.Parse(colorstr[2]);
                bkcolor.a = float.Parse(colorstr[3]);
                buff.color = bkcolor;
            }
            else if (colorstr.Count() == 3)
            {
                Vector4_Color bkcolor = new Vector4_Color();
                bkcolor.r = int.Parse(colorstr[0]);
                bkcolor.g = int.Parse(colorstr[1]);
                bkcolor.b = int.Parse(colorstr[2]);
                bkcolor.a = 1;     //默认值
                buff.color = bkcolor;
            }
            else if (colorstr.Count() < 3)
            {
                buff.color = null;
                throw new Exception("Buff BkColor Parse failed");
            }
            // Only the exact text "TRUE" turns bShow on; "true" or "1" turn it off.
            if (obj[5] == "TRUE")
                buff.bShow = true;
            else buff.bShow = false;
            buff.commonExist = Convert.ToInt32(obj[6]);
            buff.remainTime = Convert.ToInt32(obj[7]);
            // An empty param cell becomes 0 instead of failing Convert.ToSingle, which would throw
            // on an empty string.
            if (string.IsNullOrEmpty(obj[8]))
            {
                buff.param1 = 0;
            }
            else
            {
                buff.param1 = Convert.ToSingle(obj[8]);
            }
            if (string.IsNullOrEmpty(obj[9]))
            {
                buff.param2 = 0;
            }
            else
            {
                buff.param2 = Convert.ToSingle(obj[9]);
            }
            if (string.IsNullOrEmpty(obj[10]))
            {
                buff.param3 = 0;
            }
            else
            {
                buff.param3 = Convert.ToSingle(obj[10]);
            }
            
            buff.description = obj[11];
            // Dictionary.Add throws on a repeated buffKey. That exception is caught, logged and
            // rethrown like any parse error, ending the load.
            m_buffDic.Add(buff.buffKey, buff);   //此处是字典的索引设计，是以buffKey来索引这一个buff的参数的
        }
        catch (Exception ex)
        {
            Utility.PrintException(ex);
            throw ex;
        }
    }

    /// <summary>
    /// Returns null for a negative id. Otherwise it scans the dictionary linearly and returns the
    /// first entry with that buffId in enumeration order, or null if none matches.
    /// </summary>
    public static BuffConfigItem GetBuffItemByBuffId(int buffid)
    {
        if (buffid < 0)
        {
            //这只是作为一个保险，所有选择不了的都会被赠送0号Buff，但不作为生成实例使用
            return null;
        }
        else
        {
            BuffConfigItem temp = null;
            foreach (KeyValuePair<string, BuffConfigItem> pair in m_buffDic)
            {
                if (pair.Value.buffId == buffid)
                {
                    temp = pair.Value;
                    break;
                }
            }
            return temp;
        }
    }

    /// <summary>
    /// 由buffKey获取buff配置
    /// </summary>
    /// <param name="buffKey"></param>
    /// <returns></returns>
    public static BuffConfigItem GetBuffItemByKey(string buffKey)
    {
        // A null, empty or unknown key returns null rather than throwing.
        if (string.IsNullOrEmpty(buffKey))
        {
            //这只是作为一个保险，所有选择不了的都会被赠送0号Buff，但不作为生成实例使用
            return null;
        }
        else
        {
            BuffConfigItem temp = null;
            if (m_buffDic.ContainsKey(buffKey))
            {
                temp = m_buffDic[buffKey];
            }
            return temp;
        }
    }
}
/// <summary>
/// 配置表中配置效果的存储结构
/// </summary>
public class BuffConfigItem
{
    //Key类型的参数仅为方便索引效果。构造具体Buff实例时，会将bufferKey作为参数进行构造
    public string buffKey;
    public int buffId;    //这个浮空文字为了顺便配置服务器中的一些生成、处理参数的规范秩序
    public Type buffType;
    public string imgSource;  //不同buff的相应Image图片地址
    public Vector4_Color color;    //背景条颜色
    public bool bShow;    //是否显示
    public int commonExist;  //是否常规存在
    public int remainTime;  //道具存在的时间
    public float param1;    //配置可能得参数位
    public float param2;
    public float param3;
    public string description;//备注
}
