// Stand-in for the game engine (UnityEngine.Object): only the members the control-room scripts call,
// plus the few the example host uses to do the engine's part (marked "host"). It renders nothing.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Every live component, in the order it was added; the host runs their Start and Update.
        /// </summary>
        internal static List<Component> s_live = new List<Component>();

        public string name { get; set; }

        /// <summary>
        /// A destroyed object leaves its parent and is no longer found; its fields keep their values.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                go.transform.parent = null;
                foreach (Transform t in go.transform.GetSelfAndChildren())
                    foreach (Component c in t.gameObject.m_components)
                        s_live.Remove(c);
                return;
            }
            Component comp = obj as Component;
            if (comp != null)
            {
                comp.gameObject.m_components.Remove(comp);
                s_live.Remove(comp);
            }
        }

        /// <summary>
        /// Copies the object and all its children with their components. A field that points into the
        /// copied tree points at the copy, as the engine does; other references are shared.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent, bool instantiateInWorldSpace)
        {
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = CloneTree(original, map);
            foreach (object c in map.Values)
                if (c is Component && !(c is Transform))
                    Remap((Component)c, map);
            copy.transform.parent = parent;
            return copy;
        }

        /// <summary>
        /// Host: every live component of type T.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Component c in s_live.ToArray())
                if (c is T) list.Add((T)(object)c);
            return list.ToArray();
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject dst = new GameObject(src.name);
            dst.m_active = src.m_active;
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localScale = src.transform.localScale;
            foreach (Component c in src.m_components)
            {
                if (c is Transform) continue;
                Component cc = (Component)c.MemberwiseClone();
                dst.Attach(cc);
                map[c] = cc;
            }
            foreach (Transform child in src.transform.m_children.ToArray())
                CloneTree(child.gameObject, map).transform.parent = dst.transform;
            return dst;
        }

        static void Remap(Component c, Dictionary<object, object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    object nv;
                    if (v is Object && map.TryGetValue(v, out nv))
                        f.SetValue(c, nv);
                    else if (v is Object[])
                    {
                        Array arr = (Array)((Array)v).Clone();
                        for (int i = 0; i < arr.Length; i++)
                            if (arr.GetValue(i) != null && map.TryGetValue(arr.GetValue(i), out nv))
                                arr.SetValue(nv, i);
                        f.SetValue(c, arr);
                    }
                }
            }
        }
    }
}
