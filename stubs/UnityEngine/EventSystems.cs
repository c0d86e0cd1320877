// Stand-in for Unity's UnityEngine.EventSystems: UIBehaviour, the pointer handler interfaces, event data,
// ExecuteEvents and an EventSystem that raycasts UI Graphics by their rectangles and turns mouse button 0 into
// pointer down / up / click.
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    // Base of the UI components. The messages are protected virtual so subclasses can override them.
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void Start()
        {
        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public class BaseEventData
    {
        /// <summary>
        /// The event system argument is ignored here; Unity keeps it on the event data.
        /// </summary>
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
            pointerId = -1;
        }

        public Vector2 position { get; set; }
        public int pointerId { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
        // The object that got the press (pointer down handler, else click handler).
        public GameObject pointerPress { get; set; }
        public bool eligibleForClick { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        /// <summary>
        /// Event data of the wrong type reaches the handler as null here, where Unity throws an
        /// ArgumentException instead.
        /// </summary>
        public static readonly EventFunction<IPointerClickHandler> pointerClickHandler =
            (h, d) => h.OnPointerClick(d as PointerEventData);

        public static readonly EventFunction<IPointerDownHandler> pointerDownHandler =
            (h, d) => h.OnPointerDown(d as PointerEventData);

        public static readonly EventFunction<IPointerUpHandler> pointerUpHandler =
            (h, d) => h.OnPointerUp(d as PointerEventData);

        // Behaviours must be active and enabled to get events; other components always qualify.
        static bool ShouldSend(Component c)
        {
            if (c == null)
            {
                return false;
            }
            Behaviour b = c as Behaviour;
            return b == null || b.isActiveAndEnabled;
        }

        static List<T> Handlers<T>(GameObject go) where T : IEventSystemHandler
        {
            List<T> list = new List<T>();
            if (go == null)
            {
                return list;
            }
            foreach (Component c in go.GetComponents<Component>())
            {
                if (c is T h && ShouldSend(c))
                {
                    list.Add(h);
                }
            }
            return list;
        }

        // Calls functor on every component of target that handles T; true when at least one did.
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            List<T> handlers = Handlers<T>(target);
            foreach (T h in handlers)
            {
                // A handler that throws stops the remaining handlers here, and the exception
                // reaches the caller. Unity catches and logs each handler's exception and goes on
                // to the next handler.
                functor(h, eventData);
            }
            return handlers.Count > 0;
        }

        public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler
        {
            return Handlers<T>(go).Count > 0;
        }

        // The first object from root up its parents that handles T, or null.
        public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
        {
            if (root == null)
            {
                return null;
            }
            for (Transform t = root.transform; t != null; t = t.parent)
            {
                if (CanHandleEvent<T>(t.gameObject))
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        // Sends to the first handler from root up the parents; returns the object that handled it, or null.
        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
        {
            GameObject handler = GetEventHandler<T>(root);
            if (handler != null)
            {
                Execute(handler, eventData, callbackFunction);
            }
            return handler;
        }
    }

    public class EventSystem : UIBehaviour
    {
        static EventSystem s_Current;

        [NonSerialized] PointerEventData m_Pointer;
        [NonSerialized] GameObject m_ClickTarget;

        public static EventSystem current
        {
            get { return s_Current; }
        }

        // Reset hook called by Player.Reset().
        internal static void ResetState()
        {
            s_Current = null;
            StencilMaterial.Clear();
            LayoutRebuilder.RebuildCount = 0;
            LayoutRebuilder.LastRebuilt = null;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            s_Current = this;
        }

        protected override void OnDisable()
        {
            if (ReferenceEquals(s_Current, this))
            {
                s_Current = null;
            }
            m_Pointer = null;
            m_ClickTarget = null;
            base.OnDisable();
        }

        // Every active, enabled raycast-target Graphic whose rect (centred on its position, sizeDelta in size)
        // holds eventData.position; topmost first: higher canvas sortingOrder, then later in hierarchy order.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            Vector2 p = eventData.position;
            List<KeyValuePair<Graphic, List<int>>> hits = new List<KeyValuePair<Graphic, List<int>>>();
            foreach (Graphic g in Object.FindObjectsOfType<Graphic>())
            {
                if (g == null || !g.raycastTarget || !g.isActiveAndEnabled)
                {
                    continue;
                }
                RectTransform rt = g.rectTransform;
                if (rt == null)
                {
                    continue;
                }
                Vector3 c = rt.position;
                Vector2 half = rt.sizeDelta * 0.5f;
                // This test ignores pivot, scale and rotation. Unity's GraphicRaycaster checks the
                // rect's actual corners through the canvas camera.
                if (p.x >= c.x - half.x && p.x <= c.x + half.x && p.y >= c.y - half.y && p.y <= c.y + half.y)
                {
                    hits.Add(new KeyValuePair<Graphic, List<int>>(g, HierarchyPath(g.transform)));
                }
            }
            hits.Sort((a, b) =>
            {
                int byOrder = SortingOrder(b.Key).CompareTo(SortingOrder(a.Key));
                return byOrder != 0 ? byOrder : ComparePaths(b.Value, a.Value);
            });
            for (int i = 0; i < hits.Count; i++)
            {
                raycastResults.Add(new RaycastResult
                {
                    gameObject = hits[i].Key.gameObject
                });
            }
        }

        static int SortingOrder(Graphic g)
        {
            Canvas canvas = g.canvas;
            return canvas == null ? 0 : canvas.sortingOrder;
        }

        // Sibling indices from the scene root down to t: comparing these gives depth-first order.
        static List<int> HierarchyPath(Transform t)
        {
            List<int> path = new List<int>();
            for (; t != null; t = t.parent)
            {
                path.Insert(0, t.GetSiblingIndex());
            }
            return path;
        }

        static int ComparePaths(List<int> a, List<int> b)
        {
            for (int i = 0; i < a.Count && i < b.Count; i++)
            {
                if (a[i] != b[i])
                {
                    return a[i].CompareTo(b[i]);
                }
            }
            return a.Count.CompareTo(b.Count);
        }

        // Whether a raycast at the current pointer position (Input.mousePosition) hits any UI.
        public bool IsPointerOverGameObject(int pointerId)
        {
            // Here pointerId only fills the data and does not select a pointer. Unity asks the
            // input module whether that pointer's last event was over an object.
            PointerEventData data = new PointerEventData(this) { pointerId = pointerId, position = MousePosition() };
            List<RaycastResult> results = new List<RaycastResult>();
            RaycastAll(data, results);
            return results.Count > 0;
        }

        static Vector2 MousePosition()
        {
            Vector3 m = Input.mousePosition;
            return new Vector2(m.x, m.y);
        }

        RaycastResult TopHit(PointerEventData data)
        {
            List<RaycastResult> results = new List<RaycastResult>();
            RaycastAll(data, results);
            return results.Count > 0 ? results[0] : new RaycastResult();
        }

        // Pointer processing for mouse button 0 (a tap presses it too).
        protected virtual void Update()
        {
            // Only presses and releases of button 0 are handled here. Unity's input module also
            // sends enter, exit, drag, scroll and selection events and tracks each touch
            // separately.
            if (!ReferenceEquals(s_Current, this))
            {
                return;
            }
            if (Input.GetMouseButtonDown(0))
            {
                PointerEventData data = new PointerEventData(this);
                data.pointerId = Input.touchCount > 0 ? Input.GetTouch(0).fingerId : -1;
                data.position = MousePosition();
                RaycastResult hit = TopHit(data);
                data.pointerCurrentRaycast = hit;
                data.eligibleForClick = true;
                m_Pointer = data;
                m_ClickTarget = ExecuteEvents.GetEventHandler<IPointerClickHandler>(hit.gameObject);
                GameObject downTarget = ExecuteEvents.ExecuteHierarchy(hit.gameObject, data, ExecuteEvents.pointerDownHandler);
                data.pointerPress = downTarget != null ? downTarget : m_ClickTarget;
            }
            if (Input.GetMouseButtonUp(0) && m_Pointer != null)
            {
                PointerEventData data = m_Pointer;
                GameObject clickTarget = m_ClickTarget;
                m_Pointer = null;
                m_ClickTarget = null;
                data.position = MousePosition();
                RaycastResult hit = TopHit(data);
                data.pointerCurrentRaycast = hit;
                if (data.pointerPress != null)
                {
                    ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
                }
                GameObject releaseTarget = ExecuteEvents.GetEventHandler<IPointerClickHandler>(hit.gameObject);
                if (clickTarget != null && releaseTarget == clickTarget && data.eligibleForClick)
                {
                    ExecuteEvents.Execute(clickTarget, data, ExecuteEvents.pointerClickHandler);
                }
                data.eligibleForClick = false;
                data.pointerPress = null;
            }
        }
    }
}
