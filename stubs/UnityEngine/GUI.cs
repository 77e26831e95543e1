// Stand-in for Unity's immediate GUI (GUI, Event) as OnGUI uses it: nothing is drawn; a button
// answers a pending EngineHost.ClickGui by its text, and a text field answers a pending
// EngineHost.TypeGui when the label or button drawn just before it carries that label. EngineHost.Show lists
// what the last OnGUI pass drew.
namespace UnityEngine
{
    public static class GUI
    {
        public delegate void WindowFunction(int id);

        internal static string s_click, s_typeLabel, s_typeText, s_lastLabel;
        internal static bool s_answered;
        // What the last OnGUI pass drew, for EngineHost.Show.
        internal static readonly System.Text.StringBuilder s_drawn = new System.Text.StringBuilder();

        public static bool Button(Rect position, string text)
        {
            s_lastLabel = text;
            s_drawn.Append("GUI button \"").Append(text).AppendLine("\"");
            if (s_click == null || s_click != text)
            {
                return false;
            }
            s_click = null;
            s_answered = true;
            return true;
        }

        public static void Label(Rect position, string text)
        {
            s_lastLabel = text;
            s_drawn.Append("GUI label \"").Append(text).AppendLine("\"");
        }

        public static string TextField(Rect position, string text)
        {
            if (s_typeLabel != null && s_typeLabel == s_lastLabel)
            {
                s_answered = true;
                text = s_typeText;
            }
            s_drawn.Append("GUI text field \"").Append(text).AppendLine("\"");
            return text;
        }

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            s_lastLabel = text;
            s_drawn.Append("GUI window \"").Append(text).AppendLine("\"");
            func(id);
            return clientRect;
        }
    }

    /// <summary>
    /// The event of the OnGUI pass: a key event when EngineHost.PressKey delivered a key this frame.
    /// </summary>
    public class Event
    {
        public static Event current { get; internal set; } = new Event();

        public char character { get; set; }
        public KeyCode keyCode { get; set; }
        public bool isKey { get { return keyCode != KeyCode.None; } }
    }
}
