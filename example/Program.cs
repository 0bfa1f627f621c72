/*
 * Drives one scene of the game from the command line and standard input. Main checks that the
 * first argument is one of Scenes.BuildOrder. It stores an optional integer level under the
 * PlayerPrefs key "LevelNo", loads the scene, and then hands each input line to Run. Run splits a
 * line into words and either feeds simulated input, advances time through Engine, sends a message
 * to an object, or prints scene state. A failing command only prints its error and the usage text,
 * so later lines still run; the program returns 0 when input ends.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// dotnet run --project example -- SCENE [LEVEL], then one command a line on standard input.
    /// </summary>
    public static class Program
    {
        const string Usage = "commands: wait SECONDS | key NAME [up] | button NAME [up] | axis NAME VALUE | click X Y | call OBJECT METHOD [ARG] | show [OBJECT]";
        /// <summary>
        /// Invariant culture makes "0.5" parse and print with a dot whatever the machine's locale
        /// is.
        /// </summary>
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static int Main(string[] args)
        {
            // The scene name must match an entry exactly, since IndexOf compares strings with
            // case; otherwise the program prints usage and returns 1.
            if (args.Length < 1 || Array.IndexOf(Scenes.BuildOrder, args[0]) < 0)
            {
                Console.WriteLine("usage: dotnet run --project example -- " + string.Join("|", Scenes.BuildOrder) + " [LEVEL]");
                return 1;
            }
            int level;
            // A second argument that is not an integer is ignored. The level is stored before the
            // scene loads, so it is already there when the scene's scripts start.
            if (args.Length > 1 && int.TryParse(args[1], out level)) PlayerPrefs.SetInt("LevelNo", level);
            Scenes.Load(args[0]);
            Engine.Step(); // the scene's Awake and Start
            string line;
            // ReadLine returns null at end of input, which ends the loop.
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                // A missing word throws IndexOutOfRangeException and a bad number throws
                // FormatException; both are printed here with a "? " prefix.
                try { Run(line); }
                catch (Exception e) { Console.WriteLine("? " + e.Message + "\n" + Usage); }
            }
            return 0;
        }

        static float Num(string s) { return float.Parse(s, Inv); }

        static void Run(string line)
        {
            // Null separators split on any whitespace, and RemoveEmptyEntries collapses runs of
            // spaces. w[0] always exists because Main skips blank lines.
            var w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            // Only an exact third word "up" releases: "key Space up" gives false, while "key
            // Space" gives true.
            bool down = !(w.Length > 2 && w[2] == "up");
            switch (w[0])
            {
                case "wait": Engine.Run(Num(w[1])); break;
                // Key names parse case-insensitively, so "space" and "Space" both work; an unknown
                // name throws and is reported by Main.
                case "key": Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true), down); break;
                case "button": Input.SetButton(w[1], down); break;
                // Every word between the command and the last word forms the axis name, so "axis
                // Mouse X 0.5" sets "Mouse X" to 0.5.
                case "axis": Input.SetAxis(string.Join(" ", w, 1, w.Length - 2), Num(w[w.Length - 1])); break;
                case "click":
                    Input.mousePosition = new Vector3(Num(w[1]), Num(w[2]), 0);
                    // The mouse button is held for exactly one Step and then released, so a click
                    // lasts one frame.
                    Input.SetMouseButton(0, true);
                    Engine.Step();
                    Input.SetMouseButton(0, false);
                    break;
                case "call":
                    // GameObject.Find only sees active objects, which is why the message says
                    // "active".
                    var go = GameObject.Find(w[1]);
                    if (!go) { Console.WriteLine("no active object " + w[1]); break; }
                    if (w.Length < 4) { go.SendMessage(w[2]); break; }
                    // Argument words are rejoined with single spaces, so "hello   world" arrives
                    // as "hello world".
                    string arg = string.Join(" ", w, 3, w.Length - 3);
                    go.SendMessage(w[2], Arg(go, w[2], arg));
                    break;
                case "show":
                    // Dropping the first four characters removes "show" from the trimmed line and
                    // keeps inner spaces, so "show Main Camera" looks up "Main Camera".
                    if (w.Length > 1) ShowObject(line.Substring(4).Trim()); else ShowScene();
                    break;
                default: Console.WriteLine(Usage); break;
            }
        }

        /// <summary>ARG as the receiving method's parameter type (int, float, bool or string); else an int if it parses.</summary>
        static object Arg(GameObject go, string method, string arg)
        {
            // Every MonoBehaviour on the object is searched, each class up its base chain. The
            // first one-argument method with that name and a supported parameter type decides the
            // conversion. A same-named method with another parameter type is passed over. A parse
            // failure throws.
            foreach (var c in go.GetComponents<MonoBehaviour>())
                for (var t = c.GetType(); t != null; t = t.BaseType)
                    foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var ps = m.GetParameters();
                        // DeclaredOnly together with the BaseType walk also reaches private
                        // methods of base classes, which GetMethods on the derived type would not
                        // return.
                        if (m.Name != method || ps.Length != 1) continue;
                        if (ps[0].ParameterType == typeof(float)) return Num(arg);
                        if (ps[0].ParameterType == typeof(bool)) return bool.Parse(arg);
                        if (ps[0].ParameterType == typeof(string)) return arg;
                        if (ps[0].ParameterType == typeof(int)) return int.Parse(arg);
                    }
            int n;
            // With no typed match, "3" becomes a boxed int and "abc" stays a string; the object
            // cast gives both branches one type.
            return int.TryParse(arg, out n) ? (object)n : arg;
        }

        static string V(Vector3 v) { return string.Format(Inv, "({0:0.###}, {1:0.###}, {2:0.###})", v.x, v.y, v.z); }

        /// <summary>
        /// FindObjectsOfType returns active objects only. Each object prints just the first of
        /// Text, InputField or Image it carries, in that order.
        /// </summary>
        static void ShowScene()
        {
            Console.WriteLine(string.Format(Inv, "scene {0}  time {1:0.00}  timeScale {2}", Engine.ActiveScene, Time.time, Time.timeScale));
            foreach (var t in UnityEngine.Object.FindObjectsOfType<Transform>())
            {
                var go = t.gameObject;
                var text = go.GetComponent<Text>();
                var field = go.GetComponent<InputField>();
                var image = go.GetComponent<Image>();
                // Carriage returns are dropped and newlines are shown as \n, so each object stays
                // on one output line.
                if (text != null) Console.WriteLine("  " + go.name + ": \"" + (text.text ?? "").Replace("\r", "").Replace("\n", "\\n") + "\"");
                else if (field != null) Console.WriteLine("  " + go.name + ": [" + field.text + "]");
                else if (image != null)
                {
                    // Color is printed only when it differs from white.
                    var c = image.color;
                    Console.WriteLine(string.Format(Inv, "  {0}: fill {1:0.##}", go.name, image.fillAmount)
                        + (c == Color.white ? "" : string.Format(Inv, "  color ({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", c.r, c.g, c.b, c.a)));
                }
            }
        }

        /// <summary>
        /// Goes through Scenes.Find, so inactive objects are found too. Position and euler angles
        /// are world values, while scale is local.
        /// </summary>
        static void ShowObject(string name)
        {
            var go = Scenes.Find(name);
            if (!go) { Console.WriteLine("no object " + name); return; }
            var t = go.transform;
            Console.WriteLine(name + ": activeSelf " + go.activeSelf + "  activeInHierarchy " + go.activeInHierarchy
                + "  position " + V(t.position) + "  euler " + V(t.eulerAngles) + "  scale " + V(t.localScale) + "  tag " + go.tag);
            var r = go.GetComponent<Renderer>();
            if (r != null)
                foreach (var m in r.sharedMaterials)
                    Console.WriteLine(string.Format(Inv, "  material {0}: color ({1:0.##}, {2:0.##}, {3:0.##}, {4:0.##})", m.name, m.color.r, m.color.g, m.color.b, m.color.a));
        }
    }
}
