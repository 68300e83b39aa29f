/*
 * Stores values in the inherited dictionary under their k2 key, held as object, and keeps a
 * k1-to-k2 map so each value can be removed through either key. AddVal refuses a pair if either
 * key is already present. Both RemoveBy methods clear both maps; RemoveByKey2 finds the matching
 * k1 with a linear scan. Calling the inherited Add or Remove directly bypasses the k1 map.
 */
using System;
using System.Collections.Generic;

public class TwoKeyDictionary<k1, k2, T> : Dictionary<object, T>
{
    // 两个键只能映射 一个值。
    Dictionary<k1, k2> keyMap = new Dictionary<k1, k2>();

    // 添加 键
    public Boolean AddVal(k1 key1Val, k2 key2Val, T val)
    {
        if (keyMap.ContainsKey(key1Val))
            return false;
        if (ContainsKey(key2Val))
            return false;
        base.Add(key2Val, val);
        keyMap.Add(key1Val, key2Val);
        return true;
    }

    //用key1 删除
    public Boolean RemoveByKey1(k1 key1Val)
    {
        if (!keyMap.ContainsKey(key1Val))
            return false;
        if (!ContainsKey(keyMap[key1Val]))
            return false;
        Remove(keyMap[key1Val]);
        keyMap.Remove(key1Val);
        return true;
    }
    // 使用 key2 删除
    public Boolean RemoveByKey2(k2 key2Val)
    {
        if (!ContainsKey(key2Val))
            return false;
        Remove(key2Val);
        foreach (KeyValuePair<k1, k2> item in keyMap)
        {
            if (item.Value.Equals(key2Val))
            {
                keyMap.Remove(item.Key);
                break;
            }
        }
        return true;

    }

    public void Loop(Delegate callback)
    {
        foreach (KeyValuePair<object, T> obj in this)
        {
            // The callback must take a key object and a T, or DynamicInvoke throws; changing the
            // dictionary inside it breaks the enumeration.
            callback.DynamicInvoke(new object[] { obj.Key,obj.Value });
        }
    }
}
