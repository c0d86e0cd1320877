// Stand-in for the phone and its player: the host's input script (tap, drag, key, click, type, network) and the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Device
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static void Tap(float x, float y)
        {
            Input.QueueTap(x, y);
            Player.Frame();
            Player.Frame();
        }

        public static void Drag(float dx)
        {
            Input.QueueDrag(dx);
            Player.Frame();
        }

        public static void Key(KeyCode key)
        {
            Input.QueueKey(key);
            Player.Frame();
            Player.Frame();
        }

        public static void TypeText(string text)
        {
            GUI.SetPendingText(text ?? "");
            Player.Frame();
        }

        public static bool Click(string path)
        {
            GameObject root = GameObject.Find("UGUIRoot");
            Transform t = root == null ? null : root.transform.Find(path);
            if (t == null || !t.gameObject.activeInHierarchy)
            {
                Console.WriteLine("click: " + path + " not found");
                return false;
            }
            Vector3 p = t.position;
            PointerEventData data = new PointerEventData(EventSystem.current) { position = new Vector2(p.x, p.y) };
            ExecuteEvents.Execute(t.gameObject, data, ExecuteEvents.pointerClickHandler);
            Player.Frame();
            return true;
        }

        public static void Network(bool on)
        {
            Application.SetReachable(on);
        }

        public static string Describe()
        {
            StringBuilder sb = new StringBuilder();
            GameObject root = GameObject.Find("UGUIRoot");
            if (root != null)
            {
                Transform rt = root.transform;
                for (int i = 0; i < rt.childCount; i++)
                {
                    Transform win = rt.GetChild(i);
                    if (!win.gameObject.activeInHierarchy || !(win is RectTransform)) continue;
                    sb.Append('[').Append(win.name).Append("]\n");
                    DescribeUI(sb, win, win.name);
                }
            }

            List<GUI.Control> gui = GUI.LastFrame;
            if (gui.Count > 0)
            {
                sb.Append("[console]\n");
                foreach (GUI.Control c in gui)
                {
                    string tap = " tap " + Num(c.rect.x + c.rect.width / 2f) + " " + Num(Screen.height - (c.rect.y + c.rect.height / 2f));
                    if (c.kind == "button")
                        sb.Append("  button '").Append(OneLine(c.text)).Append('\'').Append(tap).Append('\n');
                    else if (c.kind == "textfield")
                        sb.Append("  textfield ").Append(c.name == "" ? "(unnamed)" : c.name).Append(" '").Append(OneLine(c.text)).Append('\'')
                          .Append(tap).Append(c.focused ? " focused" : "").Append('\n');
                    else if (c.kind == "label" && c.text != "")
                        sb.Append("  label '").Append(OneLine(c.text)).Append("'\n");
                    else if (c.kind == "texture")
                        sb.Append("  texture '").Append(c.text).Append("'\n");
                }
            }

            List<string> sprites = new List<string>();
            foreach (SpriteRenderer sr in Object.FindObjectsOfType<SpriteRenderer>())
            {
                if (sr == null || !sr.enabled || !sr.gameObject.activeInHierarchy) continue;
                if (root != null && IsUnder(sr.transform, root.transform)) continue;
                Vector3 p = sr.transform.position;
                sprites.Add("  " + sr.gameObject.name + " at (" + Num(p.x) + ", " + Num(p.y) + ")\n");
            }
            if (sprites.Count > 0)
            {
                sb.Append("[world]\n");
                foreach (string s in sprites) sb.Append(s);
            }
            return sb.ToString();
        }

        static void DescribeUI(StringBuilder sb, Transform t, string path)
        {
            Text text = t.GetComponent<Text>();
            if (text != null && text.enabled)
                sb.Append("  ").Append(path).Append(": ").Append(OneLine(text.text)).Append('\n');
            Button button = t.GetComponent<Button>();
            if (button != null && button.enabled)
                sb.Append("  button ").Append(path).Append(button.IsInteractable() ? " (on)" : " (off)").Append('\n');
            for (int i = 0; i < t.childCount; i++)
            {
                Transform c = t.GetChild(i);
                if (c.gameObject.activeInHierarchy) DescribeUI(sb, c, path + "/" + c.name);
            }
        }

        static bool IsUnder(Transform t, Transform root)
        {
            for (; t != null; t = t.parent) if (t == root) return true;
            return false;
        }

        static string Num(float v) { return v.ToString("0.##", Inv); }

        static string OneLine(string s) { return (s ?? "").Replace("\n", "\\n"); }

        public static void Command(string line)
        {
            line = (line ?? "").Trim();
            Console.WriteLine("> " + line);
            int sp = line.IndexOf(' ');
            string cmd = sp < 0 ? line : line.Substring(0, sp);
            string rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
            string[] args = rest.Length == 0 ? new string[0] : rest.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            float a, b;
            switch (cmd)
            {
                case "wait":
                    if (args.Length == 1 && Parse(args[0], out a) && a >= 0) { Player.Run(a); return; }
                    break;
                case "tap":
                    if (args.Length == 0) { Tap(Screen.width / 2f, Screen.height / 2f); return; }
                    if (args.Length == 2 && Parse(args[0], out a) && Parse(args[1], out b)) { Tap(a, b); return; }
                    break;
                case "drag":
                    if (args.Length == 1 && Parse(args[0], out a)) { Drag(a); return; }
                    break;
                case "key":
                    KeyCode key;
                    if (args.Length == 1 && Enum.TryParse(args[0], true, out key) && Enum.IsDefined(typeof(KeyCode), key)) { Key(key); return; }
                    break;
                case "click":
                    if (rest.Length > 0) { Click(rest); return; }
                    break;
                case "type":
                    if (rest.Length > 0) { TypeText(rest); return; }
                    break;
                case "network":
                    if (rest == "on" || rest == "off") { Network(rest == "on"); return; }
                    break;
                case "screen":
                    if (args.Length == 0) { Console.Write(Describe()); return; }
                    break;
                default:
                    Console.WriteLine("error: unknown command '" + cmd + "'");
                    return;
            }
            Console.WriteLine("error: bad arguments for '" + cmd + "': " + rest);
        }

        static bool Parse(string s, out float v)
        {
            return float.TryParse(s, NumberStyles.Float, Inv, out v);
        }

        // Runs each non-empty line (lines starting with # are comments).
        public static void RunScript(TextReader reader)
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string l = line.Trim();
                if (l.Length == 0 || l.StartsWith("#")) continue;
                Command(l);
            }
        }
    }
}
