// Stand-in for the game engine (UnityEngine.GameObject): only the members the control-room scripts
// call, plus the few the example host uses to do the engine's part (marked "host").
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal List<Component> m_components = new List<Component>();
        internal bool m_active = true;

        public Transform transform { get; private set; }

        /// <summary>
        /// Host: a new object at the root, with its Transform.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
        }

        /// <summary>
        /// The value SetActive last set.
        /// </summary>
        public bool activeSelf { get { return m_active; } }

        /// <summary>
        /// Active itself and every parent active.
        /// </summary>
        public bool activeInHierarchy
        {
            get { return m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            m_active = value;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
                if (c is T) return (T)(object)c;
            return default(T);
        }

        /// <summary>
        /// Looks at this object first, then down its children, skipping inactive ones as the engine does.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            foreach (Transform t in transform.GetSelfAndChildren())
            {
                if (t.gameObject != this && !t.gameObject.activeInHierarchy) continue;
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        /// <summary>
        /// Host: adds a component of the given type, as loading a scene does.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType);
            Attach(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            m_components.Add(c);
            s_live.Add(c);
        }
    }
}
