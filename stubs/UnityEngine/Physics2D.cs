// Stand-in for Unity's 2D physics: axis-aligned box colliders that send OnTriggerEnter2D to both objects
// when two enabled colliders on active objects begin to overlap. No bodies, forces or rotation.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        public Vector2 offset;

        internal Rect Bounds()
        {
            Vector3 p = transform.position, s = transform.lossyScale;
            float w = size.x * Mathf.Abs(s.x), h = size.y * Mathf.Abs(s.y);
            return new Rect(p.x + offset.x * s.x - w / 2f, p.y + offset.y * s.y - h / 2f, w, h);
        }
    }

    internal static class Physics2D
    {
        static HashSet<long> s_Touching = new HashSet<long>();

        internal static void Clear()
        {
            s_Touching.Clear();
        }

        internal static void Step()
        {
            List<BoxCollider2D> boxes = new List<BoxCollider2D>();
            foreach (Component c in Engine.LiveComponents())
            {
                if (c is BoxCollider2D b && b.isActiveAndEnabled)
                {
                    boxes.Add(b);
                }
            }
            HashSet<long> now = new HashSet<long>();
            for (int i = 0; i < boxes.Count; i++)
            {
                Rect a = boxes[i].Bounds();
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    Rect b = boxes[j].Bounds();
                    if (a.xMin < b.xMax && b.xMin < a.xMax && a.yMin < b.yMax && b.yMin < a.yMax)
                    {
                        int firstId = boxes[i].GetInstanceID(), secondId = boxes[j].GetInstanceID();
                        long key = ((long)System.Math.Min(firstId, secondId) << 32) | (uint)System.Math.Max(firstId, secondId);
                        now.Add(key);
                        if (!s_Touching.Contains(key))
                        {
                            BoxCollider2D first = boxes[i], second = boxes[j];
                            // Unity sends trigger messages only when one collider is a trigger and
                            // one has a Rigidbody2D, and it also sends stay and exit. Here any
                            // pair of overlapping boxes gets only this enter message.
                            first.gameObject.SendMessage("OnTriggerEnter2D", second);
                            if (second)
                            {
                                second.gameObject.SendMessage("OnTriggerEnter2D", first);
                            }
                        }
                    }
                }
            }
            s_Touching = now;
        }
    }
}
