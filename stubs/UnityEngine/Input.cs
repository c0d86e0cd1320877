// Stand-in for Unity's input (UnityEngine.Input, KeyCode, Touch, TouchPhase): the device queues taps, drags and keys, one entry per frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Return = 13, Escape = 27,
        Minus = 45,
        Equals = 61,
        F12 = 293,
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
    }

    public static class Input
    {
        // What one frame of the device brings.
        class Slot
        {
            public KeyCode keyDown = KeyCode.None, keyUp = KeyCode.None;
            public bool mouseDown, mouseUp, hasTouch, movesMouse;
            public Touch touch;
        }

        static readonly Queue<Slot> queue = new Queue<Slot>();
        static readonly List<KeyCode> downs = new List<KeyCode>(), ups = new List<KeyCode>();
        static bool mouseDownEdge, mouseUpEdge;
        static Vector3 mouse;
        static readonly List<Touch> touches = new List<Touch>();

        public static bool GetKeyDown(KeyCode key) { return downs.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return ups.Contains(key); }
        /// <summary>
        /// Only button 0 is ever reported, and any other button gives false in this stub, whereas
        /// Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDownEdge; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUpEdge; }
        public static Vector3 mousePosition { get { return mouse; } }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index)
        {
            // An index out of range gives a default Touch in this stub, whereas Unity throws an
            // ArgumentException.
            return index >= 0 && index < touches.Count ? touches[index] : default(Touch);
        }

        // The key edge of this frame (down first), for GUI's Event.current.
        internal static bool KeyEdge(out KeyCode key, out bool down)
        {
            if (downs.Count > 0) { key = downs[0]; down = true; return true; }
            if (ups.Count > 0) { key = ups[0]; down = false; return true; }
            key = KeyCode.None; down = false; return false;
        }

        internal static void QueueTap(float x, float y)
        {
            Vector2 p = new Vector2(x, y);
            queue.Enqueue(new Slot { mouseDown = true, movesMouse = true, hasTouch = true, touch = new Touch { phase = TouchPhase.Began, position = p } });
            queue.Enqueue(new Slot { mouseUp = true, movesMouse = true, hasTouch = true, touch = new Touch { phase = TouchPhase.Ended, position = p } });
        }

        internal static void QueueDrag(float dx)
        {
            Vector2 p = new Vector2(mouse.x + dx, mouse.y);
            queue.Enqueue(new Slot { hasTouch = true, touch = new Touch { phase = TouchPhase.Moved, position = p, deltaPosition = new Vector2(dx, 0f) } });
        }

        internal static void QueueKey(KeyCode key)
        {
            queue.Enqueue(new Slot { keyDown = key });
            queue.Enqueue(new Slot { keyUp = key });
        }

        internal static void BeginFrame()
        {
            if (queue.Count == 0) return;
            Slot s = queue.Dequeue();
            if (s.keyDown != KeyCode.None) { downs.Add(s.keyDown); }
            if (s.keyUp != KeyCode.None) { ups.Add(s.keyUp); }
            if (s.hasTouch)
            {
                touches.Add(s.touch);
                if (s.movesMouse) mouse = new Vector3(s.touch.position.x, s.touch.position.y, 0f);
            }
            if (s.mouseDown) { mouseDownEdge = true; }
            if (s.mouseUp) { mouseUpEdge = true; }
        }

        internal static void EndFrame()
        {
            downs.Clear();
            ups.Clear();
            touches.Clear();
            mouseDownEdge = false;
            mouseUpEdge = false;
        }

        internal static void ResetState()
        {
            queue.Clear();
            EndFrame();
            mouse = Vector3.zero;
        }
    }
}
