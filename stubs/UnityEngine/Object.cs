// Stand-in for UnityEngine.Object: a name, Destroy (at the end of the frame), Instantiate, and the
// null-equality of destroyed objects.
namespace UnityEngine
{
    public class Object
    {
        private string m_name;
        internal bool m_destroyed;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        private static bool _IsNull(Object o)
        {
            return (object)o == null || o.m_destroyed;
        }

        public static implicit operator bool(Object o)
        {
            return !_IsNull(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            return _IsNull(a) || _IsNull(b) ? _IsNull(a) && _IsNull(b) : (object)a == b;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        internal Object _MemberwiseCopy()
        {
            return (Object)MemberwiseClone();
        }

        public static void Destroy(Object obj)
        {
            if (obj)
            {
                EngineHost.s_destroyQueue.Add(obj);
            }
        }

        /// <summary>
        /// A GameObject or a component is copied with its whole hierarchy (the copy of the component
        /// is returned); an asset such as a Sprite is copied alone.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            Component component = original as Component;
            GameObject go = component != null ? component.gameObject : original as GameObject;
            if (go == null)
            {
                Object copy = original._MemberwiseCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject clone = GameObject._Clone(go);
            return component == null ? clone : clone.m_components[go.m_components.IndexOf(component)];
        }
    }
}
