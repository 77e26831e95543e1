// Stand-in for UnityEngine.GameObject: components, active state, Find, SendMessage, and the deep copy
// behind Instantiate. A placeholder (a prefab answered by Resources, its copies and the children it
// made up) creates a missing child or component when asked for one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_active = true;
        internal bool m_inScene;
        internal bool m_placeholder;

        public string tag = "Untagged";

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            m_inScene = inScene;
            _Attach(new Transform());
            if (inScene)
            {
                EngineHost.s_objects.Add(this);
            }
        }

        public Transform transform { get { return (Transform)m_components[0]; } }
        public GameObject gameObject { get { return this; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public bool activeSelf { get { return m_active; } }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                return m_active && m_inScene && !m_destroyed && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            m_active = value;
            // Only a change to active calls EngineHost here; Unity also calls OnDisable on the
            // scripts when SetActive(false) makes an object inactive.
            if (!wasActive && activeInHierarchy)
            {
                EngineHost._Activate(this);
            }
        }

        public static GameObject Find(string name)
        {
            return EngineHost.FindPath(name);
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in m_components)
            {
                if (c is T)
                {
                    return (T)c;
                }
            }
            if (!m_placeholder)
            {
                return null;
            }
            // Abstract engine types get the concrete kind a prefab would carry.
            Type type = typeof(T) == typeof(Renderer) ? typeof(SpriteRenderer)
                : typeof(T) == typeof(Collider2D) ? typeof(BoxCollider2D) : typeof(T);
            return (T)AddComponent(type);
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            List<T> list = new List<T>();
            _Collect(list);
            return list.Count > 0 ? list[0] : null;
        }

        internal void _Collect<T>(List<T> list)
        {
            if (!activeInHierarchy && m_inScene)
            {
                return;
            }
            foreach (Component c in m_components)
            {
                if (c is T)
                {
                    list.Add((T)(object)c);
                }
            }
            foreach (Transform child in transform.m_children)
            {
                child.gameObject._Collect(list);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            _Attach(c);
            // A text mesh is drawn by a mesh renderer, which Unity adds with it.
            if (c is TextMesh && m_components.Find(x => x is Renderer) == null)
            {
                _Attach(new MeshRenderer());
            }
            if (activeInHierarchy)
            {
                EngineHost._Enable(c);
            }
            return c;
        }

        internal void _Attach(Component c)
        {
            c.gameObject = this;
            m_components.Add(c);
            if (c is Camera)
            {
                Camera.s_all.Add((Camera)c);
            }
        }

        public void SendMessage(string methodName)
        {
            foreach (Component c in m_components.ToArray())
            {
                EngineHost._Call(c, methodName);
            }
        }

        internal static GameObject _Placeholder(string name, bool inScene)
        {
            GameObject go = new GameObject(name, inScene);
            go.m_placeholder = true;
            return go;
        }

        /// <summary>
        /// Copies a hierarchy to the scene root (keeping its world position and scale), then wakes
        /// the copies.
        /// </summary>
        internal static GameObject _Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = _Copy(original, null, map);
            copy.transform.localPosition = original.transform.position;
            copy.transform.localScale = original.transform.lossyScale;
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is MonoBehaviour)
                {
                    _CopyFields(pair.Key, pair.Value, map);
                }
            }
            if (copy.activeInHierarchy)
            {
                EngineHost._Activate(copy);
            }
            return copy;
        }

        private static GameObject _Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(original.name + (parent == null ? "(Clone)" : ""), true);
            go.m_active = original.m_active;
            go.m_placeholder = original.m_placeholder;
            go.tag = original.tag;
            Transform t = go.transform, from = original.transform;
            t.localPosition = from.localPosition;
            t.localScale = from.localScale;
            t.rotation = from.rotation;
            if (parent != null)
            {
                t._SetParent(parent);
            }
            map[original] = go;
            map[from] = t;
            foreach (Component c in original.m_components)
            {
                if (c is Transform)
                {
                    continue;
                }
                // Scripts start fresh and take their serialized (public) fields; engine parts are
                // copied whole.
                Component n = c is MonoBehaviour ? (Component)Activator.CreateInstance(c.GetType(), true) : (Component)c._MemberwiseCopy();
                if (c is Behaviour)
                {
                    ((Behaviour)n).enabled = ((Behaviour)c).enabled;
                }
                go._Attach(n);
                map[c] = n;
            }
            foreach (Transform child in from.m_children)
            {
                _Copy(child.gameObject, t, map);
            }
            return go;
        }

        private static void _CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                // Only public fields are copied; Unity also copies private fields marked with
                // SerializeField.
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        f.SetValue(to, _Map(f.GetValue(from), map));
                    }
                }
            }
        }

        // A reference into the copied hierarchy points to its copy; arrays and lists are copied.
        private static object _Map(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            Object mapped;
            if ((object)o != null && map.TryGetValue(o, out mapped))
            {
                return mapped;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(_Map(array.GetValue(i), map), i);
                }
                return copy;
            }
            IList list = value as IList;
            if (list != null)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(_Map(item, map));
                }
                return copy;
            }
            // Any other reference, such as an instance of a serializable class or a Dictionary, is
            // shared with the original here; Unity copies a serializable class by value and leaves
            // a field of a type it does not serialize at the fresh script's initial value.
            return value;
        }
    }
}
