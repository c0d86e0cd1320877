// Stand-in for Unity's immediate-mode GUI (GUI, GUIStyle, GUIStyleState, TextAnchor, Event): records what OnGUI draws, answers taps and typed text.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only two of Unity's nine anchors exist here, and LowerLeft has a different numeric value
    /// than in Unity.
    /// </summary>
    public enum TextAnchor { UpperLeft, LowerLeft }

    [Serializable]
    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    [Serializable]
    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public bool wordWrap;
        public int fontSize;
        public RectOffset padding = new RectOffset(0, 0, 0, 0);
        public TextAnchor alignment;
    }

    /// <summary>
    /// Only five of Unity's event types exist here, and KeyDown, KeyUp and Repaint have different
    /// numeric values than in Unity.
    /// </summary>
    public enum EventType { MouseDown, MouseUp, KeyDown, KeyUp, Repaint }

    public class Event
    {
        public static Event current { get; set; } = new Event { type = EventType.Repaint };

        public EventType type { get; set; }
        public KeyCode keyCode { get; set; }
        public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }
    }

    public static class GUI
    {
        // One control drawn in a frame; controls are known by their draw order in the frame plus their name.
        internal class Control
        {
            public string kind, name, text;
            public Rect rect;
            public bool focused;
        }

        static List<Control> drawn = new List<Control>();
        static List<Control> last = new List<Control>();
        static string nextName;
        static string focusName;      // null: nothing focused
        static int focusIndex = -1;   // -1: focused by name only, pinned when drawn
        static string pendingText;
        static bool tapUsed;

        // What OnGUI drew in the last finished frame (for Device.Describe).
        internal static List<Control> LastFrame { get { return last; } }

        internal static void SetPendingText(string text) { pendingText = text; }

        public static void SetNextControlName(string name) { nextName = name; }

        public static void FocusControl(string name)
        {
            focusName = string.IsNullOrEmpty(name) ? null : name;
            focusIndex = -1;
        }

        public static string GetNameOfFocusedControl() { return focusName ?? ""; }

        public static bool Button(Rect position, string text)
        {
            Add("button", position, text);
            // The button reports true in the frame of the press itself, whereas Unity's GUI.Button
            // reports a click only when the mouse is released over a button that was pressed.
            return TakeTap(position);
        }

        public static string TextField(Rect position, string text) { return TextField(position, text, null); }

        public static string TextField(Rect position, string text, GUIStyle style)
        {
            if (text == null) text = "";
            Control c = Add("textfield", position, text);
            int index = drawn.Count - 1;
            if (TakeTap(position)) { focusName = c.name; focusIndex = index; }
            if (focusName != null && focusName == c.name && (focusIndex < 0 || focusIndex == index))
            {
                focusIndex = index;
                c.focused = true;
                if (pendingText != null) { text += pendingText; pendingText = null; }
            }
            c.text = text;
            return text;
        }

        /// <summary>
        /// The style argument is ignored here, whereas in Unity it sets the label's font, colour,
        /// padding and alignment.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) { Add("label", position, text); }

        public static void DrawTexture(Rect position, Texture2D image)
        {
            Add("texture", position, image == null ? "" : image.name);
        }

        static Control Add(string kind, Rect rect, string text)
        {
            Control c = new Control { kind = kind, name = nextName ?? "", text = text ?? "", rect = rect };
            nextName = null;
            drawn.Add(c);
            return c;
        }

        // True for the first control of the frame that holds this frame's tap (GUI coordinates: origin top-left, y down).
        static bool TakeTap(Rect r)
        {
            if (tapUsed || !Input.GetMouseButtonDown(0)) return false;
            Vector3 m = Input.mousePosition;
            float gy = Screen.height - m.y;
            if (m.x < r.x || m.x > r.x + r.width || gy < r.y || gy > r.y + r.height) return false;
            tapUsed = true;
            return true;
        }

        internal static void BeginFrame()
        {
            drawn = new List<Control>();
            nextName = null;
            tapUsed = false;
            KeyCode key;
            bool down;
            if (Input.KeyEdge(out key, out down))
                Event.current = new Event { type = down ? EventType.KeyDown : EventType.KeyUp, keyCode = key };
            else if (Input.GetMouseButtonDown(0))
                Event.current = new Event { type = EventType.MouseDown };
            else if (Input.GetMouseButtonUp(0))
                Event.current = new Event { type = EventType.MouseUp };
            else
                Event.current = new Event { type = EventType.Repaint };
        }

        internal static void EndFrame()
        {
            last = drawn;
            drawn = new List<Control>();
            if (pendingText != null)
            {
                Console.WriteLine("type: no focused text field took '" + pendingText + "'");
                pendingText = null;
            }
        }

        internal static void ResetState()
        {
            drawn = new List<Control>();
            last = new List<Control>();
            nextName = null;
            focusName = null;
            focusIndex = -1;
            pendingText = null;
            tapUsed = false;
            Event.current = new Event { type = EventType.Repaint };
        }
    }
}
