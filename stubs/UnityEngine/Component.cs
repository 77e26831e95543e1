// Stand-in for Unity's Component, Behaviour and MonoBehaviour.
namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Renderer renderer { get { return gameObject.renderer; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// Components of type T on this object and its active descendants.
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            System.Collections.Generic.List<T> list = new System.Collections.Generic.List<T>();
            gameObject._Collect(list);
            return list.ToArray();
        }

        public void SendMessage(string methodName)
        {
            gameObject.SendMessage(methodName);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    /// <summary>
    /// Base of the game's scripts; the host calls their Awake, OnEnable, Start, Update, OnGUI and
    /// OnDestroy by name.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awake;
        internal bool m_started;
    }
}
