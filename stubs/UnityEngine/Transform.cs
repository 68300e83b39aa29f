// Stand-in for the game engine (UnityEngine.Transform): only the members the control-room scripts
// call; setting parent is also how the example host builds its tree. Positions are kept, not used.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal List<Transform> m_children = new List<Transform>();
        Transform m_parent;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return m_parent; }
            set
            {
                if (m_parent != null) m_parent.m_children.Remove(this);
                m_parent = value;
                if (m_parent != null) m_parent.m_children.Add(this);
            }
        }

        internal List<Transform> GetSelfAndChildren()
        {
            List<Transform> list = new List<Transform>();
            list.Add(this);
            foreach (Transform child in m_children)
                list.AddRange(child.GetSelfAndChildren());
            return list;
        }
    }
}
