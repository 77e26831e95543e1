// Stand-in for UnityEngine.Transform: parent and children, local and world position and scale
// (world = parent world + parent scale * local; rotation is stored but does not move children).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        private Transform m_parent;
        internal List<Transform> m_children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion rotation { get; set; }

        internal Vector3 lossyScale
        {
            get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.position + Vector3.Scale(m_parent.lossyScale, localPosition); }
            set { localPosition = m_parent == null ? value : Vector3.Div(value - m_parent.position, m_parent.lossyScale); }
        }

        /// <summary>
        /// Setting the parent keeps the world position and scale, as Unity does.
        /// </summary>
        public Transform parent
        {
            get { return m_parent; }
            set
            {
                Vector3 worldPosition = position, worldScale = lossyScale;
                _SetParent(value);
                position = worldPosition;
                localScale = value == null ? worldScale : Vector3.Div(worldScale, value.lossyScale);
            }
        }

        internal void _SetParent(Transform value)
        {
            if (m_parent != null)
            {
                m_parent.m_children.Remove(this);
            }
            m_parent = value;
            if (value != null)
            {
                value.m_children.Add(this);
            }
        }

        public int childCount { get { return m_children.Count; } }

        public Transform GetChild(int index)
        {
            return m_children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return m_children.ToArray().GetEnumerator();
        }

        /// <summary>
        /// Finds a descendant by a path such as "a/b"; a placeholder makes up the missing parts.
        /// </summary>
        public Transform FindChild(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform child = t.m_children.Find(x => x.name == part);
                if (child == null)
                {
                    if (!t.gameObject.m_placeholder)
                    {
                        return null;
                    }
                    child = GameObject._Placeholder(part, t.gameObject.m_inScene).transform;
                    child._SetParent(t);
                }
                t = child;
            }
            return t;
        }
    }
}
