// Plays Unity's part: builds the first scene, then runs typed commands from a script file (the first
// argument) or standard input, one a line.
using System;
using System.IO;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        // UI art is 100 pixels a unit on a 1536-pixel-high screen.
        private const float UI_CAMERA_SIZE = 7.68f;
        // The board camera looks down on the tiles (laid out in x and z, 2.5 apart); this size
        // shows a whole 10-column board.
        private const float MAIN_CAMERA_SIZE = 10f;

        public static int Main(string[] args)
        {
            TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
            BuildFirstScene();
            string line;
            while ((line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length > 0 && !line.StartsWith("#") && !Execute(line))
                {
                    break;
                }
            }
            return 0;
        }

        /// <summary>
        /// The first scene: the UI camera, the main camera and the boot object with Main (and the
        /// debug menu beside it).
        /// </summary>
        public static void BuildFirstScene()
        {
            EngineHost.Reset();
            GameObject ui = new GameObject("UICamera");
            ui.transform.position = new Vector3(0f, 0f, -10f);
            ui.AddComponent<Camera>().orthographicSize = UI_CAMERA_SIZE;
            GameObject main = new GameObject("Main Camera");
            main.tag = "MainCamera";
            main.transform.position = new Vector3(0f, 0f, -10f);
            main.transform.rotation = Quaternion.Euler(new Vector3(90f, 0f, 0f));
            main.AddComponent<Camera>().orthographicSize = MAIN_CAMERA_SIZE;
            GameObject boot = new GameObject("Main");
            boot.AddComponent<global::Main>();
            boot.AddComponent<DebugManager>();
        }

        /// <summary>
        /// Echoes and runs one command; false for quit. A wrong target or argument prints a message.
        /// </summary>
        public static bool Execute(string commandLine)
        {
            Console.WriteLine("> " + commandLine);
            string[] words = commandLine.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
            string rest = words.Length > 1 ? words[1].Trim() : "";
            try
            {
                switch (words[0])
                {
                    case "frames":
                        EngineHost.RunFrames(int.Parse(rest));
                        break;
                    case "tap":
                        EngineHost.Tap(_Unquote(rest));
                        break;
                    case "press":
                        EngineHost.Press(_Unquote(rest));
                        break;
                    case "release":
                        EngineHost.Release(_Unquote(rest));
                        break;
                    case "drag":
                        EngineHost.Drag(_Split(rest));
                        break;
                    case "key":
                        EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
                        break;
                    case "gui":
                        EngineHost.ClickGui(rest);
                        break;
                    case "type":
                        string[] labelText = _Split(rest, 2);
                        EngineHost.TypeGui(labelText[0], labelText.Length > 1 ? labelText[1] : "");
                        break;
                    case "show":
                        Console.Write(EngineHost.Show());
                        break;
                    case "quit":
                        return false;
                    default:
                        Console.WriteLine("unknown command: " + words[0]);
                        break;
                }
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is OverflowException)
            {
                Console.WriteLine("cannot " + words[0] + ": " + e.Message);
            }
            return true;
        }

        private static string _Unquote(string text)
        {
            return text.Length > 1 && text.StartsWith("\"") && text.EndsWith("\"") ? text.Substring(1, text.Length - 2) : text;
        }

        /// <summary>
        /// Splits at spaces into at most max parts (the last keeps the rest); "..." keeps spaces. At
        /// least one part is needed.
        /// </summary>
        private static string[] _Split(string text, int max = int.MaxValue)
        {
            System.Collections.Generic.List<string> parts = new System.Collections.Generic.List<string>();
            text = text.Trim();
            while (text.Length > 0)
            {
                int end;
                if (parts.Count == max - 1)
                {
                    end = text.Length;
                }
                else if (text.StartsWith("\""))
                {
                    end = text.IndexOf('"', 1) + 1;
                    end = end == 0 ? text.Length : end;
                }
                else
                {
                    end = text.IndexOf(' ');
                    end = end < 0 ? text.Length : end;
                }
                parts.Add(_Unquote(text.Substring(0, end)));
                text = text.Substring(end).Trim();
            }
            if (parts.Count == 0)
            {
                throw new ArgumentException("missing argument");
            }
            return parts.ToArray();
        }
    }
}
