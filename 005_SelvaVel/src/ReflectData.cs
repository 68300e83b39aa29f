/*
 * Base class for the synced data objects. The constructor scans the concrete type's instance
 * fields and records those marked SyncVar or ClientVar, together with their attribute objects.
 * Serialize emits a JSON object of field name to string value, holding only the SyncVar fields
 * that are due: a trigger-mode value changed, or an interval timer elapsed. Deserialize and
 * SetDataBunlde write such JSON back into fields by name. GetDataBunlde emits every recorded field
 * at once and leaves the timers untouched.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// 反射数据类 用于序列化与反序列化 处理同步变量
/// 1、子类只要定义变量 会序列化所有变量
/// 2、例如只同步变量,可定义属性形如
/// [SyncVar] private int _num = 
/// public int num{ get{return _num;} set{_num = value;} }
/// </summary>
/// 
public abstract class ReflectData
{
    //用于保存添加了attribute的变量列表
    public List<SyncInfo> synclist = new List<SyncInfo>();
    /// <summary>
    /// Fields marked ClientVar; of the methods here, only GetDataBunlde reads them.
    /// </summary>
    public List<ClientInfo> clientList = new List<ClientInfo>();

    //序列化与反序列化用的数据结构
    Dictionary<string, string> m_sdic = new Dictionary<string, string>();
    /// <summary>
    /// Scratch dictionaries reused across calls; each is cleared before its method returns.
    /// </summary>
    Dictionary<string, string> m_ddic = new Dictionary<string, string>();

    public ReflectData()
    {
        // C# runs a derived class's field initializers before this base constructor, so the
        // captured starting values are the initializer values. Values set in a derived constructor
        // body are not captured, and in trigger mode they count as a change on the first Serialize
        // if they differ.
        Type _type = this.GetType();
        // GetFields sees public and non-public instance fields, so private [SyncVar] backing
        // fields are registered too.
        foreach (var _item in _type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            foreach (var attr in System.Attribute.GetCustomAttributes(_item))  //遍历每个成员字段的attribute
            {
                if (attr.GetType() == typeof(SyncVarAttribute))
                {
                    SyncVarAttribute sattr = (SyncVarAttribute)attr;
                    sattr.obj = _item.GetValue(this);
                    synclist.Add(new SyncInfo(_item, sattr));       //存储带有syncvar属性的变量
                }
                else if (attr.GetType() == typeof(ClientVarAttribute))
                {
                    ClientVarAttribute cattr = (ClientVarAttribute)attr;
                    cattr.obj = _item.GetValue(this);
                    clientList.Add(new ClientInfo(_item, cattr));       //存储带有clientvar属性的变量
                }
            }
        }
    }

    private static Object GetObject(FieldInfo field, string value)
    {
        // Picks the converter from the lowercased name of the field's type; for example, a float
        // field is "single" and "2" becomes 2f. Any other type gets the raw string.
        switch (field.FieldType.Name.ToLower())
        {
            case "char":
                return Convert.ToChar(value);
            case "byte":
                return Convert.ToByte(value);
            case "int16":
                return Convert.ToInt16(value);
            case "int32":
                return Convert.ToInt32(value);
            case "int64":
                return Convert.ToInt64(value);
            case "string":
                return Convert.ToString(value);
            case "boolean":
                return Convert.ToBoolean(value);
            case "single":
                return Convert.ToSingle(value);
            case "double":
                return Convert.ToDouble(value);
            default:
                return value;
        }
    }

    /// <summary>
    /// 序列化指定变量
    /// </summary>
    /// <returns></returns>
    public string Serialize()
    {
        for (int i = 0; i < synclist.Count; i++)
        {
            SyncVarAttribute sattr = synclist[i].attr;
            Object o = synclist[i].field.GetValue(this);
            
            if (sattr.triggerMode)
            {
                // Object.Equals compares boxed values by value, so a field is sent only on a real
                // change, and the sent value becomes the new reference value.
                if (!Object.Equals(sattr.obj, o))
                {
                    sattr.obj = o;
                    m_sdic.Add(synclist[i].field.Name, Convert.ToString(o));
                }
            }
            else
            {
                // Interval mode, for example 0.1 s with 0.033 s frames: time reaches 0.132 on the
                // fourth frame, the field is sent, and 0.032 carries over.
                sattr.time = sattr.time + GameService.deltaTime;
                if (sattr.time >= sattr.interval)
                {
                    sattr.time -= sattr.interval;
                    m_sdic.Add(synclist[i].field.Name, Convert.ToString(o));
                }
            }
        }
        string s = null;
        // Returns null rather than an empty object when nothing is due, so callers can skip
        // sending.
        if (m_sdic.Count > 0)
        {
            s = JsonConvert.SerializeObject(m_sdic);
        }
        m_sdic.Clear();
        return s;
    }

    /// <summary>
    /// 反序列化
    /// </summary>
    /// <param name="strjson">返序列化对象</param>
    public void Deserialize(string strjson)
    {
        // Keys must be field names, and values must be strings that GetObject can convert.
        m_ddic = JsonConvert.DeserializeObject< Dictionary<string, string> >(strjson);
        Type objectType = this.GetType();
        foreach (KeyValuePair<string, string> it in m_ddic)
        {
            // GetField returns null for an unknown key, and the next line then throws. Incoming
            // keys must name instance fields of this type.
            FieldInfo fieldInfo = objectType.GetField(it.Key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            fieldInfo.SetValue(this, GetObject(fieldInfo, it.Value));
        }
        m_ddic.Clear();
    }

    /// <summary>
    /// 新写的同步函数
    /// 把非固定同步频率的值同步出去
    /// </summary>
    /// <returns></returns>
    public string GetDataBunlde()
    {
        // A field carrying both attributes would be added twice and make Add throw, so each field
        // carries only one of them.
        Dictionary<string, string> hashtable = new Dictionary<string, string>();
        for (var i = 0; i < synclist.Count; i++)
        {
            hashtable.Add(synclist[i].field.Name, Convert.ToString(synclist[i].field.GetValue(this)));
        }
        for (var i = 0; i < clientList.Count; i++)
        {
            hashtable.Add(clientList[i].field.Name, Convert.ToString(clientList[i].field.GetValue(this)));
        }
        if (hashtable.Count == 0)
            return null;
        return JsonConvert.SerializeObject(hashtable);
    }

    /// <summary>
    /// 新写的同步函数
    /// 把服务器端非频率同步的变量写到客户端
    /// </summary>
    /// <param name="strJson"></param>
    public void SetDataBunlde(string strJson)
    {
        Dictionary<string,string> hashtable = JsonConvert.DeserializeObject< Dictionary<string, string> >(strJson);
        Type objectType = this.GetType();
        foreach (KeyValuePair<string, string> it in hashtable)
        {
            // Uses the same name lookup and conversion as Deserialize, with the same requirement
            // that every key names a field.
            FieldInfo fieldInfo = objectType.GetField(it.Key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            fieldInfo.SetValue(this, GetObject(fieldInfo, it.Value));
        }
    }
}
