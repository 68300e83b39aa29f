/*
 * Attributes that mark data fields for ReflectData's synchronisation, plus holders that pair each
 * marked field with its attribute. The constructor argument is an interval in milliseconds, stored
 * in seconds. Zero or a negative value selects trigger mode, where a field is sent only when its
 * value changes.
 */
using System;
using System.Reflection;

/// <summary>
/// 同步变量的特性
/// 使用说明：在变量前加上[SyncVar]使得这个变量可以被同步
/// </summary>
public class SyncVarAttribute : Attribute
{

    public float interval;
    /// <summary>
    /// Seconds accumulated since the last interval send.
    /// </summary>
    public float time;
    public bool triggerMode;
    public Object obj;  //用于触发判断

    public SyncVarAttribute(int _interval = 100)
    {
        triggerMode = false;
        if (_interval < 0)
            _interval = 0;
        if (_interval == 0)
            triggerMode = true;
        // For example, the default 100 becomes 0.1 s; in trigger mode the interval is 0.
        interval = _interval / 1000.0f;
    }
}

public class ClientVarAttribute : Attribute
{

    public float interval;
    public float time;
    public bool triggerMode;
    public Object obj;  //用于触发判断

    public ClientVarAttribute(int _interval = 33)
    {
        triggerMode = false;
        if (_interval < 0)
            _interval = 0;
        if (_interval == 0)
            triggerMode = true;
        interval = _interval / 1000.0f;
    }
}

/// <summary>
/// 用于保存反射数据
/// </summary>
public class SyncInfo
{
    public FieldInfo field;
    public SyncVarAttribute attr;

    public SyncInfo(FieldInfo _field , SyncVarAttribute _attr)
    {
        this.field  = _field;
        this.attr   = _attr;
    }
}

/// <summary>
/// 用于保存反射数据
/// </summary>
public class ClientInfo
{
    public FieldInfo field;
    public ClientVarAttribute attr;

    public ClientInfo(FieldInfo _field, ClientVarAttribute _attr)
    {
        this.field = _field;
        this.attr = _attr;
    }
}
