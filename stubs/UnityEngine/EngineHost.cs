// The host around the engine stand-in: it plays Unity's part for player/ and the tests. It keeps the
// scene's objects, runs frames (Start, Update, OnGUI, then the frame's Destroy calls), turns commands
// into mouse, key and OnGUI events, and prints the active hierarchy.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class EngineHost
    {
        private const int DRAG_STEPS = 5;

        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<Object> s_destroyQueue = new List<Object>();
        internal static int s_frame;

        private static readonly Dictionary<Tuple<Type, string>, MethodInfo> s_methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

        // The pointer in screen pixels; its last two places with the object a command pinned at each
        // (the game's input may read the touch of the frame before); the events of the next frame.
        private static Vector3 s_pointer;
        private static readonly List<KeyValuePair<Vector3, GameObject>> s_pins = new List<KeyValuePair<Vector3, GameObject>>();
        private static bool s_pressPending, s_releasePending;
        private static KeyCode s_keyPending;

        private static string s_persistentDataPath;

        /// <summary>
        /// Where Application.persistentDataPath points: GAME_DATA_PATH, else a folder under the
        /// user's local application data.
        /// </summary>
        public static string PersistentDataPath
        {
            get
            {
                if (s_persistentDataPath == null)
                {
                    string env = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                    s_persistentDataPath = string.IsNullOrEmpty(env)
                        ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "HexBoardGame") : env;
                }
                return s_persistentDataPath;
            }
            set { s_persistentDataPath = value; }
        }

        /// <summary>
        /// Where Debug.Log writes.
        /// </summary>
        public static TextWriter Log { get; set; } = Console.Out;

        /// <summary>
        /// Destroys every object (their OnDestroy runs) and clears time, input, GUI and loaded
        /// assets; seeds Random.
        /// </summary>
        public static void Reset(int seed = 0)
        {
            foreach (GameObject go in s_objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    _DestroyNow(go);
                }
            }
            s_objects.Clear();
            s_destroyQueue.Clear();
            Resources.s_assets.Clear();
            Camera.s_all.Clear();
            s_frame = 0;
            Time.time = 0f;
            s_pointer = Vector3.zero;
            s_pins.Clear();
            s_pressPending = s_releasePending = false;
            s_keyPending = KeyCode.None;
            Input.s_mousePosition = Vector3.zero;
            Input.s_down = Input.s_held = Input.s_up = false;
            Input.s_key = KeyCode.None;
            GUI.s_click = GUI.s_typeLabel = null;
            Random.s_random = new System.Random(seed);
            Screen.orientation = ScreenOrientation.LandscapeLeft;
        }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                _Frame();
            }
        }

        private static void _Frame()
        {
            s_frame++;
            Time.time += Time.deltaTime;
            Input.s_mousePosition = s_pointer;
            Input.s_down = s_pressPending;
            Input.s_up = s_releasePending;
            Input.s_held = (Input.s_held || s_pressPending) && !s_releasePending;
            Input.s_key = s_keyPending;
            s_pressPending = s_releasePending = false;
            s_keyPending = KeyCode.None;

            // Scripts added during this frame start in the next one.
            s_objects.RemoveAll(go => go.m_destroyed);
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject go in s_objects)
            {
                if (go.activeInHierarchy)
                {
                    scripts.AddRange(go.m_components.OfType<MonoBehaviour>());
                }
            }
            foreach (MonoBehaviour script in scripts)
            {
                if (_IsLive(script) && !script.m_started)
                {
                    script.m_started = true;
                    _Call(script, "Start");
                }
            }
            foreach (MonoBehaviour script in scripts)
            {
                if (_IsLive(script))
                {
                    _Call(script, "Update");
                }
            }
            Event.current = new Event { keyCode = Input.s_key };
            GUI.s_lastLabel = null;
            GUI.s_drawn.Clear();
            foreach (MonoBehaviour script in scripts)
            {
                if (_IsLive(script))
                {
                    _Call(script, "OnGUI");
                }
            }
            GUI.s_click = GUI.s_typeLabel = null;
            while (s_destroyQueue.Count > 0)
            {
                Object[] queue = s_destroyQueue.ToArray();
                s_destroyQueue.Clear();
                foreach (Object o in queue)
                {
                    _DestroyNow(o);
                }
            }
        }

        private static bool _IsLive(MonoBehaviour script)
        {
            return !script.m_destroyed && script.m_awake && script.enabled && script.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Calls a message method (public or not, declared by the script or a base) if it exists.
        /// As in Unity, an exception is logged and the frame goes on.
        /// </summary>
        internal static void _Call(Component c, string method)
        {
            Tuple<Type, string> key = Tuple.Create(c.GetType(), method);
            MethodInfo m;
            if (!s_methods.TryGetValue(key, out m))
            {
                for (Type t = c.GetType(); m == null && t.Assembly != typeof(EngineHost).Assembly; t = t.BaseType)
                {
                    m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                s_methods[key] = m;
            }
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(c, null);
            }
            catch (TargetInvocationException e)
            {
                Log.WriteLine("Exception: " + e.InnerException);
            }
        }

        // Awake (once) and OnEnable of a script whose object is active.
        internal static void _Enable(Component c)
        {
            MonoBehaviour script = c as MonoBehaviour;
            if (script == null)
            {
                return;
            }
            if (!script.m_awake)
            {
                script.m_awake = true;
                _Call(script, "Awake");
            }
            if (script.enabled)
            {
                _Call(script, "OnEnable");
            }
        }

        internal static void _Activate(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                _Enable(c);
            }
            foreach (Transform child in go.transform.m_children.ToArray())
            {
                if (child.gameObject.m_active)
                {
                    _Activate(child.gameObject);
                }
            }
        }

        private static void _DestroyNow(Object o)
        {
            GameObject go = o as GameObject;
            Component c = o as Component;
            if (o.m_destroyed)
            {
                return;
            }
            if (go != null)
            {
                go.transform._SetParent(null);
                _Kill(go);
                return;
            }
            if (c is MonoBehaviour && ((MonoBehaviour)c).m_awake)
            {
                _Call(c, "OnDestroy");
            }
            if (c != null)
            {
                c.gameObject.m_components.Remove(c);
            }
            o.m_destroyed = true;
        }

        private static void _Kill(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                if (c is MonoBehaviour && ((MonoBehaviour)c).m_awake)
                {
                    _Call(c, "OnDestroy");
                }
            }
            foreach (Transform child in go.transform.m_children.ToArray())
            {
                _Kill(child.gameObject);
            }
            go.m_destroyed = true;
            go.m_components.ForEach(c => c.m_destroyed = true);
        }

        /// <summary>
        /// The object pinned where a live camera sees the world point, if the pointer was there.
        /// </summary>
        internal static GameObject _Pinned(Vector3 world)
        {
            foreach (Camera cam in Camera.s_all)
            {
                Vector3 p = cam.WorldToScreenPoint(world);
                foreach (KeyValuePair<Vector3, GameObject> pin in s_pins)
                {
                    if (cam._IsLive && Math.Abs(p.x - pin.Key.x) < 0.5f && Math.Abs(p.y - pin.Key.y) < 0.5f
                        && pin.Value != null && pin.Value.activeInHierarchy)
                    {
                        return pin.Value;
                    }
                }
            }
            return null;
        }

        private static void _Point(Vector3 screen, GameObject pinned)
        {
            s_pointer = screen;
            s_pins.RemoveAll(pin => pin.Key == screen);
            s_pins.Add(new KeyValuePair<Vector3, GameObject>(screen, pinned));
            if (s_pins.Count > 2)
            {
                s_pins.RemoveAt(0);
            }
        }

        /// <summary>
        /// Resolves a target, an object path or pixels "x,y", to a screen point; an object is
        /// returned to be pinned.
        /// </summary>
        private static GameObject _Target(string target, out Vector3 screen)
        {
            string[] xy = target.Split(',');
            float x, y;
            if (xy.Length == 2
                && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
            {
                screen = new Vector3(x, y, 0);
                return null;
            }
            GameObject go = FindPath(target);
            if (go == null)
            {
                throw new ArgumentException("no active object at \"" + target + "\"");
            }
            // The centre of its collider, seen by the UI camera if it is in view there, else by
            // the main camera (or another one that sees it); kept on the screen. What Physics.Raycast
            // hits (a placeholder without a 2D collider, such as a board tile) is seen by the main
            // camera first, as the code casts those rays through it.
            Collider2D collider = go.m_components.OfType<Collider2D>().FirstOrDefault();
            Vector3 world = collider != null ? collider._Bounds.center : go.transform.position;
            bool raycast = go.m_placeholder && collider == null;
            Camera[] cams = Camera.s_all.Where(c => c._IsLive).OrderBy(c => c.name == "UICamera" ? (raycast ? 1 : 0) : c == Camera.main ? (raycast ? 0 : 1) : 2).ToArray();
            if (cams.Length == 0)
            {
                throw new ArgumentException("no camera to see \"" + target + "\"");
            }
            Camera cam = cams.FirstOrDefault(c => _InView(c.WorldToViewportPoint(world))) ?? cams[0];
            screen = cam.WorldToScreenPoint(world);
            screen = new Vector3(Math.Clamp(screen.x, 0, Screen.width), Math.Clamp(screen.y, 0, Screen.height), 0);
            return go;
        }

        private static bool _InView(Vector3 v)
        {
            return v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1;
        }

        /// <summary>
        /// Puts the pointer on the target and presses the button in the next frame.
        /// </summary>
        public static void Press(string target)
        {
            Vector3 screen;
            GameObject pinned = _Target(target, out screen);
            _Point(screen, pinned);
            s_pressPending = true;
        }

        /// <summary>
        /// Moves the pointer to the target and releases the button in the next frame.
        /// </summary>
        public static void Release(string target)
        {
            Vector3 screen;
            GameObject pinned = _Target(target, out screen);
            _Point(screen, pinned);
            s_releasePending = true;
        }

        public static void Tap(string target)
        {
            Press(target);
            RunFrames(1);
            Release(target);
            RunFrames(1);
        }

        /// <summary>
        /// Presses on the first target, moves through the others over a few frames each (the pin
        /// follows when the pointer arrives), releases on the last.
        /// </summary>
        public static void Drag(params string[] targets)
        {
            Vector3 unused;
            foreach (string target in targets)
            {
                _Target(target, out unused);
            }
            Press(targets[0]);
            RunFrames(1);
            for (int i = 1; i < targets.Length; i++)
            {
                Vector3 from = s_pointer, to;
                GameObject pin = _Target(targets[i], out to);
                for (int step = 1; step <= DRAG_STEPS; step++)
                {
                    _Point(step == DRAG_STEPS ? to : from + (to - from) * ((float)step / DRAG_STEPS), step == DRAG_STEPS ? pin : null);
                    RunFrames(1);
                }
            }
            Release(targets[targets.Length - 1]);
            RunFrames(1);
        }

        public static void PressKey(KeyCode key)
        {
            s_keyPending = key;
            RunFrames(1);
        }

        /// <summary>
        /// Clicks the OnGUI button with that label in the next frame.
        /// </summary>
        public static void ClickGui(string label)
        {
            GUI.s_click = label;
            GUI.s_answered = false;
            RunFrames(1);
            if (!GUI.s_answered)
            {
                throw new ArgumentException("no GUI button \"" + label + "\" was drawn");
            }
        }

        /// <summary>
        /// Types text into the OnGUI text field drawn right after the label, in the next frame.
        /// </summary>
        public static void TypeGui(string label, string text)
        {
            GUI.s_typeLabel = label;
            GUI.s_typeText = text;
            GUI.s_answered = false;
            RunFrames(1);
            if (!GUI.s_answered)
            {
                throw new ArgumentException("no GUI text field after \"" + label + "\" was drawn");
            }
        }

        /// <summary>
        /// Active objects by a path of names such as "HUD(Clone)/Right/pause" (the first name may be
        /// any active object's).
        /// </summary>
        public static GameObject FindPath(string path)
        {
            string[] parts = path.Split('/');
            foreach (GameObject go in s_objects)
            {
                if (go.name != parts[0] || !go.activeInHierarchy)
                {
                    continue;
                }
                Transform t = go.transform;
                for (int i = 1; i < parts.Length && t != null; i++)
                {
                    t = t.m_children.Find(c => c.name == parts[i] && c.gameObject.activeInHierarchy);
                }
                if (t != null)
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        /// <summary>
        /// The active hierarchy, one line per object: path, world position, sprite, text, colour.
        /// </summary>
        public static string Show()
        {
            StringBuilder text = new StringBuilder();
            foreach (GameObject go in s_objects)
            {
                if (go.transform.parent == null && go.activeInHierarchy)
                {
                    _Show(go, go.name, text);
                }
            }
            return text.Append(GUI.s_drawn).ToString();
        }

        private static void _Show(GameObject go, string path, StringBuilder text)
        {
            text.Append(path).Append(' ').Append(go.transform.position);
            SpriteRenderer sprite = go.m_components.OfType<SpriteRenderer>().FirstOrDefault();
            TextMesh mesh = go.m_components.OfType<TextMesh>().FirstOrDefault();
            // A text's renderer without a sprite is not shown as a sprite.
            if (sprite != null && (sprite.sprite || mesh == null))
            {
                text.Append(" sprite=").Append(sprite.sprite ? sprite.sprite.name : "none").Append(" color=").Append(sprite.color);
            }
            if (mesh != null)
            {
                text.Append(" text=\"").Append((mesh.text ?? "").Replace("\n", "\\n")).Append("\" color=").Append(mesh.color);
            }
            text.AppendLine();
            foreach (Transform child in go.transform.m_children)
            {
                if (child.gameObject.activeInHierarchy)
                {
                    _Show(child.gameObject, path + "/" + child.name, text);
                }
            }
        }
    }
}
